/*
 * Marks a navigation node and, unless manual is set, fills possibleNodes at Awake by raycasting
 * from the node. Forward, back, right and left hits go to slots 0 to 3, and up and down to slots 4
 * and 5 when VertNode is set. A slot is written only if the array already has that many entries,
 * so its Inspector length decides which directions are kept. Traffic nodes copy their light's
 * redLight, and AI follows possibleNodes[0] and reads actionNode.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
    // can be autopopulated or not
    public GameObject[] possibleNodes;
    
    // do you wish to position AI manually?    
    public bool manual = false;
    public bool actionNode = false;
   
    // should move vertically as well or horizontally only?
    public bool VertNode = false;

    // this node is a traffic node
    public bool trafficNode = false;
    public GameObject trafficLight;
    public bool redLight = false;

    // how far the ray should go
    public float searchRange = 10f;


    // should this node keep detecting collisions?
    public bool noCollisions = true;

    void TrafficLightCheck()
    {
        // The two checks together leave redLight equal to the light's flag.
        if (trafficLight.GetComponent<TrafficLight>().redLight)
        {
            redLight = true;
        }
        if (!trafficLight.GetComponent<TrafficLight>().redLight)
        {
            redLight = false;
        }
    }

    void Awake()
    {
        // The node's visual is hidden once the scene runs; it needs a Renderer component.
        gameObject.GetComponent<Renderer>().enabled = false;
        if (trafficNode)
        {
            // Polls 1 second after Awake and then every 5 seconds, so redLight can trail the light
            // by up to 5 seconds. trafficLight must carry a TrafficLight component.
            InvokeRepeating("TrafficLightCheck", 1, 5);
        }


        if (!manual)
        {
            // Finding the nearest Nodes to the Node in particular directions
            Vector3 fwd = transform.TransformDirection(Vector3.forward);
            Vector3 sdw = transform.TransformDirection(Vector3.right);
            Vector3 top = transform.TransformDirection(Vector3.up);
            RaycastHit hit;
            hit = new RaycastHit();

            // forward

            if (Physics.Raycast(transform.position, fwd, out hit, searchRange))
            {
                if (hit.transform.gameObject.tag == "Node")
                {
                    Debug.DrawLine(transform.position, hit.point, Color.red);
                    // Slot 0 holds the forward neighbour, the one AI.FindNewNode always takes.
                    if (possibleNodes.Length > 0)
                    {
                        possibleNodes[0] = hit.transform.gameObject;
                    }
                }

            }

            // backwards

            if (Physics.Raycast(transform.position, -fwd, out hit, searchRange))
            {
                if (hit.transform.gameObject.tag == "Node")
                {
                    Debug.DrawLine(transform.position, hit.point, Color.red);
                    if (possibleNodes.Length > 1)
                    {
                        possibleNodes[1] = hit.transform.gameObject;
                    }
                }

            }

            // right

            if (Physics.Raycast(transform.position, sdw, out hit, searchRange))
            {
                if (hit.transform.gameObject.tag == "Node")
                {
                    Debug.DrawLine(transform.position, hit.point, Color.red);
                    if (possibleNodes.Length > 2)
                    {
                        possibleNodes[2] = hit.transform.gameObject;
                    }
                }

            }

            //left

            if (Physics.Raycast(transform.position, -sdw, out hit, searchRange))
            {
                if (hit.transform.gameObject.tag == "Node")
                {
                    Debug.DrawLine(transform.position, hit.point, Color.red);
                    if (possibleNodes.Length > 3)
                    {
                        possibleNodes[3] = hit.transform.gameObject;
                    }
                }

            }

            if (VertNode)
            {

                // up

                if (Physics.Raycast(transform.position, top, out hit, searchRange))
                {
                    if (hit.transform.gameObject.tag == "Node")
                    {
                        Debug.DrawLine(transform.position, hit.point, Color.red);
                        if (possibleNodes.Length > 4)
                        {
                            possibleNodes[4] = hit.transform.gameObject;
                        }
                    }

                }

                // down

                if (Physics.Raycast(transform.position, -top, out hit, searchRange))
                {
                    if (hit.transform.gameObject.tag == "Node")
                    {
                        Debug.DrawLine(transform.position, hit.point, Color.red);
                        if (possibleNodes.Length > 5)
                        {
                            possibleNodes[5] = hit.transform.gameObject;
                        }
                    }

                }
            }


        }

        // Only a false value turns off the Rigidbody's collision detection, and that needs a
        // Rigidbody on the node.
        if (!noCollisions)
        {
            this.GetComponent<Rigidbody>().detectCollisions = false;
        }


    }

}
