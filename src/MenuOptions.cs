using UnityEngine;
using UnityEngine.UI;
using GameObj;

/// <summary>
/// Empty component with no state, and its Start and Update do nothing.
/// </summary>
public class MenuOptions : MonoBehaviour {

	// Use this for initialization
	void Start () {
		 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
