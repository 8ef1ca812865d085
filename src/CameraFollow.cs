/*
 * Each frame places the camera behind and above the object named kamaz, easing its yaw and height
 * toward the target's, then aims it just above the target. After StopFollow is called, each frame
 * pushes the camera further back, moves it sideways toward x = 0 and lowers it, never below a
 * height of 5. Following stops completely once distanceBehind reaches 20.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
    private Transform target;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    public float distanceBehind = 2f;
    public float IksUpper = 1f;
    private bool isAlive = true;

    void Start() {
        target = GameObject.Find("kamaz").transform;
    }

    void LateUpdate() {
        if (!target) {
            return;
        }
        if (distanceBehind < 20) {
            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;
            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            // The interpolation factor scales with frame time; with rotationDamping 3 and a 0.02 s
            // frame, 6% of the remaining angle gap is closed.
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

            Quaternion currentRotation = Quaternion.Euler(IksUpper, 0, currentRotationAngle);
            transform.position = target.position;
            transform.position += currentRotation * Vector3.back * distance;

            if (isAlive) {
                transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z + distanceBehind);
            }
            else {
                // This grows by 0.2 per frame, so from the default of 2 the camera stops following
                // after about 90 frames.
                distanceBehind += 0.2f;
                float newHeight = currentHeight - (distanceBehind * Time.deltaTime * 2);
                transform.position = new Vector3(transform.position.x + ((transform.position.x > 0 ? distanceBehind * -1 : distanceBehind) / 2), newHeight > 5 ? newHeight : 5, transform.position.z + distanceBehind);
            }
            transform.LookAt(new Vector3(target.position.x, target.position.y + IksUpper, target.position.z));
        }
    }

    public void StopFollow() {
        isAlive = false;
    }
}
