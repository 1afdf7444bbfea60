/*
 * Alternates a Light between color0 and color1. It starts on color0 for 7 seconds, then each phase
 * lasts 10. Update counts Timer down and changeColour flips redLight, which Waypoint polls.
 */
using UnityEngine;

public class TrafficLight : MonoBehaviour {

    public float Timer;
    public bool redLight = true;
    public float coolDown;
    public Color color0 = Color.red;
    public Color color1 = Color.green;


    void Awake()
    {
        this.GetComponent<Light>().color = color0;
        Timer = 7;
    }

    void Update()
    {
        if (Timer > 0)
        {
            Timer -= Time.deltaTime;
        }

        // The clamp lets the exact == 0 test below fire, since deltaTime subtraction seldom lands
        // on zero.
        if (Timer < 0)
        {
            Timer = 0;
        }

        if (Timer == 0)
        {
            changeColour();
        }


    }
    public void changeColour()
    {
        if (redLight)
        {
            GetComponent<Light>().color = color1;
            redLight = false;
        }
        else
        {
            GetComponent<Light>().color = color0;
            redLight = true;
        }
        Timer = 10;
    }
}
