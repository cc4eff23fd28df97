/*
 * Plays the attached animation on the first startAnimation call; later calls do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class activateAnimation : MonoBehaviour
{
    bool canAnimate = true;

    public virtual void startAnimation()
    {
        if (canAnimate == true)
        {
            canAnimate = false;
            transform.animation.Play();
        }
    }
}
