/*
 * Keeps per-save block data in SaveData plus the save number .xml under the persistent data path,
 * each block stored as text between an opening and closing tag named by its number. On start it
 * picks the current block from PlayerPrefs, saveBlock in game mode 1 or playerBlock otherwise, and
 * broadcasts loadBlock with each stored section from three blocks before it to three after.
 * CreateXML appends a line to the file; checkBlock broadcasts a stored section, or records the
 * number as currentBlock and broadcasts spawnNewBlock.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// Position and object name of one block, filled by addBlockSave.
/// </summary>
[System.Serializable]
public class DemoData {  
    public float x = 0; 
    public float y = 0;
	public float z = 0;
	public string type = "";
}  
  
[System.Serializable]
public class UserData {  
    public DemoData block;  
}  

public class xmlManager : MonoBehaviour {
	private UserData newData;
	private string _FileLocation, _FileName = "SaveData.xml";  
	private UserData myData;  
	private string _data;
	
	private Vector3 VPosition; 
	private int saveNum = 0;
	
	void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		_FileName = "SaveData" + saveNum + ".xml";
		
		int gameMode = PlayerPrefs.GetInt("gameMode" + saveNum);
		int curBlock = 0;
		if(gameMode == 1) {
			curBlock = PlayerPrefs.GetInt("saveBlock" + saveNum);
		}
		else {
			curBlock = PlayerPrefs.GetInt("playerBlock" + saveNum);
		}
		
		// A stored block of -1 skips all loading.
		if(curBlock != -1) {
			//everytime we load a save, we will want to render the blocks around us
			if(curBlock > 0) {
				for(int i = -3; i < 4; i++) {
					checkPreviousBlock(curBlock + i);
				}
			}
			else {
				for(int i = 0; i < 4; i++) {
					checkPreviousBlock(curBlock + i);
				}
			}
		}
	}
	
	/// <summary>
	/// Awake runs before Start, so the folder path is set before Start reads the file.
	/// </summary>
	void Awake(){  
        _FileLocation = Application.persistentDataPath;  
        myData = new UserData ();  
    }  
	
	void addBlockSave(GameObject theBlock) {
		newData = new UserData();
		newData.block = new DemoData();
		newData.block.x = theBlock.transform.position.x;
		newData.block.y = theBlock.transform.position.y;
		newData.block.z = theBlock.transform.position.z;
		newData.block.type = theBlock.name;
	}
	
	public void CreateXML(string lineInfo) {
		// The file must already exist to be read; it is then deleted and rewritten with its old
		// text followed by lineInfo.
		StreamReader r = File.OpenText(_FileLocation + "/" + _FileName);
        string _info = r.ReadToEnd();
		r.Close();
		
        StreamWriter w = null;  
        string _filePath = _FileLocation + "/" + _FileName;
        FileInfo _fileInfo = new FileInfo(_filePath);
		
        if (!_fileInfo.Exists){  
			w = _fileInfo.CreateText();  
		}
		else {
			_fileInfo.Delete();
			w = _fileInfo.CreateText();
		}
		
		w.Write(_info);
		w.WriteLine(lineInfo);
		w.Close();
	}
	
	void LoadXML() {
		// Reads the section for the block before currentBlock into _data, or the whole file when
		// that block is absent.
		int currentBlock = PlayerPrefs.GetInt("currentBlock" + saveNum) - 1;
		
        StreamReader r = File.OpenText(_FileLocation + "/" + _FileName);
        string _info = r.ReadToEnd();
		int pFrom = _info.IndexOf("<" + currentBlock + ">");
		int pTo = _info.IndexOf("</" + currentBlock + ">");
		string _end = "</" + currentBlock + ">";
		if(pFrom != -1) {
			_info = _info.Substring(pFrom, pTo - pFrom + _end.Length);
		}
		r.Close();
		_data = _info;
	}
	
	void checkBlock(int blockNumber) {
		StreamReader r = File.OpenText(_FileLocation + "/" + _FileName);
        string _info = r.ReadToEnd();
		// Substring keeps both tags: for block 2 in "<2>ab</2>", pFrom 0 and pTo 5 give length 5 +
		// 4 = 9, the whole text.
		int pFrom = _info.IndexOf("<" + blockNumber + ">");
		int pTo = _info.IndexOf("</" + blockNumber + ">");
		string _end = "</" + blockNumber + ">";
		r.Close();
		if(pFrom != -1) {
			_info = _info.Substring(pFrom, pTo - pFrom + _end.Length);
			BroadcastMessage("loadBlock", _info, SendMessageOptions.DontRequireReceiver);
		}
		else {
			// An unstored block number becomes the current block before spawnNewBlock is sent.
			PlayerPrefs.SetInt("currentBlock" + saveNum, blockNumber);
			BroadcastMessage("spawnNewBlock", blockNumber, SendMessageOptions.DontRequireReceiver);
		}
    }
	void checkPreviousBlock(int blockNumber) {
		// Negative block numbers are ignored.
		if(blockNumber >= 0) {
			StreamReader r = File.OpenText(_FileLocation + "/" + _FileName);
			string _info = r.ReadToEnd();
			int pFrom = _info.IndexOf("<" + blockNumber + ">");
			int pTo = _info.IndexOf("</" + blockNumber + ">");
			string _end = "</" + blockNumber + ">";
			r.Close();
			
			if(pFrom != -1) {
				_info = _info.Substring(pFrom, pTo - pFrom + _end.Length);
				BroadcastMessage("loadBlock", _info, SendMessageOptions.DontRequireReceiver);
			}
			else {
				print ("ERROR, NO PREVIOUS BLOCK WAS FOUND.");
			}
		}
	}
}
