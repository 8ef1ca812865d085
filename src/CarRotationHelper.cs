/*
 * Turns the car about its local z axis, either on request through Rotate or on its own to imitate
 * a drowsy driver. After one second, SimulateSleepy runs every 0.1 s and pushes the car and the
 * steering wheel in a random direction. Its strength grows with checkpoints passed and with
 * seconds since the level loaded. After five seconds, FlashEyes runs every 3 s. Each action is
 * skipped while MASTER reports the round is not alive.
 */
using UnityEngine;

public class CarRotationHelper : MonoBehaviour {
    public float RotationSpeed;
    public float randomizer = 1;
    public float mapCheckpointsPassed = 0;
    private EyeSimulation eyeSim;
    private SteeringWheel wheelRotation;
    private MASTER mtr;
    // Use this for initialization
    void Awake() {
        eyeSim = GameObject.Find("MASTER").GetComponent<EyeSimulation>();
        wheelRotation = GameObject.Find("SteeringWheel").GetComponent<SteeringWheel>();
        mtr = GameObject.Find("MASTER").GetComponent<MASTER>();
    }

    void Start() {
        InvokeRepeating("SimulateSleepy", 1, 0.1F);
        InvokeRepeating("FlashEyes", 5, 3);
    }

    public void Rotate(bool right) {
        if (mtr.gameAlive) {
            if (right)
                transform.Rotate(Vector3.forward * Time.deltaTime * RotationSpeed);
            else
                transform.Rotate(Vector3.back * Time.deltaTime * RotationSpeed);
        }
    }

    void SimulateSleepy() {
        if (mtr.gameAlive) {
            if (Random.Range(0, 2) == 1) {
                // With 4 checkpoints and 20 s since load, the strength is 4 * 2 = 8; with no
                // checkpoints yet it is 0.
                wheelRotation.TurnWheel(false, mapCheckpointsPassed * (Time.timeSinceLevelLoad / 10), true);
                transform.Rotate(Vector3.forward * Time.deltaTime * mapCheckpointsPassed * randomizer * (Time.timeSinceLevelLoad / 10));
            }
            else {
                wheelRotation.TurnWheel(true, mapCheckpointsPassed * (Time.timeSinceLevelLoad / 10), true);
                transform.Rotate(Vector3.back * Time.deltaTime * mapCheckpointsPassed * randomizer * (Time.timeSinceLevelLoad / 10));
            }
        }
    }

    /// <summary>
    /// Closes the eyes for one second, shorter than the 3 s period, while the round is alive.
    /// </summary>
    void FlashEyes() {
        if (mtr.gameAlive) {
            eyeSim.Flash(1f);
        }
    }

}
