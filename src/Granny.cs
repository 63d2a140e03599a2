/*
 * Drives an enemy on a NavMesh through three states: in idle she patrols random points, listens
 * for the player based on how they move and chases a recorded position; attack freezes the player
 * and swaps cameras; dead is used here to walk to the player's hiding spot. Update recomputes
 * distances, applies speed to the agent, schedules footsteps and flips doors hit by a short
 * forward raycast before running the state logic. Speed sets the agent's pace and also works as a
 * one-shot latch: each branch that stops her first checks that speed is nonzero, so its coroutine
 * starts once. Other scripts call DropTable after setting tableDropPlayerPos to send her toward a
 * noise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class Granny : MonoBehaviour
{
    NavMeshAgent navMesh;
    public enum myEnum { idle, attack, dead }
    public myEnum grannyEnum;
    public Transform player;
    public Transform raycastPoint;
    public AudioClip[] GrannyFoodSteps;
    /// <summary>
    /// In this class speed is only ever assigned one of these three constants, so Update can
    /// compare it exactly to choose footstep timing and to detect that she has stopped.
    /// </summary>
    public const float ZERO_SPEED = 0;
    public const float WALK_SPEED = 1.2f;
    public const float RUN_SPEED = 3.6f;

    public Transform[] patrols;
    public float speed;

    public GameObject deadCam;
    public GameObject normalCam;
    PlayerRaycast playerRay;
    [HideInInspector] public Vector3 tableDropPlayerPos;
    PlayerMotor playerMotor;
    Animator anim;
    /// <summary>
    /// Index into patrols for the current target; its parity also picks run or walk when she chases
    /// a noise she did not see.
    /// </summary>
    int randCount;
    AudioSource myAudio;

    float patrolDistance;
    float playerDistance;

    bool tableDrop;
    bool doorControl;
    float seeMeter;
    bool seePlayer;
    /// <summary>
    /// Cleared on the first frame the player is hidden, so checkDistForCaught keeps the distance
    /// from that moment.
    /// </summary>
    [HideInInspector] public bool youMustbeCaught;
    bool footSound;

    /// <summary>
    /// Under 6.5 she goes to the hiding spot. Example: hiding 5 units away sends her there; hiding
    /// 8 units away does not.
    /// </summary>
    float checkDistForCaught;

    void Start()
    {
        myAudio = GetComponent<AudioSource>();
        seePlayer = false;
        doorControl = true;
        youMustbeCaught = true;
        tableDrop = false;
        footSound = true;
        deadCam.SetActive(false);
        playerMotor = FindObjectOfType<PlayerMotor>();
        playerRay = FindObjectOfType<PlayerRaycast>();
        anim = GetComponent<Animator>();
        navMesh = GetComponent<NavMeshAgent>();
        // patrols must hold at least one point because Update indexes it every frame.
        randCount = Random.Range(0, patrols.Length);
    }

    void Update()
    {
        // Set at the top of Update, so speed changes made further down reach the agent on the next
        // frame.
        navMesh.speed = speed;

        patrolDistance = Vector3.Distance(transform.position, patrols[randCount].transform.position);
        playerDistance = Vector3.Distance(transform.position, player.transform.position);

        // footSound keeps only one FOOTSTEPS invoke pending, and FOOTSTEPS sets it again when a
        // clip plays. Walking gives a step about every 1 s and running every 0.6 s; at zero speed
        // the flag is restored at once so the next movement schedules a step immediately.
        if (footSound)
        {
            footSound = false;
            if (speed == ZERO_SPEED)
            {
                CancelInvoke("FOOTSTEPS");
                footSound = true;
                myAudio.Stop();
            }
            else if (speed == WALK_SPEED)
            {
                Invoke("FOOTSTEPS", 1);
            }
            else if (speed == RUN_SPEED)
            {
                Invoke("FOOTSTEPS", 0.6f);
            }
        }
        
        // Looks up to 2 units ahead; an unlocked object tagged Door has its Animator "open" flag
        // flipped, so she opens closed doors and closes open ones.
        if(Physics.Raycast(raycastPoint.transform.position, raycastPoint.transform.forward, out RaycastHit hit, 2))
        {
            if(hit.transform.tag == "Door" && doorControl && !hit.transform.GetComponent<Interactable>().locked)
            {
                doorControl = false;

                if (hit.transform.gameObject.GetComponent<Animator>().GetBool("open"))
                {
                    hit.transform.gameObject.GetComponent<Animator>().SetBool("open", false);
                }
                else
                {
                    hit.transform.gameObject.GetComponent<Animator>().SetBool("open", true);
                }
            }
        }

        // While doorControl is false, another DoorControlOpener invoke is queued every frame. The
        // first to fire after 2.5 s cancels the rest and re-enables doors, so one door is not
        // flipped every frame while she stands at it.
        if (!doorControl)
        {
            Invoke("DoorControlOpener", 2.5f);
        }

        if (playerRay.hidden)
        {
            if (youMustbeCaught)
            {
                checkDistForCaught = playerDistance;
                youMustbeCaught = false;
            }
        }

        // checkDistForCaught starts at 0, but youMustbeCaught starts true, so this block does
        // nothing until the player first hides.
        if(checkDistForCaught < 6.5f && !youMustbeCaught)
        {
            if(playerRay.hidden)
            {
                // Over two units away she keeps moving, or walks if she stood still; the dead state
                // stops the patrol block from overriding the destination.
                if (Vector3.Distance(transform.position, playerRay.hiddenPos) > 2)
                {
                    navMesh.destination = playerRay.hiddenPos;
                    grannyEnum = myEnum.dead;
                    tableDrop = false;
                    seePlayer = false;
                    if (speed == ZERO_SPEED)
                    {
                        speed = WALK_SPEED;
                        anim.SetBool("walk", true);
                    }
                }
                else if (speed != ZERO_SPEED)
                {
                    speed = ZERO_SPEED;
                    anim.SetBool("walk", false);
                    anim.SetBool("run", false);
                    StartCoroutine(GrannyHiddenAttackRoutine());
                }
            }

        }

        #region For Patroling
        if (grannyEnum == myEnum.idle)
        {
            // Detection radius from the player's movement: 13 running upright, 9 walking upright,
            // 7 crouch-running, 5 crouch-walking, 4 crouched and still, 6.5 standing still or 0
            // when hidden. If no case matches, the previous radius is kept. Example:
            // crouch-walking 6 units away goes unnoticed; walking upright there is seen.
            if (!playerMotor.playerIsCrouch && playerMotor.playerIsRunning)
            {
                seeMeter = 13;
            }
            else if (!playerMotor.playerIsCrouch && playerMotor.playerIsWalking)
            {
                seeMeter = 9;
            }
            else if (playerMotor.playerIsCrouch && playerMotor.playerIsRunning)
            {
                seeMeter = 7;
            }
            else if (playerMotor.playerIsCrouch && playerMotor.playerIsWalking)
            {
                seeMeter = 5;
            }
            else if (playerMotor.playerIsStop && playerMotor.playerIsCrouch)
            {
                seeMeter = 4;
            }
            else if (playerMotor.playerIsStop)
            {
                if(playerRay.hidden)
                {
                    seeMeter = 0;
                }
                else
                {
                    seeMeter = 6.5f;
                }
            }

            // Records where the player was and starts a chase; seePlayer makes her run instead of
            // choosing pace by randCount.
            if (playerDistance < seeMeter)
            {
                tableDropPlayerPos = player.transform.position;
                DropTable();
                seePlayer = true;
            }
            // Within 2.5 units of a player who is not hidden, she attacks no matter what the
            // radius is.
            if(playerDistance < 2.5f && !playerRay.hidden)
            {
                grannyEnum = myEnum.attack;
            }
            if (tableDrop)
            {
                // The chase target is the hiding spot if the player is hidden, otherwise the last
                // recorded position; she counts as arrived within 1.5 units.
                float firstDistance = Vector3.Distance(tableDropPlayerPos, transform.position);
                float hidDistance = Vector3.Distance(playerRay.hiddenPos, transform.position);
                float situDis;

                if (playerRay.hidden)
                {
                    situDis = hidDistance;
                }
                else
                {
                    situDis = firstDistance;
                }

                if (situDis > 1.5f)
                {
                    if(playerRay.hidden)
                    {
                        navMesh.destination = playerRay.hiddenPos;
                    }
                    else
                    {
                        navMesh.destination = tableDropPlayerPos;
                    }
                    if (!seePlayer)
                    {
                        // For a noise chase, pace comes from the patrol index: index 2 runs, index
                        // 3 walks.
                        if (randCount % 2 == 0)
                        {
                            speed = RUN_SPEED;
                            anim.SetBool("walk", false);
                            anim.SetBool("run", true);
                        }
                        else
                        {
                            speed = WALK_SPEED;
                            anim.SetBool("walk", true);
                            anim.SetBool("run", false);
                        }
                    }
                    else
                    {
                        speed = RUN_SPEED;
                        anim.SetBool("walk", false);
                        anim.SetBool("run", true);
                    }
                   
                }
                else if (speed != ZERO_SPEED)
                {
                    // On arrival she stops and looks around once. tableDrop stays true for 4 s
                    // until the coroutine clears it, so patrolling does not resume in the
                    // meantime.
                    anim.SetBool("walk", false);
                    anim.SetBool("run", false);
                    anim.SetTrigger("lookAround");
                    speed = ZERO_SPEED;
                    StartCoroutine(TABLE_DROP_FALSER_NEWRANDCOUNT());
                }
            }
            if (!tableDrop)
            {
                // She walks to the patrol point when within 20 units of the player and runs when
                // farther away. Within 1 unit of the point she stops once, and NEW_PATROL picks
                // another point after 2 s.
                if (patrolDistance > 1)
                {
                    if (playerDistance < 20)
                    {
                        anim.SetBool("walk", true);
                        anim.SetBool("run", false);
                        speed = WALK_SPEED;
                        navMesh.destination = patrols[randCount].position;
                    }
                    else
                    {
                        anim.SetBool("walk", false);
                        anim.SetBool("run", true);
                        speed = RUN_SPEED;
                        navMesh.destination = patrols[randCount].position;
                    }
                }
                else if (speed != ZERO_SPEED)
                {
                    anim.SetBool("walk", false);
                    anim.SetBool("run", false);
                    speed = ZERO_SPEED;
                    seePlayer = false;
                    StartCoroutine(NEW_PATROL());
                }
            }
        }
        #endregion
        if (grannyEnum == myEnum.attack)
        {
            // Runs once because speed is zeroed here: the player's motor is disabled, cameras
            // swap, and GrannyAttack fires 0.7 s later.
            if(speed != ZERO_SPEED)
            {
                AudioManager.Instance.PlaySound(AudioManager.Instance.scare5, 1f);
                Invoke("GrannyAttack", 0.7f);
                speed = ZERO_SPEED;
                playerMotor.enabled = false;
                normalCam.SetActive(false);
                deadCam.SetActive(true);
                anim.SetBool("walk", false);
                anim.SetBool("run", false);
            }
          
        }
    }
    /// <summary>
    /// Cancels any pending invokes of itself, then switches to attack so the next Update runs the
    /// attack block.
    /// </summary>
    void GrannyHiddenAttack()
    {
        CancelInvoke("GrannyHiddenAttack");
        grannyEnum = myEnum.attack;
    }
    void GrannyGOIDLE()
    {
        grannyEnum = myEnum.idle;
    }
    void GrannyAttack()
    {
        CancelInvoke("GrannyAttack");
        // If the player is visible, plays the punch sound with the "attack" trigger; if hidden,
        // fires "attack2" with no sound.
        if (!playerRay.hidden)
        {
            AudioManager.Instance.PlaySound(AudioManager.Instance.punchPlayerSound, 1f);
            anim.SetTrigger("attack");
        }
        else
        {
            anim.SetTrigger("attack2");
        }
    }
    void DoorControlOpener()
    {
        CancelInvoke("DoorControlOpener");
        if (!doorControl)
        {
            doorControl = true;
        }
    }
    IEnumerator NEW_PATROL()
    {
        // Waits 2 s, then draws until the index differs from the previous one; patrolDistance
        // measures to the new point on the next Update, so patrol resumes.
        float oldRandCount = randCount;

        yield return new WaitForSeconds(2);
        do
        {
            randCount = Random.Range(0, patrols.Length);
        }
        while (randCount == oldRandCount);
    }
    IEnumerator TABLE_DROP_FALSER_NEWRANDCOUNT()
    {
        // Same redraw after 4 s, then clears tableDrop so the patrol block takes over again.
        float oldRandCount = randCount;

        yield return new WaitForSeconds(4);
        
        do
        {
            randCount = Random.Range(0, patrols.Length);
        }
        while (randCount == oldRandCount);
        tableDrop = false;
    }
    IEnumerator GrannyHiddenAttackRoutine()
    {
        // Timeline: freeze the player; after 1 s, face them and trigger attack2; 0.2 s later
        // switch to the death camera; 0.9 s later play the punch sound.
        playerMotor.enabled = false;
        yield return new WaitForSeconds(1);
        Vector3 relativePos = player.position - transform.position;
        Quaternion rotation = Quaternion.LookRotation(relativePos);
        transform.rotation = rotation;
        anim.SetTrigger("attack2");
        yield return new WaitForSeconds(0.2f);
        normalCam.SetActive(false);
        deadCam.SetActive(true);
        yield return new WaitForSeconds(0.9f);
        AudioManager.Instance.PlaySound(AudioManager.Instance.punchPlayerSound, 1);
    }

    public void DropTable()
    {
        // Only raises the flag; callers set tableDropPlayerPos first so the chase has a target.
        tableDrop = true;
    }
    void FOOTSTEPS()
    {
        // Picks a random clip for each step and reopens the footSound latch so Update schedules
        // the next step.
        CancelInvoke("FOOTSTEPS");
        myAudio.clip = GrannyFoodSteps[Random.Range(0, GrannyFoodSteps.Length)];
        myAudio.Play();
        footSound = true;
    }
}
