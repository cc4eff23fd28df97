/*
 * Animates the spider as a flipbook, swapping the renderer's mainTexture between textures array
 * entries chosen by a float counter. Walking frames 40–45 advance with horizontal speed. The
 * spitAttack and doIdle messages start one-shot sequences (frames 0–9 and 25–39) that advance at a
 * fixed rate, share the counter and clear their flag when done. Within each sequence later checks
 * overwrite earlier ones, so the highest threshold passed picks the frame, and the array needs at
 * least 46 entries.
 */
using UnityEngine;

[System.Serializable]
public class spiderAnimator : MonoBehaviour {
	
	public Texture[] textures;
	CharacterController controller;
	float counter;
	
	bool spitAtk;
	bool idleMove;
	
	void Start(){
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	void Update () {
	
		float movement;
			// Only the magnitude is used, so walking left and right animate alike.
			movement = controller.velocity.x;
			if (movement < 0){
				movement *= -1;
			}
		
		if (spitAtk == false && idleMove == false){
			// The counter rises 4 per unit of speed: at speed 5 that is 20 per second, so the six
			// walk frames loop about every 0.3 s. It is frozen during spit and idle sequences.
			counter += Time.deltaTime * movement * 4;
		}
		
		// A stopped spider shows frame 25, the same frame the idle sequence starts on.
		if (movement == 0){
			if (gameObject.renderer.material.mainTexture != textures[25]){
				gameObject.renderer.material.mainTexture = textures[25];
			}
		}
		
		if (movement > 0){
		
		if (spitAtk == false && idleMove == false){
			if (counter > 0){
				if (gameObject.renderer.material.mainTexture != textures[40]){
					gameObject.renderer.material.mainTexture = textures[40];
				}
			}
			if (counter > 1){
				if (gameObject.renderer.material.mainTexture != textures[41]){
					gameObject.renderer.material.mainTexture = textures[41];
				}
			}
			if (counter > 2){
				if (gameObject.renderer.material.mainTexture != textures[42]){
					gameObject.renderer.material.mainTexture = textures[42];
				}
			}
			if (counter > 3){
				if (gameObject.renderer.material.mainTexture != textures[43]){
					gameObject.renderer.material.mainTexture = textures[43];
				}
			}
			if (counter > 4){
				if (gameObject.renderer.material.mainTexture != textures[44]){
					gameObject.renderer.material.mainTexture = textures[44];
				}
			}
			if (counter > 5){
				if (gameObject.renderer.material.mainTexture != textures[45]){
					gameObject.renderer.material.mainTexture = textures[45];
				}
			}
			// Past 6 the counter wraps and the walk restarts at frame 40.
			if (counter > 6){
				counter = 0;
			}
		}
		}
		
		
		
		// At 12 per second the ten frames take about 0.83 s; ending resets the counter, so the
		// walk starts from its first frame.
		if (spitAtk == true){
			counter += Time.deltaTime * 12;
			if (counter > 0){
				if (gameObject.renderer.material.mainTexture != textures[0]){
					gameObject.renderer.material.mainTexture = textures[0];
				}
			}
			if (counter > 1){
				if (gameObject.renderer.material.mainTexture != textures[1]){
					gameObject.renderer.material.mainTexture = textures[1];
				}
			}
			if (counter > 2){
				if (gameObject.renderer.material.mainTexture != textures[2]){
					gameObject.renderer.material.mainTexture = textures[2];
				}
			}
			if (counter > 3){
				if (gameObject.renderer.material.mainTexture != textures[3]){
					gameObject.renderer.material.mainTexture = textures[3];
				}
			}
			if (counter > 4){
				if (gameObject.renderer.material.mainTexture != textures[4]){
					gameObject.renderer.material.mainTexture = textures[4];
				}
			}
			if (counter > 5){
				if (gameObject.renderer.material.mainTexture != textures[5]){
					gameObject.renderer.material.mainTexture = textures[5];
				}
			}
			if (counter > 6){
				if (gameObject.renderer.material.mainTexture != textures[6]){
					gameObject.renderer.material.mainTexture = textures[6];
				}
			}
			if (counter > 7){
				if (gameObject.renderer.material.mainTexture != textures[7]){
					gameObject.renderer.material.mainTexture = textures[7];
				}
			}
			if (counter > 8){
				if (gameObject.renderer.material.mainTexture != textures[8]){
					gameObject.renderer.material.mainTexture = textures[8];
				}
			}
			if (counter > 9){
				if (gameObject.renderer.material.mainTexture != textures[9]){
					gameObject.renderer.material.mainTexture = textures[9];
				}
			}
			if (counter > 10){
				counter = 0;
				spitAtk = false;
			}
		}
		
		
		// Fifteen frames in about 1.25 s. If both flags are set, the counter gains 24 per second
		// and the idle frames, checked last, win.
		if (idleMove == true){
			counter += Time.deltaTime * 12;
			if (counter > 0){
				if (gameObject.renderer.material.mainTexture != textures[25]){
					gameObject.renderer.material.mainTexture = textures[25];
				}
			}
			if (counter > 1){
				if (gameObject.renderer.material.mainTexture != textures[26]){
					gameObject.renderer.material.mainTexture = textures[26];
				}
			}
			if (counter > 2){
				if (gameObject.renderer.material.mainTexture != textures[27]){
					gameObject.renderer.material.mainTexture = textures[27];
				}
			}
			if (counter > 3){
				if (gameObject.renderer.material.mainTexture != textures[28]){
					gameObject.renderer.material.mainTexture = textures[28];
				}
			}
			if (counter > 4){
				if (gameObject.renderer.material.mainTexture != textures[29]){
					gameObject.renderer.material.mainTexture = textures[29];
				}
			}
			if (counter > 5){
				if (gameObject.renderer.material.mainTexture != textures[30]){
					gameObject.renderer.material.mainTexture = textures[30];
				}
			}
			if (counter > 6){
				if (gameObject.renderer.material.mainTexture != textures[31]){
					gameObject.renderer.material.mainTexture = textures[31];
				}
			}
			if (counter > 7){
				if (gameObject.renderer.material.mainTexture != textures[32]){
					gameObject.renderer.material.mainTexture = textures[32];
				}
			}
			if (counter > 8){
				if (gameObject.renderer.material.mainTexture != textures[33]){
					gameObject.renderer.material.mainTexture = textures[33];
				}
			}
			if (counter > 9){
				if (gameObject.renderer.material.mainTexture != textures[34]){
					gameObject.renderer.material.mainTexture = textures[34];
				}
			}
			if (counter > 10){
				if (gameObject.renderer.material.mainTexture != textures[35]){
					gameObject.renderer.material.mainTexture = textures[35];
				}
			}
			if (counter > 11){
				if (gameObject.renderer.material.mainTexture != textures[36]){
					gameObject.renderer.material.mainTexture = textures[36];
				}
			}
			if (counter > 12){
				if (gameObject.renderer.material.mainTexture != textures[37]){
					gameObject.renderer.material.mainTexture = textures[37];
				}
			}
			if (counter > 13){
				if (gameObject.renderer.material.mainTexture != textures[38]){
					gameObject.renderer.material.mainTexture = textures[38];
				}
			}
			if (counter > 14){
				if (gameObject.renderer.material.mainTexture != textures[39]){
					gameObject.renderer.material.mainTexture = textures[39];
				}
			}
			if (counter > 15){
				counter = 0;
				idleMove = false;
			}
		}
		
	}
	
	/// <summary>
	/// Zeroing the counter restarts the sequence from its first frame, even midway through.
	/// </summary>
	void spitAttack(){
		counter = 0;
		spitAtk = true;
	}
	
	void doIdle(){
		counter = 0;
		idleMove = true;
	}
}
