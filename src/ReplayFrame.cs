/*
 * Holds one recorded snapshot of a rocket's motion, turbine state and camera height.
 */
using UnityEngine;

public class ReplayFrame {
	public Vector3 position = new Vector2(0,0);
	public Vector2 impulse = new Vector2(0,0);
	public float rotation;
	public float spin;
	public bool leftTurbineActive;
	public bool rightTurbineActive;
	public float cameraPosY;
}
