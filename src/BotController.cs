/*
 * Drives one bot whose behaviour branches on the botType string: random wandering, chasing and
 * biting the player (dog, dog2 and bird), then death and timed removal. ChangeState maps a numeric
 * state to an animation clip for that type and picks a new turn rate for the moving states. Update
 * reads the state to move the bot and calls ChangeState on random frame ticks. The GameManager
 * object found in Awake supplies gameState, the player object PL and playerInfo, and its
 * PlayerController component takes damage and kill counts.
 */
using UnityEngine;

public class BotController : MonoBehaviour
{
    /// <summary>
    /// Compared as exact strings against dog, dog2, cat, bird and rat; any other value skips the
    /// idle, run and walk clips, the chase code and the kill rewards.
    /// </summary>
    public string botType;
    /// <summary>
    /// 0 idle, 1 run, 2 walk, 7 and 8 hit clips, 9 fightIdle; Update moves the bot forward only in
    /// states 1 and 2.
    /// </summary>
    public int state;
    /// <summary>
    /// Multiplied by 5 in state 1 and by 2 in state 2; the chase code for dog, dog2 and bird
    /// overwrites it every frame from the distance to the player.
    /// </summary>
    public float runSpeed;
    /// <summary>
    /// Yaw rate in degrees per second, re-rolled in the range -50 to 50 each time ChangeState is
    /// called with 1 or 2.
    /// </summary>
    public float turnSpeed;
    public int healthCurrent;
    public int healthMax;
    /// <summary>
    /// Set when health reaches zero or less; from then on only the removal countdown runs.
    /// </summary>
    public bool isded;
    /// <summary>
    /// For dog and dog2 the bite reach is measured from this object, not from the bot's own
    /// position.
    /// </summary>
    public GameObject heddog;
    public Animation anim;
    /// <summary>
    /// Seconds of Play time left before a dead bot is destroyed.
    /// </summary>
    float dedtimer;
    bool rt;
    /// <summary>
    /// While true a living bot does nothing at all, including its death handling when health is
    /// gone.
    /// </summary>
    public bool autoaim;
    GameManager gm;
    Vector3 tv;
    /// <summary>
    /// Last rotation toward the player; only its yaw is ever applied to the transform.
    /// </summary>
    Quaternion tq;
    public AudioClip a1;
    public AudioClip a2;
    /// <summary>
    /// True while a bird is in its fly clip; Update uses it to apply vertical force.
    /// </summary>
    bool fly;

    void Awake()
    {
        dedtimer = 25f;
        // With healthMax left at 0 the bot starts at 0 health and dies on its first Play frame.
        healthCurrent = healthMax;
        if (anim == null)
        {
            anim = GetComponent<Animation>();
        }
       // Needs an object named GameManager with a GameManager component in the scene; the
       // reference is cached for Update.
       gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }
    /// <summary>
    /// Stores the new state and plays the clip for it, with clip names differing by type, the cat
    /// using A_-prefixed names.
    /// </summary>
    void ChangeState(int a)
    {
        state = a;
        if (a == 0)
        {
            if (botType == "dog")
            {
                anim.Play("idle");

            }
            else if (botType == "dog2")
            {
                anim.Play("idle");
            }
            else if (botType == "cat")
            {
                anim.Play("A_idle");
            }
            else if (botType == "bird")
            {
                anim.Play("idle");
                // Going idle clears the flight flag, so Update stops applying lift to the bird.
                fly = false;
            }
        }
        else if (a == 1)
        {
            // Called again with 1 while already running, this still picks a fresh random turn
            // rate.
            turnSpeed = Random.Range(-50f, 50f);
            if (botType == "dog")
            {
                anim.Play("run");
            }else if (botType == "dog2")
            {
                anim.Play("run");
            }
            else if (botType == "cat")
            {
                anim.Play("A_run");
            }
            else if (botType == "bird")
            {
                anim.Play("fly");
                fly = true;
            }
        }
        else if (a == 2)
        {
            turnSpeed = Random.Range(-50f, 50f);
            if (botType == "dog")
            {

                anim.Play("walk");
            }else if (botType == "dog2")
            {

                anim.Play("walk");
            }
            else if (botType == "cat")
            {
                anim.Play("A_walk");
            }

            else if (botType == "bird")
            {
                anim.Play("fly");
                fly = true;
            }
        }
        else if (a == 7)
        {
            // Only dog uses hitLeft; every other type, unknown ones included, plays hit.
            if (botType == "dog") 
                anim.Play("hitLeft");
            else
                anim.Play("hit");
        }
        else if (a == 8)
        {
            anim.Play("hitFront");
        }
        else if (a == 9)
        {
            // Clears fly for any type, not only birds.
            anim.Play("fightIdle");
            fly = false;
        }
    }

