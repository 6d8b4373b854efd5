// Stand-in for the ground rickshaw's third-party vehicle physics, which is not rebuilt: it receives the
// nitro messages that rickshawSwitcher sends and keeps the nitro state.
using UnityEngine;

public class VehiclePhysics : MonoBehaviour
{
	public bool nitro;
	void nosApplied() { nitro = true; }
	void nosFinished() { nitro = false; }
	public override string State() { return "VehiclePhysics nitro " + (nitro ? "on" : "off"); }
}
