using UnityEngine;

/// <summary>
/// A hydrant ("crash_t1") or a grave ("crash_t2"). The first head-butt counts it for the level's
/// mission; later ones count nothing.
/// </summary>
public class MissionCounter : MonoBehaviour
{
    bool crashed;

    public void GoatButt()
    {
        if (!crashed)
        {
            crashed = true;
            PlayerController pc = GameObject.Find("GameManager").GetComponent<PlayerController>();
            if (tag == "crash_t1")
            {
                pc.counter_CrashHydrant++;
            }
            else if (tag == "crash_t2")
            {
                pc.counter_Mogil++;
            }
        }
    }
}