    void Update()
    {
        // Bots act only while gameState is Play; otherwise they freeze, death countdown included.
        if (gm.gameState == GameManager.GameState.Play)
        {
            if (!isded)
            {
                if (autoaim == false)
                {
                    // Health at or below zero takes the death branch, which runs just once because
                    // it sets isded.
                    if (healthCurrent > 0)
                    {
                        // Integer Random.Range excludes the upper bound, so this draws from 119
                        // values, about a 1-in-119 chance per frame of playing a1.
                        if (Random.Range(1, 120) == 10)
                        {
                            GetComponent<AudioSource>().PlayOneShot(a1);
                        }

                        if (state == 1)
                        { 
                            // Yaw advances by turnSpeed degrees per second with pitch and roll
                            // forced to zero, and the run moves forward at runSpeed times 5 units
                            // per second.
                            transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y + turnSpeed * Time.deltaTime, 0));
                            transform.position += transform.forward * runSpeed * 5 *Time.deltaTime;
                        }
                        if (state == 2)
                        {
                            transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y + turnSpeed * Time.deltaTime, 0));
                            // Walking covers two fifths of the run distance at the same runSpeed.
                            transform.position += transform.forward * runSpeed * 2  * Time.deltaTime;
                        }
                        if ((Time.frameCount % 12) == 0)
                        {
                            // Every 12th frame, draws 0, 1 and 2 out of 80 pick idle, run or walk,
                            // each with a 1-in-80 chance; the other 77 values leave the state
                            // unchanged.
                            int i = Random.Range(0, 80);
                            if (i == 0)
                            {
                                ChangeState(0);
                            }
                           
                            if (i == 1)
                            {
                                ChangeState(1);
                            }
                            if (i == 2)
                            {
                                ChangeState(2);
                            }
                        }
                        if (botType == "dog")
                        {
                            float j = Vector3.Distance(gm.PL.transform.position, transform.position);
                            // Within 17 units the dog faces the player every frame and its speed
                            // is overridden to 1.3.
                            if (j < 17f)
                            {
                               
                                runSpeed = 1.3f;

                                transform.rotation = Quaternion.Euler(new Vector3(0, tq.eulerAngles.y, 0));
                                // The stored yaw is applied first, then replaced by a full look
                                // rotation toward the player, which is saved in tq and flattened
                                // to yaw so the bot never tilts when the player is higher or
                                // lower.
                                transform.rotation = Quaternion.LookRotation(gm.PL.transform.position - transform.position, Vector3.up);
                                tq = transform.rotation;
                                transform.rotation = Quaternion.Euler(new Vector3(0, tq.eulerAngles.y, 0));

                                if ((Time.frameCount % 10) == 0)
                                {
                                    // Every 10th frame one of 8 values is drawn: 0 tries a bite, 1
                                    // runs or walks by distance, 2 runs, and 3 to 7 do nothing
                                    // extra.
                                    int i = Random.Range(0, 8);
                                    if (i == 0)
                                    {
                                        // The bite lands only if heddog is within 2.45 units of
                                        // the player, taking 1 health from the PlayerController on
                                        // the GameManager object.
                                        if (Vector3.Distance(gm.PL.transform.position, heddog.transform.position) < 2.45f)
                                        {
                                            GameObject.Find("GameManager").GetComponent<PlayerController>().healthCurrent--;
                                            GetComponent<AudioSource>().PlayOneShot(a2);
                                            GameObject.Find("soundCatDie").GetComponent<AudioSource>().Play();
                                            // State 7 is outside Update's move branches, so the
                                            // dog stops advancing but keeps turning until a later
                                            // call sets 1 or 2.
                                            ChangeState(7);
                                            Debug.Log("ATAKADOG");
                                        }

                                    }

                                    if (i == 1)
                                    {
                                        if (j > 1.8f)
                                        {
                                              ChangeState(1);
                                        }else
                                        {
                                      ChangeState(2);
                                        }
                                    }
                                    if (i == 2)
                                    {
                                        ChangeState(1);
                                    }
                                    // Runs on every tick whatever i was, so beyond 1.8 units the
                                    // bot always ends the tick in state 1, even right after a
                                    // bite.
                                    if (j > 1.8f)
                                    {
                                        ChangeState(1);
                                    }

                                }

                                // Checked after the 1.3 above, so inside 2.2 units the slow speed
                                // is the one used for movement.
                                if (j < 2.2f)
                                {
                                    runSpeed = 0.3f;
                                }
                            }
                            else
                            {
                                // Beyond 17 units the dog stops tracking the player and wanders at
                                // the base speed.
                                runSpeed = 1f;
                            }
                        }

                        else if (botType == "dog2")
                        {
                            float j = Vector3.Distance(gm.PL.transform.position, transform.position);
                            // Same chase as dog but with speed 1.1, 0.27 close in, a bite reach of
                            // 2.35 and 2 health per bite.
                            if (j < 17f)
                            {
                                
                                runSpeed = 1.1f;

                                transform.rotation = Quaternion.Euler(new Vector3(0, tq.eulerAngles.y, 0));
                                transform.rotation = Quaternion.LookRotation(gm.PL.transform.position - transform.position, Vector3.up);
                                tq = transform.rotation;
                                transform.rotation = Quaternion.Euler(new Vector3(0, tq.eulerAngles.y, 0));

                                if ((Time.frameCount % 10) == 0)
                                {
                                    int i = Random.Range(0, 8);
                                    if (i == 0)
                                    {

                                       

                                        if (Vector3.Distance(gm.PL.transform.position, heddog.transform.position) < 2.35f)
                                        {
                                            GameObject.Find("GameManager").GetComponent<PlayerController>().healthCurrent-=2;
                                            GetComponent<AudioSource>().PlayOneShot(a2);
                                            GameObject.Find("soundCatDie").GetComponent<AudioSource>().Play();
                                            ChangeState(7);
                                            Debug.Log("ATAKADOG");
                                        }


                                    }

                                    if (i == 1)
                                    {
                                        if (j > 1.8f)
                                        {
                                            ChangeState(1);
                                        }
                                        else
                                        {
                                            ChangeState(2);
                                        }
                                    }
                                    if (i == 2)
                                    {
                                        ChangeState(1);
                                    }
                                    if (j > 1.8f)
                                    {
                                        ChangeState(1);
                                    }

                                }

                                if (j < 2.2f)
                                {
                                    runSpeed = 0.27f;
                               

                                }
                            }
                            else
                            {
                                runSpeed = 1f;
                            }
                        }

                        else if (botType == "bird")
                        {
                        if (fly)
                        {
                            // A flying bird gets 8 units of upward force every frame while below
                            // height 10 and none at or above it.
                            if (transform.position.y < 10)
                            {
                                GetComponent<Rigidbody>().AddForce(new Vector3(0, 8, 0));
                            }
                        }
                            float j = Vector3.Distance(gm.PL.transform.position, transform.position);
                            if (j < 16f)
                            {
                            if (fly)
                            {
                                if (transform.position.y < 10)
                                {
                                    // Near the player this cancels the lift applied above in the
                                    // same frame, so a flying bird below height 10 stops climbing
                                    // while it chases.
                                    GetComponent<Rigidbody>().AddForce(new Vector3(0, -8, 0));
                                }
                            }
                            runSpeed = 1f;

                                transform.rotation = Quaternion.Euler(new Vector3(0, tq.eulerAngles.y, 0));
                                transform.rotation = Quaternion.LookRotation(gm.PL.transform.position - transform.position, Vector3.up);
                                tq = transform.rotation;
                                transform.rotation = Quaternion.Euler(new Vector3(0, tq.eulerAngles.y, 0));

                                if ((Time.frameCount % 10) == 0)
                                {
                                    int i = Random.Range(0, 8);
                                    if (i == 0)
                                    {



                                        // Birds measure bite reach from their own position rather
                                        // than heddog and take 2 health per bite.
                                        if (Vector3.Distance(gm.PL.transform.position,transform.position) < 2.2f)
                                        {
                                            GameObject.Find("GameManager").GetComponent<PlayerController>().healthCurrent -= 2;
                                            ChangeState(7);
                                        GetComponent<AudioSource>().PlayOneShot(a2);
                                        GameObject.Find("soundCatDie").GetComponent<AudioSource>().Play();

                                    Debug.Log("ATAKABIRD");
                                        }


                                    }

                                    if (i == 1)
                                    {
                                        if (j > 1.8f)
                                        {
                                            ChangeState(1);
                                        }
                                        else
                                        {
                                            ChangeState(2);
                                        }
                                    }
                                    if (i == 2)
                                    {
                                        ChangeState(1);
                                    }
                                    if (j > 1.8f)
                                    {
                                        ChangeState(1);
                                    }

                                }

                                // Birds slow to 0.2 inside 1.8 units and wander at 0.9 when
                                // farther than 16.
                                if (j < 1.8f)
                                {
                                    runSpeed = 0.2f;

                            }
                            }
                            else
                            {
                                runSpeed = 0.9f;
                            }
                        }
                    }
                    else
                    {
                        // Set first so the rewards below are granted only once; cat and unknown
                        // types get no XP, no counter and no death clip.
                        isded = true;
                        if (botType == "dog")
                        {
                            // Dog gives 100 XP and keeps its collider, while bird and dog2 give 50
                            // XP and switch their collider off.
                            gm.playerInfo.XP += 100;
                            GameObject.Find("GameManager").GetComponent<PlayerController>().counterDog++;
                            anim.Play("death");
                        }
                        if (botType == "bird")
                        {
                            gm.playerInfo.XP += 50;
                            GetComponent<Rigidbody>().GetComponent<Collider>().enabled = false;
                            // Retagging the dead bird as food changes how other code that checks
                            // tags treats it.
                            tag = "food";
                            GameObject.Find("GameManager").GetComponent<PlayerController>().counterBird++;
                            anim.Play("death");
                        }
                        if (botType == "dog2")
                        {
                            gm.playerInfo.XP += 50;
                            GetComponent<Rigidbody>().GetComponent<Collider>().enabled = false;
                            GetComponent<AudioSource>().PlayOneShot(a2);
                            GameObject.Find("GameManager").GetComponent<PlayerController>().counterRat++;
                            anim.Play("death");
                        }

                    }
                }
            }
            else
            {
                if (botType == "rat")
                {
                    // A dead bot of type rat has its collider switched back on every frame of the
                    // countdown.
                    GetComponent<Rigidbody>().GetComponent<Collider>().enabled = true;
                }
                // Counts down only while gameState is Play, so pausing delays removal.
                dedtimer -= Time.deltaTime;
                if (dedtimer < 0)
                {
                    // Destroys the whole GameObject once the 25 seconds have run out.
                    Destroy(gameObject);
                }
            }
        }
    }
}
