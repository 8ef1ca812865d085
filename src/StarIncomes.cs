using UnityEngine;

/// <summary>
/// Empty component; both Unity callbacks do nothing.
/// </summary>
public class StarIncomes : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
