using UnityEngine;

/// <summary>
/// A person in the street, tagged "ai_man". typeName "police" and "dog" fight back when the goat
/// butts them, everyone else runs away. A death counts for the kill missions once.
/// </summary>
public class ManAI : MonoBehaviour
{
    public string typeName;
    /// <summary>
    /// 0 stands, 1 runs away from the player, 2 turns to the player, runs at it and hits.
    /// </summary>
    public int state;
    public float runSpeed;
    public int healthCurrent;
    public int healthMax;
    public int butterNum;
    public int headButted;
    public bool isded;
    float dedtimer;
    GameManager gm;
    PlayerController pc;

    void Awake()
    {
        // The body remains for 25 seconds of gameplay before Destroy, as a creature's does.
        dedtimer = 25f;
        healthCurrent = healthMax;
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        pc = gm.GetComponent<PlayerController>();
    }

    public void SetState(int a)
    {
        state = a;
    }

    void Update()
    {
        if (gm.gameState == GameManager.GameState.Play)
        {
            if (!isded)
            {
                if (healthCurrent > 0)
                {
                    if (state == 1 || state == 2)
                    {
                        Vector3 d = gm.PL.transform.position - transform.position;
                        d.y = 0;
                        transform.rotation = Quaternion.LookRotation(state == 1 ? -d : d, Vector3.up);
                        if (state == 1 || d.magnitude > 1.8f)
                        {
                            transform.position += transform.forward * runSpeed * Time.deltaTime;
                        }
                        // Within reach, a roll of 0..7 every 10th frame: 0 hits for one point.
                        else if ((Time.frameCount % 10) == 0 && Random.Range(0, 8) == 0)
                        {
                            pc.healthCurrent--;
                            Debug.Log("ATAKAMAN");
                        }
                    }
                }
                else
                {
                    isded = true;
                    pc.counter_PeopleKill++;
                    if (typeName == "hippie")
                    {
                        pc.counter_HippieKill++;
                    }
                    if (typeName == "emo")
                    {
                        pc.counter_EmoKill++;
                    }
                    GameObject.Find("soundManScream").GetComponent<AudioSource>().Play();
                }
            }
            else
            {
                dedtimer -= Time.deltaTime;
                if (dedtimer < 0)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
}
