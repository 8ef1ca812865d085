/*
 * Moves the car along its local negative x at movment units per second while the game is alive. It
 * destroys itself 20 seconds after Start only if the game is alive then.
 */
using UnityEngine;

public class RandomCar : MonoBehaviour
{
    MASTER mtr;

    public float movment = 1f;

    bool gameAlive { get { return mtr.gameAlive; } }
    //Use this for initialization 
    void Awake()
    {
        mtr = GameObject.Find("MASTER").GetComponent<MASTER>();
    }
    void Start()
    {
        Invoke("DestroyMe", 20);
    }
    void Update()
    {
        if (gameAlive)
            //moving cars
            transform.Translate(new Vector3(-1.0f * Time.deltaTime * movment, 0, 0));
    }
    private void DestroyMe()
    {
        if (mtr.gameAlive)
            Destroy(gameObject);
    }

}
