using UnityEngine;

public class CreateOnAwake : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Pins this RectTransform to its parent's origin every frame, overriding other movement.
        GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
    }
}
