/*
 * Declares a trigger handler that checks for a collider tagged Player but takes no action.
 */
using System;
using UnityEngine;

[Serializable]
public class waterSplash : MonoBehaviour
{
    float counter = 0;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
    
    public virtual void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
        }
    }
}
