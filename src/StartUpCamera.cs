/*
 * Keeps the startup camera aimed at the car while the main camera is disabled. After
 * InvokeTurnOffStartUpCamera, it waits two seconds, swaps back to the main camera and fades out
 * from a black overlay over two seconds.
 */
using UnityEngine;

public class StartUpCamera : MonoBehaviour {
	
	GameObject		startupcam, maincam, kamaz;
	CameraFade		camFade;
	StartUpCamera 	startUpCam;
	
	// Use this for initialization
	private void Awake() {
		maincam = GameObject.Find("Main Camera");
		startupcam = GameObject.Find("StartUpCamera");
		kamaz = GameObject.Find("kamaz");
		
		camFade = GameObject.Find("Main Camera").GetComponent<CameraFade>();
	}
	
	void Start () {
		maincam.SetActive(false);
	}
	
	void Update() {
		startupcam.camera.transform.LookAt(kamaz.transform);
	}
	
	public void InvokeTurnOffStartUpCamera() {
		Invoke("TurnOffStartUpCamera", 2f);
	}
	private void TurnOffStartUpCamera() {
		maincam.SetActive(true);
		startupcam.SetActive(false);
		camFade.SetScreenOverlayColor(Color.black);
		camFade.StartFadeOut(2f);
	}
}
