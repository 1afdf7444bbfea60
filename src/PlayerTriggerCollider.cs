/*
 * Remembers the last trigger the goat entered so PlayerController can act on it; coltag and colobj
 * hold its tag and object until any trigger is exited. Cars knock the goat back and cost 5 health,
 * and touching a MedKit starts eating after 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class PlayerTriggerCollider : MonoBehaviour {
	public Rigidbody rb;
	public string coltag;
	public GameObject colobj;
	void OnTriggerEnter(Collider col){
		if(col.gameObject!=null){
			colobj = col.gameObject;
			coltag = col.gameObject.tag;
			if(col.gameObject.tag=="car"){
				Vector3 dir = transform.position - col.transform.position;        
				rb.velocity = dir.normalized * 20.0f;
				GameObject.Find("GameManager").GetComponent<PlayerController>().healthCurrent-=5;
			}
			if (coltag == "food" && colobj.name == "MedKit") {
				StartCoroutine ("StartEat");
			}
		}
		else{
			coltag="null";
		}
	}
	void OnTriggerExit(Collider col){
		// Leaving any trigger clears both fields, even while another trigger is still being
		// touched.
		colobj = null;
		coltag="null";
	}

	IEnumerator StartEat(){
		yield return new WaitForSeconds (0.2f);
		GameObject.Find("GameManager").GetComponent<PlayerController>().PlayerFood();
	}
}
