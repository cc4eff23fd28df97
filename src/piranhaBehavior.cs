using UnityEngine;
using System.Collections;

[System.Serializable]
public class piranhaBehavior : MonoBehaviour
{
    public float speed = 5f;
    private GameObject target;
    private CharacterController controller;
    private bool isAggro;
    private bool inWater;

    private Vector3 vel;
    private Vector3 oldVel;
    private bool goingUp;
    private bool goingDown;
    private bool goingLeft;
    private bool goingRight;
    private bool isAttacking;
    private float attackCounter;
    private float goTime;
    private float origX;
    private float transSpeed = 2;
    private float origTrans;
    private RaycastHit hit;

    public void Start()
    {
        //call values
        controller = GetComponent(typeof(CharacterController)) as CharacterController;
        origX = transform.localScale.x;
        //get the original swimming speed
        origTrans = Random.Range(2f, 3.5f);
        //randomize the speed so the piranhas all arent locked together
        speed = Random.Range(speed-1, speed+1);
    }

    public void Update()
    {
        //destroy the piranha if there is nothing below it
        if (Physics.Raycast(transform.position, -transform.up, out hit))
        {
        }
        else
        {
            Destroy(gameObject);
        }

        if (inWater == false)
        {
            //if its out of the water, give it some gravity so it falls
            vel.y = (vel.y - (50) * Time.deltaTime);
        }

        //flip the image depending on direction
        if (controller.velocity.x < 0)
        {
            transform.localScale = new Vector3(-origX, transform.localScale.y, transform.localScale.z);
        }

        if (controller.velocity.x > 0)
        {
            transform.localScale = new Vector3(origX, transform.localScale.y, transform.localScale.z);
        }

        if (isAggro == true)
        {
            //calculate the direction it will come from to chase the target
            if (isAttacking == false && inWater == true)
            {
                // The going flags stop the blend from restarting every frame; a direction is set
                // only when the target changes side or after a bite.
                if (target.transform.position.x < transform.position.x && goingLeft == false)
                {
                    goingLeft = true;
                    goingRight = false;
                    vel = new Vector3(-speed, vel.y, 0);
                    oldVel = controller.velocity;
                    goTime = 0;
                }
                if (target.transform.position.x > transform.position.x && goingRight == false)
                {
                    goingLeft = false;
                    goingRight = true;
                    vel = new Vector3(speed, vel.y, 0);
                    oldVel = controller.velocity;
                    goTime = 0;
                }
                if (inWater == true)
                {
                    if (target.transform.position.y > transform.position.y && goingUp == false)
                    {
                        goingUp = true;
                        goingDown = false;
                        // Vertical chase speed is two thirds of horizontal speed; for example,
                        // speed 5 gives about 3.33.
                        vel = new Vector3(vel.x, (speed / 3) * 2, 0);
                        oldVel = controller.velocity;
                        goTime = 0;
                    }
                    if (target.transform.position.y < transform.position.y && goingDown == false)
                    {
                        goingUp = false;
                        goingDown = true;
                        vel = new Vector3(vel.x, -(speed / 3) * 2, 0);
                        oldVel = controller.velocity;
                        goTime = 0;
                    }

                }
            }

            //get the distance to chomp the player
            float dis = Vector3.Distance(target.transform.position, transform.position);
            attackCounter += Time.deltaTime;
            //if the piranha is less than a certain height above the character, chomp down very quickly
            if (dis < 5f)
            {
                // A bite needs the target within 5 units, no lower than 1 unit below the fish, the
                // fish in water, and 1.5 s since the last bite.
                if (target.transform.position.y > transform.position.y - 1 && inWater == true && attackCounter > 1.5f)
                {
                    isAttacking = true;
                    StartCoroutine(doAttack());
                    attackCounter = 0;
                }
            }

        }

        goTime += (Time.deltaTime * transSpeed);

        //move the piranha, letting it fall freely when out of the water
        if (inWater)
        {
            // Out of water only the sideways motion is blended, while vertical speed comes
            // straight from the falling vel.y.
            controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, vel * Time.deltaTime, goTime));
        }
        else
        {
            controller.Move(new Vector3(Mathf.Lerp(oldVel.x * Time.deltaTime, vel.x * Time.deltaTime, goTime), vel.y * Time.deltaTime, 0));
        }
    }

    public IEnumerator doAttack()
    {
        //calculate the direction to the target and create a chomping attack in the characters movement
            // The lunge is put into oldVel with vel at zero, so the fish starts at 4.5 times its
            // speed and slows to a stop as goTime reaches 1; a third of the usual blend rate makes
            // this take about 3 times longer.
            oldVel = (target.transform.position - transform.position).normalized * (speed * 4.5f);
            vel = new Vector3(0, 0, 0);
            goingLeft = goingRight = goingUp = goingDown = false;
            goTime = 0;
            transSpeed = origTrans / 3;
            BroadcastMessage("doingAttack", SendMessageOptions.DontRequireReceiver);
        //return back to normal movement speed
            yield return new WaitForSeconds(1f);
            isAttacking = false;
            transSpeed = origTrans;
    }

    //check if the piranha is touching the character and aggro on it if it is the character
    public void newTarget(GameObject other)
    {
        if (other.tag == "invisible" || other.tag == "Player")
        {
            target = other;
            isAggro = true;
            // Without DontRequireReceiver, this broadcast requires some component to handle
            // startAggro.
            BroadcastMessage("startAggro", other);
        }
    }

    //check if the piranha is in the water
    public void OnTriggerEnter(Collider other)
    {
        if (other.name == "underwater")
        {
            inWater = true;
            // On entering water the fish starts from a downward 5 units per second and blends to
            // rest, which softens the splash.
            oldVel = new Vector3(controller.velocity.x, -5f, 0);
            vel = new Vector3(0, 0, 0);
            goTime = 0;
            isAttacking = false;
            transSpeed = origTrans;
            BroadcastMessage("canSwim", SendMessageOptions.DontRequireReceiver);
        }
    }

    //if its out of the water, stop its sideways movement and let it fall
    public void OnTriggerExit(Collider other)
    {
        if (other.name == "underwater")
        {
            inWater = false;
            // Marking it as going up means that after re-entering, the chase only sets a vertical
            // direction once the target is below.
            goingUp = true;
            goingDown = false;
            BroadcastMessage("cantSwim", SendMessageOptions.DontRequireReceiver);
            oldVel = controller.velocity;
            vel = new Vector3(0, vel.y, 0);
            goTime = 0;
        }
    }
}
