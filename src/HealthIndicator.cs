/*
 * Shows a bot's health as on/off segment pairs each frame and turns to face the object named
 * Camera.
 */
using UnityEngine;

public class HealthIndicator : MonoBehaviour
{
    GameObject cam;
    public BotController botc;
    public GameObject[] ind;
    public GameObject[] indb;
    public float proc;

    void Awake()
    {
        cam = GameObject.Find("Camera");
    }

    void Update()
    {
        for (int i = 0; i < ind.Length; i++)
        {
            // Ten segments span full health: at 65 of 100, proc is 6.4, so segments 0 to 6 show
            // ind and the rest show indb.
            proc = ((float)botc.healthCurrent/ botc.healthMax)*10 - 0.1f;
             if (proc >i)
            {
                ind[i].SetActive(true);
                indb[i].SetActive(false);
            }
            else
            {
                ind[i].SetActive(false);
                indb[i].SetActive(true);
            }
        }
        transform.LookAt(cam.transform.position);
    }
}
