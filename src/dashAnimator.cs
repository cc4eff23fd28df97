/*
 * Plays a one-shot dash animation by swapping the material's main texture while dashed runs as a
 * coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class dashAnimator : MonoBehaviour
{
    public Texture[] textures;

    /// <summary>
    /// Frames 1 to 8 each show for 0.04 s, 0.32 s in all, and then frame 0 returns, so textures
    /// needs at least nine entries.
    /// </summary>
    public virtual IEnumerator dashed()
    {
        renderer.material.mainTexture = textures[1];
        yield return new WaitForSeconds(0.04f);
        renderer.material.mainTexture = textures[2];
        yield return new WaitForSeconds(0.04f);
        renderer.material.mainTexture = textures[3];
        yield return new WaitForSeconds(0.04f);
        renderer.material.mainTexture = textures[4];
        yield return new WaitForSeconds(0.04f);
        renderer.material.mainTexture = textures[5];
        yield return new WaitForSeconds(0.04f);
        renderer.material.mainTexture = textures[6];
        yield return new WaitForSeconds(0.04f);
        renderer.material.mainTexture = textures[7];
        yield return new WaitForSeconds(0.04f);
        renderer.material.mainTexture = textures[8];
        yield return new WaitForSeconds(0.04f);
        renderer.material.mainTexture = textures[0];
    }

    public virtual void Main()
    {
    }
}
