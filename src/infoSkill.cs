/*
 * On mouse hover, sends this object's name up the hierarchy as checkForInfo; no receiver is
 * required.
 */
using UnityEngine;

[System.Serializable]
public class infoSkill : MonoBehaviour {
	
	public void  OnMouseEnter ()
{
	SendMessageUpwards("checkForInfo",gameObject.name,SendMessageOptions.DontRequireReceiver);
}


}
