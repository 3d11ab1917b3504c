/*
 * Each frame moves this object straight toward target at speed units per second, without
 * overshooting it.
 */
using UnityEngine;

public class csr_move : MonoBehaviour {
	public Transform target;
	public float speed;

	void Start () {
	
	}
	
	void Update () {
		float Step = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, target.position, Step);
	}
}
