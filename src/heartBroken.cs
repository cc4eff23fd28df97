/*
 * Hidden at start, the heart appears one second after activateHeart; once breakHeart is called it
 * plays heartTextures at ten frames a second and destroys itself after the last frame.
 */
using UnityEngine;
using System.Collections;

public class heartBroken : MonoBehaviour {

public Texture[] heartTextures;
private bool isBroken;
private float counter = 0.0f;
private int i = 0;

	public void Start () {
		renderer.enabled = false;
	}
	
	public void Update () {
	
	if (isBroken){
		counter += Time.deltaTime * 10;
			if (counter < heartTextures.Length && counter > i){
				renderer.material.mainTexture = heartTextures[i];
				i++;
			}
			if (counter > heartTextures.Length){
				Destroy(gameObject);
			}
	}
	}
	
	public void breakHeart(){
		isBroken = true;
	}
	
	public IEnumerator activateHeart(){
		yield return new WaitForSeconds(1);
		renderer.enabled = true;
	}
}
