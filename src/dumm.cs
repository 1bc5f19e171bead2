using UnityEngine;

[ExecuteInEditMode()]
public class dumm : MonoBehaviour {
	public Vector3 pos;
public Transform target;
NavMeshAgent agent;
	// Use this for initialization
	void Start () {
agent = GetComponent<NavMeshAgent>();

	}
	
	// Update is called once per frame
	void Update () {
// Sent every frame, so changes to pos apply at once.
agent.SetDestination(pos);
	}
}
