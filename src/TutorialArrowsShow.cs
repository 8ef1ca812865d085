/*
 * Drives the steering tutorial hints. ShowLeft and ShowRight each activate one side's arrow,
 * pointer and finger objects, hide the other side's, and set the wheel Animator's TurnLeft and
 * TurnRight bools to match. Start begins on the left.
 */
using UnityEngine;

public class TutorialArrowsShow : MonoBehaviour {
	
	GameObject	arr1, point1, fing1;
	GameObject	arr2, point2, fing2;
	
	SteeringWheel	wheel;
	Animator		anim;
	
	private void Awake() {
		arr1 		 = GameObject.Find("ArrowLeft");
		point1		 = GameObject.Find("PointerLeft");
		fing1		 = GameObject.Find("LeftFinger");
		arr2		 = GameObject.Find("ArrowRight");
		point2		 = GameObject.Find("PointerRight");
		fing2		 = GameObject.Find("RightFinger");
		
		wheel		 = GameObject.Find("SteeringWheel").GetComponent<SteeringWheel>();
		anim = GameObject.Find("SteeringWheel").GetComponent<Animator>();
	}
	
	// Use this for initialization
	void Start () {
		ShowLeft();
	}
	
	public void ShowLeft() {
		// Both bools are written on every call, so exactly one turn direction is requested at a
		// time.
		anim.SetBool("TurnRight", false);
		anim.SetBool("TurnLeft", true);
		
		arr1.SetActive(true);
		point1.SetActive(true);
		fing1.SetActive(true);
		
		arr2.SetActive(false);
		point2.SetActive(false);
		fing2.SetActive(false);
	}
	
	public void ShowRight() {
		anim.SetBool("TurnRight", true);
		anim.SetBool("TurnLeft", false);
		
		arr2.SetActive(true);
		point2.SetActive(true);
		fing2.SetActive(true);
		
		arr1.SetActive(false);
		point1.SetActive(false);
		fing1.SetActive(false);
	}
}
