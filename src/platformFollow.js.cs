/*
 * Every frame moves the target object to this object's x and y, leaving the target's z unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class platformFollow : MonoBehaviour
{
    public GameObject @object;

    public virtual void Update()
    {
        Vector3 pos = @object.transform.position;
        pos.x = this.transform.position.x;
        @object.transform.position = pos;
        pos = @object.transform.position;
        pos.y = this.transform.position.y;
        @object.transform.position = pos;
    }
}
