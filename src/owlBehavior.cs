using UnityEngine;
using System.Collections;

[System.Serializable]
public class owlBehavior : MonoBehaviour
{
    //variables
    public float flightSpeed = 7f;
    public float diveSpeed = 16f;
    public float transitionSpeed = 1f;
    public int attackTimes = 1;
    public int attackPower = 1;
    public GameObject bloodAnimation;

    public AudioClip idleSound;
    public AudioClip attackSound;

    private GameObject target;
    private CharacterController controller;
    private bool isAggro;
    private bool isAttacking;
    private bool wander;
    private bool goHome;
    private bool isHome = true;

    private Vector3 targetPosition;
    private Vector3 oldMove;
    private Vector3 newMove;
    private Vector3 origPos;
    private Vector3 dir;
    private float goTime;
    private float turnSpeed = 1f;

    private float randTime;
    private int randDir;
    private float counter;
    private int attackCounter;
    private float goHomeCounter;
    private float idleCounter;

    public bool attackDay;
    public bool attackNight;
    private bool canAggro = true;
    private float timeCounter = 5f;
    private float currentTime;

    private int saveNum;


    public void Start()
    {

        saveNum = PlayerPrefs.GetInt("saveNum");
        //detaches the owl from its parent
        transform.parent = null;
        //finds the player
        target = GameObject.FindGameObjectWithTag("Player");
        //gets the character controller and creates a point in 3d space for the obj to return to
        controller = GetComponent(typeof(CharacterController)) as CharacterController;
        origPos = transform.position;
        attackCounter = attackTimes;
        //randomizes the fly and dive speed so the owls dont all fly the same way
        flightSpeed += Random.Range(-1.5f, 1.5f);
        diveSpeed += Random.Range(-1.5f, 1.5f);

        Physics.IgnoreCollision(target.collider, collider);

        idleCounter = Random.Range(3f, 10f);

    }

    public void findPlayer()
    {
        target = GameObject.FindGameObjectWithTag("Player");
    }

