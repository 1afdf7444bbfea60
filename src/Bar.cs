/*
 * Scales BarIndicator horizontally to show pcur as a fraction of pmax and tints it barColor on
 * Awake. SetCurrent clamps and applies a value at once, and Update reapplies the fraction every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bar : MonoBehaviour {

    public int pcur;
    public int pmax;
    public Color barColor;

    public GameObject BarIndicator;
    public GameObject BarBack;
    float dx;

	// Use this for initialization
	void Awake () {
        BarIndicator.GetComponent<Image>().color = barColor;

    }
    public void SetCurrent(int a)
    {
        if (a < 0)
        {
            pcur = 0;
        }else if (a > pmax)
        {
            pcur = pmax;
        }
        else
        {
            pcur = a;
        }
        // Example: SetMax(80) then SetCurrent(100) clamps pcur to 80 for a full scale of 1, while
        // SetCurrent(20) gives 0.25.
        dx = (float)pcur / pmax;
        if (dx > 1)
        {
            dx = 1;
        }
        else if (dx < 0)
        {
            dx = 0;
        }
        BarIndicator.transform.localScale = new Vector3(dx, 1, 1);
    }
    public void SetMax(int a)
    {
        // Zero and negative values are ignored, so the previous pmax stays.
        if (a>0)
        {
            pmax = a;
        }
        
    }

    // Update is called once per frame
    void Update () {
        dx = (float)pcur / pmax;
        if (dx>1)
        {
            dx = 1;
        }
        else if (dx <0)
        {
            dx = 0;
        }
        BarIndicator.transform.localScale = new Vector3(dx, 1, 1);
    }
}
