/*
 * Drives a side-on player animal with a CharacterController. Each frame it pins depth, applies
 * gravity, turns keyboard or gamepad input into a target velocity, and moves the controller.
 * Horizontal speed blends from oldVel to vel as goTime climbs, so every turn, stop or attack
 * resets oldVel, vel and goTime together. Coroutines time the ceiling bump, the attacks, delayed
 * hits and eating. Other objects reach it through messages such as died, getControl, resumeLife
 * and eatAnimation. Water triggers divide gravity, run, jump and attack speeds by
 * underwaterHeight.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class animalPlayerControls : MonoBehaviour
{
    public float gravity = 1.25f;
    public float runSpeed = 14;
    public float jumpHeight = 24;
    public  float attackSpeed = 18;
    public float attackDuration = 0.2f;
    private float transSpeed = 4;
    public bool canAttack;
    public bool stillAttack;
    public bool canDoubleJump;
    public bool isCarnivore;
    public bool attackOnTouch;
    public AudioClip jumpSound;
    public AudioClip attackSound;
    public GameObject dust;
    private CharacterController controller;
    private float goTime;
    private float runCounter;
    private float origSpeed;
    private Vector3 oldVel;
    private Vector3 vel;
    private bool left;
    private bool right;
    private bool canCeiling = true;
    private bool canControl;
    private bool isRunning;
    private bool isAttacking;
    private bool dir = true;
    private bool soundPlaying;
    private bool canSecondJump;
    private float energy = 10;
    private bool onRamp;
    private float underwaterHeight = 1;
    private bool isDead;
    private bool usingController;
    private float jumpCounter;
    private GameObject joyOut;
    private GameObject joyIn;
    private GameObject jumpButton;
    private int saveNum;

    public virtual IEnumerator Start()
    {
        // saveNum picks the save slot and is appended to each PlayerPrefs key this class writes,
        // such as "isCarnivore" + saveNum and "luck" + saveNum.
        saveNum = PlayerPrefs.GetInt("saveNum");
        GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
        cam.SendMessage("getTarget", transform, SendMessageOptions.DontRequireReceiver);
        // origSpeed keeps the starting runSpeed so that releasing a direction can restore it.
        origSpeed = runSpeed;
        controller = (CharacterController) GetComponent(typeof(CharacterController));
        BroadcastMessage("getSpeed", runSpeed, SendMessageOptions.DontRequireReceiver);
        if (isCarnivore)
            PlayerPrefs.SetInt("isCarnivore" + saveNum, 1);
        else
            PlayerPrefs.SetInt("isCarnivore" + saveNum, 0);
        // For the first 4.25 s canControl stays false, so Update clears left and right and the
        // animal only falls. getControl then grants control unless the animal died in the
        // meantime.
        yield return new WaitForSeconds(4.25f);
        getControl();
        transform.tag = "Player";
        PlayerPrefs.SetInt("luck" + saveNum, 0);
        joyOut = GameObject.Find("GUI/joystickouter");
        joyIn = GameObject.Find("GUI/joystickinner");
        jumpButton = GameObject.Find("GUI/jump-mobile");
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown("escape"))
            Application.Quit();
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
        Vector3 position = transform.position;
        // Depth is forced to 0.5 every frame, so collisions can never push the animal off its
        // plane.
        position.z = 0.5f;
        transform.position = position;
        if (!controller.isGrounded)
        {
            // With gravity 1.25 this pulls 62.5 units/s² on land and about 17.9 under water (62.5
            // / 3.5). Under water the fall is also capped at -4.
            vel.y -= gravity * 50 / underwaterHeight * Time.deltaTime;
            {
                if (underwaterHeight != 1f)
                    if (!(vel.y >= -4))
                        vel.y = -4;
            }
            // jumpCounter counts seconds spent in the air, and the jump logic uses it as a 0.15 s
            // ledge window.
            jumpCounter += Time.deltaTime;
        }
        else
        {
            // A small downward speed on the ground keeps the controller pressed to the floor, so
            // isGrounded stays true after the next Move.
            vel.y = -0.2f;
            jumpCounter = 0;
        }
        // canCeiling lets one ceiling bump through every 0.1 s, so
        // vel.y is not reset to -1.25 again and again while the head touches the ceiling.
        if (((controller.collisionFlags & CollisionFlags.Above) != 0) && canCeiling)
        {
            canCeiling = false;
            // A small negative speed makes the head leave the ceiling at once instead of sliding
            // along it.
            vel.y = -1.25f;
            StartCoroutine(ceilingHit());
        }
        if (!isAttacking)
            if (canControl)
            {
                if (Input.GetButton("key1left") || (Input.GetAxis("p1horizontal") < 0))
                {
                    if ((!soundPlaying && controller.isGrounded))
                    {
                        audio.Play();
                        soundPlaying = true;
                    }
                    // left and right are set only on the first frame of a press. If goTime were
                    // reset on every held frame, the blend would stay at its start and the animal
                    // would barely move.
                    if (!left)
                    {
                        left = true;
                        right = false;
                        oldVel = controller.velocity;
                        // With runSpeed 14, the target is -14 on land and -4 under water (14 /
                        // 3.5).
                        vel = new Vector3(-runSpeed / underwaterHeight, vel.y, 0);
                        goTime = 0;
                    }
                }
                if (Input.GetButton("key1right") || (Input.GetAxis("p1horizontal") > 0))
                {
                    if ((!soundPlaying && controller.isGrounded))
                    {
                        audio.Play();
                        soundPlaying = true;
                    }
                    if (!right)
                    {
                        left = false;
                        right = true;
                        oldVel = controller.velocity;
                        vel = new Vector3(runSpeed / underwaterHeight, vel.y, 0);
                        goTime = 0;
                    }
                }
                // usingController is set at the end of the previous frame. When the stick returns
                // to zero it is still true for one frame, so this stop runs once; after that it is
                // false and the axis test stays idle.
                if (((Input.GetButtonUp("key1left") || Input.GetButtonUp("key1right")) || ((Input.GetAxis("p1horizontal") == 0) && usingController)))
                {
                    audio.Pause();
                    soundPlaying = false;
                    runCounter = 0;
                    runSpeed = origSpeed;
                    isRunning = false;
                    left = false;
                    right = false;
                    oldVel = controller.velocity;
                    vel = new Vector3(0, vel.y, 0);
                    goTime = 0;
                }
                if ((Input.GetButtonDown("key1jump") || Input.GetButtonDown("p1jump")))
                {
                    // This branch takes only a press in the air past the ledge window below, so one
                    // press never jumps twice; under water every such press jumps again, so the
                    // player can swim upward.
                    if ((((canDoubleJump && canSecondJump) || (underwaterHeight != 1f)) && !controller.isGrounded && (jumpCounter >= 0.15f)))
                    {
                        canSecondJump = false;
                        jumpCounter = 0.15f;
                        jump();
                        BroadcastMessage("resetJump");
                    }
                    // This branch jumps from the ground or within 0.15 s of leaving a ledge.
                    // Setting jumpCounter to 0.15 spends that window, so the next press in the air
                    // goes to the branch above.
                    if ((controller.isGrounded || !(jumpCounter >= 0.15f)))
                    {
                        jumpCounter = 0.15f;
                        jump();
                        canSecondJump = true;
                    }
                }
                if (((Input.GetButtonDown("key1skill") && canAttack) || (Input.GetButtonDown("p1skill") && canAttack)))
                {
                    if (!isAttacking)
                    {
                        // A moving attack needs a held direction and at least 3 energy; a still
                        // attack needs only the energy.
                        if (!stillAttack && left || !stillAttack && right)
                            if (!(energy < 3f))
                            {
                                audio.PlayOneShot(attackSound);
                                isAttacking = true;
                                StartCoroutine(setAttack());
                            }
                        if ((stillAttack && !(energy < 3f)))
                        {
                            audio.PlayOneShot(attackSound);
                            isAttacking = true;
                            StartCoroutine(setStillAttack());
                        }
                    }
                }
            }
            else
            {
                left = false;
                right = false;
            }
        // With transSpeed 4 the blend finishes in 0.25 s. For example, running right from rest at
        // 14, after 0.125 s goTime is 0.5 and the animal moves at 7. Mathf.Lerp clamps goTime, so
        // values past 1 simply hold vel.x.
        goTime += Time.deltaTime * transSpeed;
        controller.Move(new Vector3(Mathf.Lerp(oldVel.x, vel.x, goTime)*Time.deltaTime, vel.y*Time.deltaTime, 0));
        if (((Input.GetAxis("p1horizontal") != 0) || Input.GetButtonDown("p1jump")))
            usingController = true;
        else
            usingController = false;
    }

    public virtual void jump()
    {
        audio.Pause();
        soundPlaying = false;
        // This gives 24 on land and about 6.9 under water.
        vel.y = jumpHeight / underwaterHeight;
        BroadcastMessage("gotExp", 1, SendMessageOptions.DontRequireReceiver);
        audio.PlayOneShot(jumpSound);
        // The dust spawns one unit below the animal's position.
        Instantiate(dust, (transform.position - new Vector3(0, 1, 0)), Quaternion.Euler(0, 0, 0));
    }

    public virtual void getControl()
    {
        if (!isDead)
            canControl = true;
    }

    public virtual IEnumerator ceilingHit()
    {
        yield return new WaitForSeconds(0.1f);
        canCeiling = true;
    }

    public virtual IEnumerator setAttack()
    {
        // goTime 1 skips the blend, so the dash reaches full speed on its first frame.
        goTime = 1f;
        BroadcastMessage("attacked", attackDuration, SendMessageOptions.DontRequireReceiver);
        if (left)
        {
            oldVel = controller.velocity;
            // Dividing by 0.75 speeds the dash up: 18 / 0.75 = 24 on land, and 18 / 2.625 ≈ 6.9
            // under water.
            vel = new Vector3(-attackSpeed / (underwaterHeight * 0.75f), vel.y, 0);
        }
        if (right)
        {
            oldVel = controller.velocity;
            vel = new Vector3(attackSpeed / (underwaterHeight * 0.75f), vel.y, 0);
        }
        // isAttacking stays true for attackDuration (0.2 s by default), which blocks all input
        // handling in Update. Afterwards the animal blends from its current velocity to a stop.
        yield return new WaitForSeconds(attackDuration);
        isAttacking = false;
        goTime = 0;
        oldVel = controller.velocity;
        vel = new Vector3(0, vel.y, 0);
        left = false;
        right = false;
    }

    public virtual IEnumerator setStillAttack()
    {
        goTime = 0;
        BroadcastMessage("attacked", attackDuration, SendMessageOptions.DontRequireReceiver);
        oldVel = controller.velocity;
        vel = new Vector3(0, vel.y, 0);
        yield return new WaitForSeconds(attackDuration);
        isAttacking = false;
        goTime = 0;
        // oldVel is zeroed as well, so no leftover horizontal blend remains after the still
        // attack.
        oldVel = new Vector3(0, vel.y, 0);
        vel = new Vector3(0, vel.y, 0);
        left = false;
        right = false;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (((other.tag == "Enemy") || (other.tag == "Friendly")))
            if (isAttacking || attackOnTouch)
                StartCoroutine(sendAttack(other.gameObject));
        if (((other.name == "underwater")))
        {
            // Entering water cuts vertical speed to one eighth, while leaving multiplies it by
            // 3.5, so the two changes do not cancel exactly.
            underwaterHeight = 3.5f;
            vel.y *= 0.125f;
        }
    }
	
    public virtual IEnumerator sendAttack(GameObject other)
    {
        // The hit lands half an attackDuration later (0.1 s by default). The null check skips
        // targets destroyed in the meantime.
        yield return new WaitForSeconds(attackDuration / 2);
        if (other != null)
            other.BroadcastMessage("gotHit", 1, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void OnTriggerStay(Collider other)
    {
        if (((other.tag == "Ramp") && controller.isGrounded))
            onRamp = true;
        // A carnivore eats a friendly animal by pressing down while overlapping it; the animal
        // passes itself so the target can reply.
        if (((other.tag == "Friendly") && Input.GetButtonDown("key1down")) && isCarnivore)
            other.BroadcastMessage("eatMeat", gameObject, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if ((other.tag == "Ramp"))
            onRamp = false;
        if (((other.name == "underwater")))
        {
            underwaterHeight = 1;
            vel.y *= 3.5f;
        }
    }

    public virtual void died()
    {
        // Once isDead is set, getControl, resumeLife and eatAnimation can no longer restore
        // canControl, and the "invisible" tag replaces "Player".
        isDead = true;
        transform.tag = "invisible";
        canControl = false;
        oldVel = controller.velocity;
        vel = new Vector3(0, vel.y, 0);
        goTime = 0;
        audio.Pause();
    }

    public virtual void resumeLife()
    {
        if (!isDead)
            canControl = true;
    }

    public virtual IEnumerator eatAnimation()
    {
        // Eating only starts on the ground, and it freezes the animal for 0.25 s.
        if (controller.isGrounded)
        {
            canControl = false;
            oldVel = controller.velocity;
            goTime = 0;
            vel = new Vector3(0, 0, 0);
            yield return new WaitForSeconds(0.25f);
            if (!isDead)
                canControl = true;
        }
    }

    public virtual void Main()
    {
    }
}
