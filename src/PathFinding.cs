using UnityEngine;

public class PathFinding : MonoBehaviour {
    private UnityEngine.NavMeshAgent agent;
    public GameObject NavMeshTargetPoint;
    private Vector3 targetPosition;
	// Use this for initialization
	void Start () {
        targetPosition = NavMeshTargetPoint.transform.position;
        agent = GetComponent<UnityEngine.NavMeshAgent>();
    }
	
	// Update is called once per frame
	void Update () {
        // The target is read every frame so a moving target is followed; targetPosition keeps only
        // the start position.
        agent.destination = NavMeshTargetPoint.transform.position;
    }
}
