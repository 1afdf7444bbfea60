using UnityEngine;

public class TestAnim : MonoBehaviour
{
	public Animator animator;
	public int value = 1;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
		// Writes value into the animator's "switch" parameter every frame, so inspector edits
		// apply at once.
		animator.SetInteger("switch",value);

	 
    }
}
