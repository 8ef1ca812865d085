/*
 * Waits on the title screen for the first touch or mouse click, then switches the scene into play.
 * It unmutes the start audio, marks MASTER as alive, hides the start panel, records the start
 * time, asks the startup camera to hand over and tells the car to start. Input capture follows two
 * seconds later, and the wheel's Animator is destroyed after one second.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {
	
	GameObject			steeringWheel, panel;
	GameObject			StartPanel;
	GameObject			StartGameDrive;
	CarScript			carScript;
	StartUpCamera		startUpCam;
	MASTER				mtr;
	bool				gamestarted;
	Animator			anim;
	
	AudioSource			StartGameDriveAudio;
	
	// Use this for initialization
	private void Awake() {
		mtr = GameObject.Find("MASTER").GetComponent<MASTER>();
		panel = GameObject.Find ("Panel");
		
		StartPanel			= GameObject.Find("StartPanel");
		carScript 			= GameObject.Find("kamaz").GetComponent<CarScript>();
		startUpCam 			= GameObject.Find("StartUpCamera").GetComponent<StartUpCamera>();
		anim = GameObject.Find("SteeringWheel").GetComponent<Animator>();
		
		StartGameDrive		= GameObject.Find("StartGameDriveAudio");
		StartGameDriveAudio = StartGameDrive.GetComponent<AudioSource>();
	}
	
	void Start() {
		StartGameDrive.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// The flag makes the start sequence run only once, however many touches follow.
		if (!gamestarted) {
			if (Input.touchCount > 0 || Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1)) {
				StartTheGame();
				gamestarted = true;
			}
		}
	}
	
	public void StartTheGame() {
		
		StartGameDrive.SetActive(true);
		StartGameDriveAudio.mute = false;
		
		mtr.gameAlive = true;
		
		StartPanel.SetActive(false);
		mtr.GameStartedAt = Time.timeSinceLevelLoad;
		startUpCam.InvokeTurnOffStartUpCamera();
		carScript.GameStarts = true;
		
		// Input capture lags gameAlive by two seconds, so the opening camera handover plays
		// without steering.
		Invoke("AliveGame", 2f);
		anim.SetBool("TurnRight", false);
		anim.SetBool("TurnLeft", false);
		
		Invoke("RemoveWheelAnimation", 1f);
	}
	
	private void AliveGame() { 
		mtr.CaptureInputs 	= true;
	}
	
	private void RemoveWheelAnimation() {
		// Removing the Animator stops its TurnLeft and TurnRight states from driving the wheel.
		Destroy(anim);
	}
}
