/*
 * Swaps the texture based on the CharacterController's vertical velocity. Rising steps through
 * textures, falling holds the first one, and standing still shows idle. The object destroys itself
 * when a downward raycast finds nothing.
 */
using UnityEngine;

[System.Serializable]
public class eagleAnimator : MonoBehaviour {

	public float frameRate = 8;
	public Texture idle;
	public Texture[] textures;
	private CharacterController controller;
	private float counter;
	private RaycastHit hit;
	private int i;
	

	// Use this for initialization
	void Start () {
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		

	}
	
	// Update is called once per frame
	void Update () {
		if (Physics.Raycast(transform.position, -transform.up, out hit)) {
			
		} else {
			Destroy(gameObject);
		}
		
		// counter grows by frameRate per second. At 8 with four textures, each frame lasts an
		// eighth of a second and the cycle restarts after half a second.
		counter += Time.deltaTime * frameRate;
		if (controller.velocity.y > 0) {
			if (counter < textures.Length) {
				if (counter > i) {
					renderer.material.mainTexture = textures[i];
					i++;
				}
				
			}
			if (counter >= textures.Length) {
				counter = 0;
				i = 0;
			}
		}
		if (controller.velocity.y < 0) {
			renderer.material.mainTexture = textures[0];
		}
		if (controller.velocity == new Vector3(0,0,0)) {
			renderer.material.mainTexture = idle;
		}
	}
}
