/*
 * Keeps its object across scene loads. When a later scene loads or musicFade is called, it fades
 * its audio out at one full volume unit per second and then destroys the object.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class musicSceneFade : MonoBehaviour
{
    bool fadeOut = false;
    bool canFade = false;

    public virtual IEnumerator Start()
    {
        DontDestroyOnLoad(gameObject);
        // The quarter-second wait stops a level load that arrives right after Start from
        // triggering the fade.
        yield return new WaitForSeconds(.25f);
        canFade = true;
    }

    public virtual void Update()
    {
        if (fadeOut == true)
        {
            this.audio.volume -= Time.deltaTime;
            if (this.audio.volume <= 0)
                Destroy(gameObject);
        }
    }

    public virtual void OnLevelWasLoaded(int level)
    {
        if (canFade == true)
        {
            fadeOut = true;
        }
    }

    public virtual void musicFade()
    {
        fadeOut = true;
    }
}
