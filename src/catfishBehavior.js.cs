/*
 * Walks a character controller left or right at a random speed, turning around when it hits
 * something to the side. It flips its scale to face the way it moves. A quarter-second cooldown
 * after each turn stops it from turning again while it still touches the same wall. Triggers with
 * player, friendly or enemy colliders turn off contact with them, and every collider it triggers
 * is told to eat fish food.
 */
using System;
using UnityEngine;

[Serializable]
public class catfishBehavior : MonoBehaviour
{
    float speed;
    CharacterController controller;
    bool goingLeft;
    bool canSwitch = true;
    float switchCounter;
    float origX;

    public virtual void Start()
    {
        // Stored once so the sign of scale x can be flipped each frame while its size stays the
        // same.
        origX = transform.localScale.x;
        controller = (CharacterController)GetComponent(typeof(CharacterController));
        speed = UnityEngine.Random.Range(1.75f, 3f);

        // Integer Range excludes the upper bound, so this gives 0 or 1, an even chance of each
        // starting direction.
        int startDir = UnityEngine.Random.Range(0, 2);

        if (startDir == 0)
            goingLeft = true;
        else
            goingLeft = false;
    }

    public virtual void Update()
    {
        if (goingLeft == true)
        {
            if (canSwitch == true)
            {
                if ((controller.collisionFlags & CollisionFlags.Sides) != 0)
                {
                    goingLeft = false;
                    canSwitch = false;
                }
            }

            controller.Move(new Vector3(-speed * Time.deltaTime, 0, 0));

            Vector3 scale = transform.localScale;
            scale.x = -origX;
            transform.localScale = scale;
            
        }

        // This is not an else. When the block above turns the fish, it sets goingLeft to false, so
        // this block also runs in the same frame and moves it right at once.
        if (goingLeft == false)
        {
            if (canSwitch == true)
            {
                if ((controller.collisionFlags & CollisionFlags.Sides) != 0)
                {
                    goingLeft = true;
                    canSwitch = false;
                }
            }

            controller.Move(new Vector3(speed * Time.deltaTime, 0, 0));


            Vector3 scale = transform.localScale;
            scale.x = origX;
            transform.localScale = scale;
        }


        if (canSwitch == false)
        {

            switchCounter = switchCounter + Time.deltaTime;
            if (switchCounter > .25f)
            {
                switchCounter = 0;
                canSwitch = true;
            }
        }
    }
    
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" || other.tag == "Friendly" || other.tag == "Enemy")
            if (other.collider != this.collider)
                Physics.IgnoreCollision(other.collider, this.collider);
        other.BroadcastMessage("eatFishFood", SendMessageOptions.DontRequireReceiver);
    }
}
