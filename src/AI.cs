/*
 * Moves a character along a chain of waypoint objects tagged Node. Start picks the closest tagged
 * node. Each Update turns toward the current node and walks forward until it is within 1.5 units.
 * It then takes the first entry of that node's Waypoint.possibleNodes as the next target, pausing
 * first at action nodes when doesActions is set. The speed field is shared between Update and the
 * DoAction coroutine, which holds it at 0 for a random wait and then sets it to 2. Each node
 * reached needs a Waypoint component.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

public class AI : MonoBehaviour {

    public GameObject ragdoll;
    public GameObject[] possibleNodes;
    public GameObject curNode, preNode;
    private GameObject newNode;
    private Animator animator;
    public string Action = "Idle_Combat_Shoulders";
    public string Walk = "Move_Walk225";
    public string Run = "Move_Sprint450";
    public bool doesActions = false;
    public bool dontBackTrack = false;
    public bool animanim = false;
    public bool male = false;
    public float speed = 0.04f;
    public float damping = 6.0f;
    public bool doesAnimations = true;


    // Use this for initialization
    void Start()
    {
        animator = this.GetComponent<Animator>();
        curNode = FindStartNode();
    }

    void Awake()
    {
        animator = this.GetComponent<Animator>();
    }

    // Update is called once per frame
    public void Update()
    {

        if (curNode != null)
        {
            // Rotation is only updated on every third frame. With damping 6 and a 1/60 s frame,
            // the Slerp factor is 0.0167 × 3 × 6 ≈ 0.3 of the remaining turn.
            if (Time.frameCount % 3 == 0)
            {
                // Look at target
                Quaternion rotation = Quaternion.LookRotation(curNode.transform.position - transform.position);
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 3.0f * damping);
            }

            // Move towards changeable target
            if (Vector3.Distance(curNode.transform.position, transform.position) > 1.5)
            {
                // Translate moves along the local forward axis, so the heading comes from the
                // rotation above. At speed 0.04 the AI covers 0.04 units per second.
                transform.Translate(Vector3.forward * speed * Time.deltaTime);
            }
            else
            {
                if (doesActions && curNode.GetComponent<Waypoint>().actionNode)
                {
                    // DoAction runs alongside Update, so the next node is chosen immediately while
                    // the coroutine holds speed at 0.
                    StartCoroutine(DoAction());
                }
                curNode = FindNewNode();
                newNode = null;
            }
        }

        if (curNode == null)
        {
            return;
        }
    }

    public GameObject FindNewNode()
    {
        // Always index 0, so the route follows each node's first neighbour. An empty array raises
        // IndexOutOfRangeException.
        newNode = curNode.GetComponent<Waypoint>().possibleNodes[0];
        preNode = curNode;
        return newNode;
    }

    // a method to find the closest waypoint or Node to the AI when spawned
    public GameObject FindStartNode()
    {
        GameObject closest = this.gameObject;
        GameObject[] nodes = GameObject.FindGameObjectsWithTag("Node");
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;

        // Iterate through them and find the closest one
        foreach (GameObject node in nodes)
        {
            Vector3 diff = node.transform.position - position;
            // Squared distance skips the square root and still ranks nodes in the same order.
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = node;
                distance = curDistance;
            }
        }
        return closest;
    }



    void LateUpdate()
    {
    }

    IEnumerator DoAction()
    {
        this.speed = 0f;
        // Random.Range with int arguments excludes the maximum, so the pause is a whole number of
        // seconds from 3 to 11.
        yield return new WaitForSeconds(Random.Range(3, 12));
        this.speed = 2f;
    }
}
