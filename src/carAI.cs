using UnityEngine;

public class carAI : MonoBehaviour {

	public Transform target;
	NavMeshAgent agent;

	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update () {
		// The destination is reset every frame so the agent follows a moving target, and target
		// must be assigned.
		agent.SetDestination(target.position);
	}
}
