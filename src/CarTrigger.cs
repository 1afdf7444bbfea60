/*
 * Hides every renderer in carm on Awake; trigger entries then move car forward once the trigger
 * has been armed.
 */
using UnityEngine;

public class CarTrigger : MonoBehaviour
{

    public GameObject car;
    public GameObject[] carm;

    bool act;

    // Use this for initialization
    void Awake()
    {
        for (int i = 0; i < carm.Length; i++)
        {
            carm[i].GetComponent<Renderer>().enabled = false;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (!act)
        {
            if (col.gameObject.tag == "playercat")
            {
                act = true;
            }
        }
        // Once a playercat-tagged collider has entered, it and every later entry by any collider
        // move car one unit forward.
        if (act)
        {
            car.transform.Translate(Vector3.forward);
        }
    }

    }
