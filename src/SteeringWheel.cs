/*
 * Rotates the wheel about z. Each TurnWheel call applies one frame's rotation, scaled by
 * deltaTime, speed and mapCheckpoint, so callers invoke it every frame while a turn is held.
 * NoRotations marks the wheel straight again, and Update then eases it back while MASTER reports
 * the game alive.
 */
using UnityEngine;

public class SteeringWheel : MonoBehaviour {
	
	public float 	rotateSpeed = 3.0f;
	public float 	ForcePower = 0.1f;
	
	bool 			straight;
	bool 			left;
	bool 			right;
	bool			forceThis;
	
	MASTER			mastr;
	
	enum	PrevPosition {
		left, right, straight
	}

	// Use this for initialization
	private void Awake() {
		mastr = GameObject.Find("MASTER").GetComponent<MASTER>();
	}
	
	private void Start () {
		left = right = false;
		straight = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (mastr.gameAlive) {
			if (straight) {
				// This reads the quaternion's z component, so the wheel is nudged back toward zero
				// tilt from either side.
				if (transform.rotation.z > 0)
					transform.Rotate(new Vector3(0, 0, -10) * Time.deltaTime * ForcePower * 10);
				if (transform.rotation.z < 0)
					transform.Rotate(new Vector3(0, 0, 10) * Time.deltaTime * ForcePower * 10);
			}
		}
	}
	
	/// <summary>
	/// Passing true sets left and rotates by -10 on z, while false rotates by +10. forceIt selects
	/// ForcePower instead of rotateSpeed.
	/// </summary>
	public void TurnWheel(bool right, float mapCheckpoint, bool forceIt = false) {
		forceThis = forceIt;
		
		straight = false;
		switch(right)
		{
		case false:		this.right = true; left = false; break;
		case true:		this.right = false; left = true; break;
		}
		
		if (left) {
			transform.Rotate(new Vector3(0, 0, -10) * Time.deltaTime * (forceThis ? ForcePower : rotateSpeed) * mapCheckpoint);
		}
		
		if (this.right) {
			transform.Rotate(new Vector3(0, 0, 10) * Time.deltaTime * (forceThis ? ForcePower : rotateSpeed) * mapCheckpoint);
		}
	}
	
	public void NoRotations() {
		forceThis = false;
		straight = true;
		right = left = false;
	}
}