    public void Update()
    {

        #region daynight cycle

        timeCounter += Time.deltaTime;
        if (timeCounter > 5)
        {
            // PlayerPrefs time is stored in hours, so dividing by 24 gives a day fraction; for
            // example, 6 gives .25 (day) and 18 gives .75 (night). It is only re-read every 5
            // seconds, and timeCounter starting at 5 makes the first Update read it at once.
            currentTime = (PlayerPrefs.GetFloat("startTime" + saveNum) / 24);
            timeCounter = 0;
        }

        if (attackDay)
        {

            //if day
            if (currentTime > 0 && currentTime < .5f)
                {
                    canAggro = true;

                }
        }
        else if (currentTime > 0 && currentTime < .5f)
        {
            canAggro = false;
        }

        if (attackNight)
        {
            //if night
            if (currentTime > .5f && currentTime < 1f)
            {
                canAggro = true;

            }
        }
        else if (currentTime > .5f && currentTime < 1f)
        {
            canAggro = false;
        }

        #endregion

        // Always true; comparing a bool against it is the same as testing that bool directly.
        bool daysEql = true;

        // The player object can be replaced, so it is looked up again whenever the reference is
        // lost.
        if (target == null)
        {
            findPlayer();
        }

        float dis = Vector3.Distance(transform.position, target.transform.position);

        //if the obj is close to the player
        if (canAggro && dis < 10 && isAggro == false && isHome == daysEql && target.transform.tag == "Player")
        {
            //reset everything
            attackCounter = attackTimes;
            BroadcastMessage("healthOn", SendMessageOptions.DontRequireReceiver);
            goHomeCounter = 0;
            isAggro = true;
            wander = true;
            randTime = Random.Range(1f, 3f);
            isHome = false;
        }

        //if the player is gone, go home
        if (isAggro && target.transform.tag != "Player")
        {
            isAggro = false;
            goHome = true;
        }

        if (isAggro == daysEql)
            //if the obj is aggro
        {
            if (!isAttacking)
                //if not attacking already
                if (transform.position.y - target.transform.position.y > 4)
                    //if above a certain height above the player
                {
                    // counts the number of times the owl attacks the player
                    if (attackCounter <= 0 && goHome == false)
                    {
                        isAttacking = false;
                        isAggro = false;
                        goHome = true;
                        //creates variables for the transition speed to make difrent flight paths snap less
                        oldMove = controller.velocity;
                        goTime = 0;
                    }

                    //if obj isnt wandering
                    if (wander == false)
                    {
                        float dist = transform.position.x - target.transform.position.x;
                        //if the player is roughly below the owl and the owl has attacks left
                        if (dist > -6 && dist < 6 && attackCounter > 0)
                        {
                            targetPosition = target.transform.position;
                            isAttacking = true;
                        }
                        //call the owl to fly to the side till it gets close to the player but not too close
                        else
                        {
                            if (dist < 0 && newMove != new Vector3(flightSpeed * 1.5f, 0, 0))
                            {
                                oldMove = controller.velocity;
                                newMove = new Vector3(flightSpeed * 1.5f, 0, 0);
                                goTime = 0;
                                turnSpeed = 2;
                            }
                            if (dist > 0 && newMove != new Vector3(-flightSpeed * 1.5f, 0, 0))
                            {

                                oldMove = controller.velocity;
                                newMove = new Vector3(-flightSpeed * 1.5f, 0, 0);
                                goTime = 0;
                                turnSpeed = 2;
                            }
                        }
                    }

                    //if it is wandering, get the amount of time to fly and a random time to fly
                    else
                    {

                        counter += Time.deltaTime;

                        // randDir of 0 wanders right and 1 wanders left, for randTime seconds,
                        // after which the owl starts hunting again.
                        if (randDir == 0 && newMove != new Vector3(flightSpeed * 1.5f, 0, 0))
                        {
                            oldMove = controller.velocity;
                            newMove = new Vector3(flightSpeed * 1.5f, 0, 0);
                            goTime = 0;

                        }

                        if (randDir == 1 && newMove != new Vector3(-flightSpeed * 1.5f, 0, 0))
                        {
                            oldMove = controller.velocity;
                            newMove = new Vector3(-flightSpeed * 1.5f, 0, 0);
                            goTime = 0;

                        }
                        if (counter > randTime)
                        {
                            wander = false;
                        }
                    }
                }

                    //if the obj is too close above the player, raise height above the player
                else if (isAttacking == false && newMove != new Vector3(0, flightSpeed, 0))
                {
                    oldMove = controller.velocity;
                    newMove = new Vector3(0, flightSpeed, 0);
                    goTime = 0;
                    turnSpeed = .8f;
                }

                //if obj is attacking move to the players position
                if (isAttacking == daysEql && newMove != dir * diveSpeed)
                {
                    if (attackSound != null)
                    {
                        audio.PlayOneShot(attackSound);
                    }
                    dir = (targetPosition - transform.position).normalized;
                    oldMove = controller.velocity;
                    newMove = dir * diveSpeed;
                    turnSpeed = 6;
                    goTime = 0;
                }
                //after you get to the position do the attack
                if (isAttacking == daysEql && transform.position.y < target.transform.position.y)
                {
                    attackCounter--;
                    isAttacking = false;
                    wander = false;
                    randTime = Random.Range(1f, 3f);
                    randDir = Random.Range(0, 2);
                    counter = 0;
                }
        }

        //if the obj is supposed to get back to its place
        else if (goHome == daysEql)
        {
            goHomeCounter += Time.deltaTime;
            //get a new movement variable to go back to the original position
            if (goHome == daysEql)
            {
                float homeDist = Vector3.Distance(transform.position, origPos);
                dir = (origPos - transform.position).normalized;
                newMove = dir * flightSpeed;

                //if the owl gets close to the spot or has spent too long going home, stop there
                if (homeDist < .1f || goHomeCounter > 8f)
                {
                    isAggro = false;
                    newMove = new Vector3(0, 0, 0);
                    oldMove = new Vector3(0, 0, 0);
                    controller.Move(newMove);
                    goHome = false;
                    isHome = true;
                    BroadcastMessage("healthOff", SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        //calculate the amount of time thats passed to make more natural transitions from movement to movement
        goTime += (Time.deltaTime * transitionSpeed);

        //move the owl, blending from the old movement to the new one
        controller.Move(Vector3.Lerp(oldMove * Time.deltaTime, newMove * Time.deltaTime, goTime * turnSpeed));

        //make sounds using an idle counter
        if (dis < 16)
        {
            // The idle sound only counts down near the player, within 16 units, and the sound
            // picks a new 3 to 10 second wait.
            idleCounter -= Time.deltaTime;
            if (idleCounter < 0)
            {
                idleCounter = 1;
                doIdleSound();
            }
        }
        // Owls more than 300 units away are removed so they stop running.
        if (dis > 300)
        {
            Destroy(gameObject);
        }
    }
    //if the player stays near the owl while it is home, the owl starts attacking
    public void OnTriggerStay(Collider other)
    {
        bool daysEql = true;

        // This matches the object name "Player", not the tag as Update does.
        if (canAggro && other.name == "Player" && isAggro == false && isHome == daysEql)
        {
            //reset everything
            attackCounter = attackTimes;
            BroadcastMessage("healthOn", SendMessageOptions.DontRequireReceiver);
            goHomeCounter = 0;
            isAggro = true;
            wander = true;
            randTime = Random.Range(1f, 3f);
            isHome = false;
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        bool daysEql = true;

        //if the owl hits the player and if the owl is attacking
        if (other.tag == "Player" && isAttacking == daysEql)
        {
            // A hit spends one dive, pauses aggro for half a second, and knocks the owl up and
            // away at 6 units per second on each axis.
            attackCounter--;
            isAggro = false;
            StartCoroutine(freezeAggro());
            isAttacking = false;
            wander = false;
            //damage the player
            other.BroadcastMessage("OnDamage", attackPower, SendMessageOptions.DontRequireReceiver);
            //create a bite
            Instantiate(bloodAnimation, transform.position, Quaternion.Euler(0, 0, 0));
            //get a random time and direction for the owl to wander afterwards
            randTime = Random.Range(1f, 3f);
            randDir = Random.Range(0, 2);
            counter = 0;
            controller.Move(new Vector3(0, 0, 0));
            //fly the owl back away from the player at a certain speed and go back up afterwards
            if (target.transform.position.x > transform.position.x)
            {
                newMove = new Vector3(-6, 6, 0);
                oldMove = new Vector3(0, 0, 0);
            }
            else
            {
                newMove = new Vector3(6, 6, 0);
                oldMove = new Vector3(0, 0, 0);
            }
        }
    }

    public IEnumerator freezeAggro()
    {
        yield return new WaitForSeconds(.5f);
        if (canAggro)
        {
            isAggro = true;
        }
    }

    public void doIdleSound()
    {
        if (idleSound != null)
        {
            audio.PlayOneShot(idleSound);
        }
        idleCounter = Random.Range(3f, 10f);
    }

    /// <summary>
    /// Taming turns off aggro for good until the day and night check turns it back on, and sends
    /// the owl home with a fresh timeout.
    /// </summary>
    public void birdTame()
    {
        canAggro = false;
        isAggro = false;
        goHome = true;
        goHomeCounter = 0;
    }
}
