using UnityEngine;

[System.Serializable]
public class projectileEnemyAnimator : MonoBehaviour
{

    //variables
    public Texture[] walkTextures;
    public Texture[] runTextures;
    public Texture[] jumpTextures;
    public Texture[] attackTextures;
    public Texture[] idleTextures;

    public float frameRate = 12f;
    public float idleFrameRate = 8f;

    public bool idleIsConstant;

    public bool floatingEnemy;

    public Texture frozenTexture;
    public GameObject frozenParticle;

    private CharacterController controller;
    private float counter;
    private int i;
    private bool jumpAtk;
    private bool groundAtk;
    private bool idleMove;
    private float frozenCounter;
    private bool isFrozen;
    private float jumpCounter;
    private float fallCounter;

    // Use this for initialization
    public void Start()
    {
        controller = GetComponent(typeof(CharacterController)) as CharacterController;
    }

    // Update is called once per frame
    public void Update()
    {
        if (isFrozen == false)
        {
            float vel = controller.velocity.x;
            if (vel < 0)
            {
                vel *= -1;
            }

            if (jumpAtk == false && groundAtk == false)
            {
                // Walk and run frames advance with speed; at frameRate 12 this is 1.5 frames per
                // unit of horizontal speed.
                counter += Time.deltaTime * vel * (frameRate / 8);
            }

            //if no movement or any special animations, do the idle animation
            if (vel < .25f && groundAtk == false && idleMove == false && jumpAtk == false)
            {
                // Non-constant idle holds the first idle frame unless doIdle started a one-shot
                // cycle.
                if (idleMove == false && idleIsConstant == false)
                {
                    renderer.material.mainTexture = idleTextures[0];
                }
                if (idleIsConstant == true)
                {
                    counter += Time.deltaTime * idleFrameRate;
                    if (counter < idleTextures.Length && counter > i)
                    {
                        renderer.material.mainTexture = idleTextures[i];
                        i++;
                    }

                    if (counter > idleTextures.Length)
                    {
                        counter = 0;
                        i = 0;
                    }
                }

            }

            //if its moving at a walking pace, do the walk cycle
            if (vel > .25f && vel < 5 && controller.isGrounded == true && jumpAtk == false && groundAtk == false && idleMove == false)
            {
                // The texture check skips re-assigning a frame that is already shown, and i only
                // moves forward once counter passes it.
                if (counter < walkTextures.Length && counter > i && renderer.material.mainTexture != walkTextures[i])
                {
                    renderer.material.mainTexture = walkTextures[i];
                    i++;
                }
                if (counter > walkTextures.Length)
                {
                    counter = 0;
                    i = 0;
                }
            }
            //if its basically running or its a floating enemy, do the run cycle
            if ((vel > 5 && controller.isGrounded && jumpAtk == false && groundAtk == false && idleMove == false) || (floatingEnemy == true && vel > .25f && groundAtk == false))
            {
                if (counter < runTextures.Length && counter > i && renderer.material.mainTexture != runTextures[i])
                {
                    renderer.material.mainTexture = runTextures[i];
                    i++;
                }
                if (counter > runTextures.Length)
                {
                    counter = 0;
                    i = 0;
                }
            }

            //reset the jump counters if its grounded, and end a jump attack on landing
            if (controller.isGrounded)
            {
                if (jumpCounter > 0 || fallCounter > 0)
                {
                    jumpAtk = false;
                }
                jumpCounter = 0;
                fallCounter = 0;
            }

            //calculate the jump animation using the amount of time it was falling or rising
            if (controller.isGrounded == false && controller.velocity.y > 2)
            {
                // The jump array holds rising frames in its first half and falling frames in its
                // second half; each plays at 12 frames per second and holds on its last frame. For
                // example, with 8 textures, rising shows indices 0 to 3 and falling shows 4 to 7.
                jumpCounter += Time.deltaTime * 12;

                if (jumpCounter < jumpTextures.Length / 2)
                {
                    int jumpFrame = Mathf.FloorToInt(jumpCounter);
                    renderer.material.mainTexture = jumpTextures[jumpFrame];
                }
            }

            //if its falling using those times do the falling cycle
            if (controller.isGrounded == false && controller.velocity.y < 2)
            {
                fallCounter += Time.deltaTime * 12;

                if (fallCounter < jumpTextures.Length / 2)
                {
                    int jumpFrame = Mathf.FloorToInt(fallCounter);
                    renderer.material.mainTexture = jumpTextures[jumpFrame + jumpTextures.Length / 2];
                }
            }

            //if its doing a ground attack do the attack cycle
            if (groundAtk == true)
            {
                counter += Time.deltaTime * frameRate;
                if (counter < attackTextures.Length && counter > i && renderer.material.mainTexture != attackTextures[i])
                {
                    renderer.material.mainTexture = attackTextures[i];
                    i++;
                }
                // The attack plays once; once counter passes the frame count, normal animation
                // resumes.
                if (counter > attackTextures.Length)
                {
                    counter = 0;
                    i = 0;
                    groundAtk = false;
                }
            }

            //if its doing a constant idle movement cycle
            if (idleMove == true)
            {
                counter += Time.deltaTime * idleFrameRate;
                if (counter < idleTextures.Length && counter > i)
                {
                    renderer.material.mainTexture = idleTextures[i];
                    i++;
                }

                if (counter > idleTextures.Length)
                {
                    counter = 0;
                    i = 0;
                    idleMove = false;
                }
            }

        }

        else
        {
            //if its frozen, dont do those animations
            frozenCounter -= Time.deltaTime;
            if (renderer.material.mainTexture != frozenTexture){
                renderer.material.mainTexture = frozenTexture;
            }
            // When the freeze time runs out a particle is spawned and normal animation resumes.
            if (frozenCounter < 0)
            {
                isFrozen = false;
                Instantiate(frozenParticle, transform.position, Quaternion.Euler(0, 0, 0));
            }

        }

    }
    /// <summary>
    /// jumpAtk blocks the walk, idle and counter-driven cycles until the enemy lands.
    /// </summary>
    public void jumpAttack()
    {
        jumpAtk = true;
        counter = 0;
        i = 0;
    }

    public void doAttackAnim()
    {
        groundAtk = true;
        counter = 0;
        i = 0;
    }

    public void doIdle()
    {
        //play the idle animation once when the idle is not constant
        if (idleIsConstant == false) {
            idleMove = true;
            counter = 0;
            i = 0;
        }
    }

    //if its frozen dont do all the animations and explode when its unfrozen
    public void gotFrozen(float amount)
    {
        isFrozen = true;
        frozenCounter = amount;
    }
}
