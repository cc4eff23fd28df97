/*
 * Scrolls the main texture offset each frame along U, V or both at scrollSpeed. With smart set,
 * the component disables itself while its renderer is off-screen.
 */
using UnityEngine;

[System.Serializable]
public class MaterialAnimation2 : MonoBehaviour
{
	public float scrollSpeed = 0.5f;
	public bool u;
	public bool v;
	public bool smart = true;
	private Material cachedMaterial;
	
	private float offset = 0;

	void Start () 
	{
		cachedMaterial = renderer.material;
	}
	
	void Update () 
	{
		// The % applies to the per-frame step, not to the running total, so offset keeps growing.
		offset += scrollSpeed * Time.smoothDeltaTime % 1.0f;
		if (u && v) cachedMaterial.SetTextureOffset ("_MainTex", new Vector2(offset, offset));
		else if (u) cachedMaterial.SetTextureOffset ("_MainTex", new Vector2(offset, 0));
		else if (v) cachedMaterial.SetTextureOffset ("_MainTex", new Vector2(0, offset));
	}
	
	void OnBecameVisible ()
	{
		if (smart == true)enabled = true;
	}
	
	void OnBecameInvisible ()
	{
		if (smart == true)enabled = false;
	}
}
