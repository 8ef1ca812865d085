/*
 * A pickup that, when the object named kamaz enters its trigger, scales the car helper's
 * mapCheckpointsPassed down, spawns the pickup effect at its own pose and destroys itself.
 */
using UnityEngine;

public class SpawnSoda : MonoBehaviour {
	
	public GameObject pickedCokeAnim;
	
	private	CarRotationHelper helper;
	
	// Use this for initialization
	private void Awake() {
		helper = GameObject.Find("kamaz").GetComponent<CarRotationHelper>();
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
	
	private void OnTriggerEnter(Collider other) {
		if (other.name == "kamaz") {
			
			// Scaling by 0.3 turns a value of 10 into 3.
			helper.mapCheckpointsPassed = helper.mapCheckpointsPassed * 0.3f;
			
			Instantiate(pickedCokeAnim, transform.position, transform.rotation);
			Destroy(transform.gameObject);
		}
	}
}
