/*
 * Swaps the renderer's texture through frame arrays for a fish moved by a CharacterController. A
 * swim loop plays whose pace grows with horizontal speed. Calling doingAttack as a coroutine
 * starts a one-second attack sequence that shows attackUp frames while rising faster than 5 units
 * per second and attack frames otherwise. cantSwim freezes the fish on its first swim frame until
 * canSwim is called.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class piranhaAnimator : MonoBehaviour
{

    //variables
    public Texture[] swim;
    public Texture[] attack;
    public Texture[] attackUp;

    private CharacterController controller;
    private bool isAttacking;
    private float counter;
    private int i;
    private bool canAnimate = true;

    // Use this for initialization

    public void Start()
    {
        controller = GetComponent(typeof(CharacterController)) as CharacterController;
    }
    // Update is called once per frame
    public void Update()
    {
        // Only the size of the horizontal speed matters, so leftward and rightward motion animate
        // at the same pace.
        float vel = controller.velocity.x;
        if (vel < 0)
        {
            vel *= -1;
        }
        if (canAnimate)
        {
            //if its swimming
            if (isAttacking == false)
            {
                // A frame is shown each time counter passes the index i; at speed 5 counter grows
                // 10 per second, so about ten frames play per second.
                counter += (Time.deltaTime * (vel + 5));
                if (counter > i)
                {
                    renderer.material.mainTexture = swim[i];
                    i++;
                    if (i > swim.Length - 1)
                    {
                        i = 0;
                        counter = 0;
                    }
                }
            }
            //if its attacking
            if (isAttacking == true)
            {
                // Both attack arrays share the index i, and the length checks hold the last frame
                // instead of looping or running past the end.
                counter += Time.deltaTime * 8;
                //if it is flying in the air
                if (controller.velocity.y > 5f)
                {
                    //play the up animation

                    if (counter > i && i < attackUp.Length)
                    {
                        renderer.material.mainTexture = attackUp[i];
                        i++;
                    }
                }
                //if it is going down, play the down animation
                else
                {
                    if (counter > i && i < attack.Length)
                    {
                        renderer.material.mainTexture = attack[i];
                        i++;
                    }
                }
            }

        }
        else
        {
            renderer.material.mainTexture = swim[0];
        }
    }
    public IEnumerator doingAttack()
    {
        isAttacking = true;
        i = 0;
        counter = 0;
        // Counter and index are reset before and after the wait so each sequence starts at frame
        // 0.
        yield return new WaitForSeconds(1f);
        isAttacking = false;
        i = 0;
        counter = 0;
    }
    //able and not able to swim
    public void canSwim()
    {
        canAnimate = true;
    }

    public void cantSwim()
    {
        canAnimate = false;
    }
}
