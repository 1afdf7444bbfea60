/*
 * Shows a panel for six seconds, then slides it up at 230 units per second and destroys it at ten
 * seconds.
 */
using UnityEngine;

public class TutorSc : MonoBehaviour {

	float t;
	void Update(){
		t+=Time.deltaTime;
		if(t>6)
			transform.localPosition+=new Vector3(0,230*Time.deltaTime,0);
		if(t>10)
			Destroy(gameObject);
	}

}
