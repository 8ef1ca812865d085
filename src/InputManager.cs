/*
 * Turns touches or mouse buttons into steering while MASTER allows input and time is not paused. A
 * touch on the left half of the screen, or the left mouse button, steers one way. The right half
 * or the right button steers the other way. With no input, the wheel is told to return. Each steer
 * turns the wheel in the given direction and rotates the car with the opposite flag.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
    private float screenWidth;
    private CarRotationHelper car;
    private MASTER master;
    private SteeringWheel wheel;
    private GUIText gtxt;

    public bool isAlive
    {
        get { return master.gameAlive; }
        set { master.gameAlive = value; }
    }
    // Use this for initialization

    void Awake() {
        wheel = GameObject.Find("SteeringWheel").GetComponent<SteeringWheel>();
        master = GameObject.Find("MASTER").GetComponent<MASTER>();
        car = GameObject.Find("kamaz").GetComponent<CarRotationHelper>();
    }
    void Start() {
        screenWidth = Screen.width / 2;
    }

    // Update is called once per frame
    void Update() {
        if (master.CaptureInputs && Time.timeScale > 0) {
            if (Input.touchCount > 0) {
                // Only the first touch is read.
                Touch myTouch = Input.GetTouch(0);
                if (screenWidth > myTouch.position.x)
                    Rotate(false);
                else
                    Rotate(true);
            }
            else if (Input.GetMouseButton(0)) {
                Rotate(false);
            }
            else if (Input.GetMouseButton(1)) {
                Rotate(true);
            }
            else {
                wheel.NoRotations();
            }
        }
    }

    private void Rotate(bool right) {
        wheel.TurnWheel(right, 1, false);
        car.Rotate(!right);
    }
}
