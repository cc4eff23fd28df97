using UnityEngine;

/// <summary>
/// Turns off physics between the two layers for the whole game, not just this object.
/// </summary>
public class ignoreLayerCollision : MonoBehaviour {
	public int firstLayer;
	public int secondLayer = 6;
	// Use this for initialization
	void Start () {
		Physics.IgnoreLayerCollision(firstLayer, secondLayer);
	}
}
