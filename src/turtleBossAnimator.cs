/*
 * Animates the renderer by swapping its main texture. Walk frames loop at a rate set by horizontal
 * speed. A doAttack message plays the attack frames once, and a doHide message plays a fixed hide
 * sequence that pauses both. cobraBehavior broadcasts doAttack when it lunges and doHide when it
 * is hurt.
 */
using UnityEngine;
using System.Collections;

public class turtleBossAnimator : MonoBehaviour {
	public Texture[] walkTextures;
	public Texture[] hideTextures;
	public Texture[] attackTextures;
	public GameObject headTrigger;
	private CharacterController controller;
	private bool isAttacking;
	private bool isHiding;
	private int i;
	private float counter;
	void Start () {
		controller = GetComponent<CharacterController>();
	}

	void Update () {
		float speed = controller.velocity.x;
		if (speed < 0) {
			speed = speed*-1;
		}
		if (isAttacking==false && isHiding==false) {
			if (speed > 0.25f) {
				// Frame i shows once counter passes i, and counter grows by 2 times the speed each
				// second, so at speed 6 twelve frames play per second.
				counter = counter+Time.deltaTime*2*speed;
				if (counter > walkTextures.Length) {
					counter = 0;
					i = 0;
				}
				if (counter > i) {
					GetComponent<Renderer>().material.mainTexture = walkTextures[i];
					i++;
				}
			}
			if (speed < 0.25f) {
				if (GetComponent<Renderer>().material.mainTexture != walkTextures[0]) {
					GetComponent<Renderer>().material.mainTexture = walkTextures[0];
				}
			}
		}
		if (isAttacking==true) {
			// Attack frames run at 12 per second and stop once counter passes the frame count;
			// doAttack also clears the flag after 1 second.
			counter = counter+Time.deltaTime*12;
			if (counter > i) {
				if (counter <= attackTextures.Length)
					GetComponent<Renderer>().material.mainTexture = attackTextures[i];
				i++;
				if (counter > attackTextures.Length) {
					isAttacking = false;
					counter = 0;
					i = 0;
				}
			}
		}
	}
	
	IEnumerator doHide() {
		isHiding = true;
		isAttacking = false;
		// While hidden, the head's collider is a trigger. hideTextures needs at least four frames:
		// they close in 0.15 seconds, hold for 1.5 and reopen in 0.05.
		headTrigger.GetComponent<Collider>().isTrigger = true;
		GetComponent<Renderer>().material.mainTexture = hideTextures[0];
		yield return new WaitForSeconds(0.05f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[1];
		yield return new WaitForSeconds(0.05f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[2];
		yield return new WaitForSeconds(0.05f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[3];
		yield return new WaitForSeconds(1.5f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[2];
		yield return new WaitForSeconds(0.025f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[1];
		yield return new WaitForSeconds(0.025f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[0];
		headTrigger.GetComponent<Collider>().isTrigger = false;
		isHiding = false;
	}
	
	IEnumerator doAttack() {
		isAttacking = true;
		counter = 0;
		i = 0;
		yield return new WaitForSeconds(1);
		isAttacking = false;
	}
}
