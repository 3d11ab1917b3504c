/*
 * Drives an object around a looping list of waypoints. Each frame it moves toward the current one
 * at speed, or at a fixed 3 units per second inside a SpeedBreaker trigger, turns to face it and
 * advances once within reachDistance. Triggers with the stop names halt it, and leaving any
 * trigger clears both flags.
 */
using UnityEngine;

public class pathFollower : MonoBehaviour {

	public Transform[] path;
	public float speed;
	public int currentPoint;
	public float reachDistance = 1.0f;

	bool is_speedBreaker;
	bool is_stopVehicle;

	// Use this for initialization
	void Start () {
		is_speedBreaker = false;
		is_stopVehicle = false;
	}
	
	// Update is called once per frame
	void Update () {

		if(!is_stopVehicle){
			// Measured before the move, so the reach test uses the position from the start of the
			// frame.
			Vector3 direction = path[currentPoint].position - transform.position; 

			if(!is_speedBreaker){
				transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * speed);
			}else{
				transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * 3);
			}
				transform.LookAt(path[currentPoint]);

				if(direction.magnitude < reachDistance){
					currentPoint++;
				}

			if(currentPoint >= path.Length){
				currentPoint = 0;
			}
		}

	
	}

void OnTriggerEnter(Collider other){
	if(other.gameObject.tag == "SpeedBreaker"){
		is_speedBreaker = true;
		}
		if (other.gameObject.name == "Taxi_trigger")
		{
			print("inner");
			is_stopVehicle =true;
		}
		if (other.gameObject.name == "stopVehicle") {
			is_stopVehicle =true;
		}
	}
	void OnTriggerExit(Collider other){
		is_speedBreaker = false;
		is_stopVehicle = false;
	}
}
