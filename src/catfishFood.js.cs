/*
 * Food item that spawns a particle effect, tells its parents to subtract food and destroys itself
 * when eatFishFood arrives, but only once half a second has passed since Start.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class catfishFood : MonoBehaviour
{
    public GameObject particleObject;
    bool canEat = false;

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(.5f);
        canEat = true;
    }

    public virtual void eatFishFood()
    {
        if (canEat == true)
        {
            Instantiate(particleObject, transform.position, Quaternion.Euler(0, 0, 0));
            SendMessageUpwards("subtractFood", SendMessageOptions.DontRequireReceiver);
            Destroy(this.gameObject);
        }
    }
}
