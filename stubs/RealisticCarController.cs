// Stand-in for the Realistic Car Controller asset, not the asset: the two members the game's scripts set
// or read. It does not drive: the host moves the car, as the player and the physics would.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public bool steeringWheelControl;
	public bool useAccelerometerForSteer;
}

public class RCCCarCamera : MonoBehaviour
{
	public GameObject[] Vehicles;
}
