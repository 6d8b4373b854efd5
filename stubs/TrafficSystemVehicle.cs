// Stand-in for the traffic-system package's vehicle, which is not rebuilt: only the field that
// GamePlay_Script sets on every traffic vehicle.
using UnityEngine;

public class TrafficSystemVehicle : MonoBehaviour
{
	public string my_car_name;
	public override string State() { return "TrafficSystemVehicle " + my_car_name; }
}
