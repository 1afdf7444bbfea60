/*
 * Shows btn1 and btn2 while any object in menu is active and hides them when none is, rechecking
 * every frame.
 */
using UnityEngine;

public class ShowHideUrls : MonoBehaviour
{
    public GameObject[] menu;
    public GameObject btn1;
    public GameObject btn2;

    bool b;
   
    // Update is called once per frame
    void Update()
    {
        // Reset every frame so closing the last menu hides the buttons again.
        b = false;
        foreach(GameObject g in menu)
        {
            if (g.activeSelf)
            {
                b = true;
            }
        }
        if (b)
        {
            // SetActive is called only when the state actually changes.
            if (!btn1.activeSelf)
            {
                btn1.SetActive(true);
            }
            if (!btn2.activeSelf)
            {
                btn2.SetActive(true);
            }
        }
        else
        {
            if (btn1.activeSelf)
            {
                btn1.SetActive(false);
            }
            if (btn2.activeSelf)
            {
                btn2.SetActive(false);
            }
        }
    }
}
