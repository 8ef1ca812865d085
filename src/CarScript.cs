/*
 * Moves the car forward along its local y axis while the round is alive and GameStarts is set, and
 * reacts to trigger zones. Two street segments leapfrog each other. Entering a GroundGenSelectors
 * trigger moves the other segment ahead of the one just reached, resets random objects through
 * RandomActivator using the reached street's number, and counts a checkpoint on CarRotationHelper.
 * LethalZone ends the game through MASTER. A Danger zone shows the panel's stored colour and slows
 * time to 0.3 until the car leaves it.
 */
using UnityEngine;

public class CarScript : MonoBehaviour {
    private GameObject terrian1, terrian2;
    public float speed;
    public float floatSpeed = 0.01f;
    public float YmovementForTerrain;
    private RandomActivator rndMapObjects ;
    private CarRotationHelper helper;
    private UnityEngine.UI.Image img;
    private Color clr;
    private MASTER mastr;
    public bool GameStarts;

    void Awake() {
        mastr = GameObject.Find("MASTER").GetComponent<MASTER>();
        img = GameObject.Find("Panel").GetComponent<UnityEngine.UI.Image>();
        rndMapObjects = GameObject.Find("MASTER").GetComponent<RandomActivator>();
        terrian1 = GameObject.Find("Street1");
        terrian2 = GameObject.Find("Street2");
    }
    // Use this for initialization
    void Start() {
        clr = img.color;
        img.color = new Color(0f, 0f, 0f, 0f);
        // This is the gap between the two segments as placed in the scene; Street1 at z 0 and
        // Street2 at z 100 give a step of 100.
        YmovementForTerrain = (terrian1.transform.position.z - terrian2.transform.position.z) * -1;
        helper = gameObject.GetComponent<CarRotationHelper>();
    }

    void Update() {
        if (mastr.gameAlive && GameStarts) {
            if (floatSpeed > speed) {
                floatSpeed -= 0.3f;
                transform.Translate(new Vector3(0, 1, 0) * Time.deltaTime * floatSpeed);
            }
            else
                transform.Translate(new Vector3(0, 1, 0) * Time.deltaTime * speed);
        }
    }

    void OnTriggerEnter(Collider col) {
        if (col.name == "GroundGenSelectors") {
            GameObject street = col.collider.transform.parent.gameObject.name == "Street1" ? terrian2 : terrian1;
            GameObject otherStreet = street == terrian1 ? terrian2 : terrian1;
            street.transform.position = new Vector3(otherStreet.transform.position.x, street.transform.position.y, otherStreet.transform.position.z + YmovementForTerrain);
            rndMapObjects.ResetObjects(col.collider.transform.parent.gameObject.name == "Street1" ? 1 : 2);
            helper.mapCheckpointsPassed++;
        }

        else if (col.tag == "LethalZone") {
            mastr.EndGame();
            img.color = new Color(0f, 0f, 0f, 0f);
        }
        else if (col.gameObject.tag == "Danger") {
            img.color = clr;
            Time.timeScale = 0.3f;
        }
    }

    void OnTriggerExit(Collider col) {
        if (col.gameObject.tag == "Danger") {
            img.color = new Color(0f, 0f, 0f, 0f);
            Time.timeScale = 1;
        }
    }


}
