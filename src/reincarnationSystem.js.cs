/*
 * On start, replaces the scene's player with a saved form at the saved position. All values are
 * read from PlayerPrefs keys that end with the current save slot number.
 */
using System;
using UnityEngine;

[Serializable]
public class reincarnationSystem : MonoBehaviour
{
    public GameObject player;
    public GameObject[] playerTypes;
    public bool test = false;
    public int testNum = 0;
    int saveNum;

    public virtual void Start()
    {
        saveNum = PlayerPrefs.GetInt("saveNum"); 
        int type = PlayerPrefs.GetInt("reincarnationType" + saveNum);
        if (test == false)
        {
            // A stored type of 0, which GetInt also returns for a missing key, keeps the scene's
            // own player. Type n spawns playerTypes[n - 1].
            if (type != 0)
            {
                float posx = PlayerPrefs.GetFloat("playerX" + saveNum);
                float posy = PlayerPrefs.GetFloat("playerY" + saveNum);
                Destroy(player);
                // Spawned a quarter unit above the saved y, at a fixed z of .5.
                Instantiate(playerTypes[type - 1], new Vector3(posx, posy + .25f, .5f), 
                    Quaternion.Euler(0, 0, 0));
            }
        }

        else
        {
            // Test mode indexes playerTypes directly and saves testNum + 1, the type that selects the
            // same form on a normal load.
            PlayerPrefs.SetInt("reincarnationType" + saveNum, testNum + 1);
            float posx = PlayerPrefs.GetFloat("playerX" + saveNum);
            float posy = PlayerPrefs.GetFloat("playerY" + saveNum);
            Destroy(player);
            Instantiate(playerTypes[testNum], new Vector3(posx, posy + .25f, .5f),
                    Quaternion.Euler(0, 0, 0));
        }
    }
}
