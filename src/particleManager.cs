/*
 * Relays broadcast start, stop and pause messages to this GameObject's particle system.
 */
using UnityEngine;

[System.Serializable]
public class particleManager : MonoBehaviour {

		public virtual void startParticle  (){
			 particleSystem.Play ();
		}
		
		public virtual void stopParticle  (){
			 particleSystem.Stop ();
		}
		public virtual void pauseParticle  (){
			 particleSystem.Pause();
		}
}
