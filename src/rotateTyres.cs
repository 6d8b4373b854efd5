using UnityEngine;

public class rotateTyres : MonoBehaviour
{
	public float zAxis;
	public Rigidbody rB;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Turns 5 degrees per frame above 1 unit/s, which is 300 degrees/s at 60 fps.
		if(rB.velocity.magnitude>1)
		{
			transform.localEulerAngles = new Vector3(0,0,zAxis);
			zAxis = zAxis-5;
		}
	}
}
