using UnityEngine;

[System.Serializable]
public class rainManager : MonoBehaviour {
	/// <summary>
	/// Never read or written here.
	/// </summary>
	private bool isRaining;

			public virtual void Start (){
				
			}
			// Update is called once per frame
			public virtual void Update (){
			}
			
			
}
