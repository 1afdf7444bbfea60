/*
 * Counts objects tagged Node into x and objects tagged Player into y at Awake. A released Fire1
 * click that hits an object tagged Ground spawns the AI prefab and increments y. The IMGUI layer
 * draws a Next Scene button, plus stat buttons when stats is set.
 */
using UnityEngine;

public class CameraGUI : MonoBehaviour {
    public int x, y;
    public bool stats = false;
    public GameObject AI;

    public string nextScene = string.Empty;

    public void Awake()
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Node");
        foreach (GameObject go in gos)
        {
            x++;
        }

        GameObject[] tos = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject to in tos)
        {
            y++;
        }

    }

    public void Update()
    {
        if (Input.GetButtonUp("Fire1"))
        {
            Ray camRay = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(camRay, out hit))
            {
                if (hit.transform.tag == "Ground")
                {
                    // The spawn uses the hit object's transform rather than hit.point, so every
                    // click on the same ground object spawns at the same place.
                    Instantiate(AI, hit.transform.position, hit.transform.rotation);

                    y++;
                }
            }
        }
    }
    void OnGUI()
    {
        // Seven integer halvings put the left edge at Screen.width / 128, e.g. 15 pixels on a
        // 1920-wide screen.
        if (GUI.Button(new Rect(Screen.width / 2 / 2 / 2 / 2 / 2 / 2 / 2, 5, 125, 20), "Next Scene"))
        {
            Application.LoadLevel(nextScene);
        }
        if (stats == true)
        {
            if (GUI.Button(new Rect(Screen.width / 2 / 2 / 2 / 2 / 2 / 2 / 2, 35, 200, 20), "# if nodes = " + x))
            {}
            if (GUI.Button(new Rect(Screen.width / 2 / 2 / 2 / 2 / 2 / 2 / 2, 65, 200, 20), "# if AI = " + y))
            {}
            if (GUI.Button(new Rect(Screen.width / 2 / 2 / 2 / 2 / 2 / 2 / 2, 95, 200, 20), "Left click to spawn more AI"))
            {}
        }
    }

}
