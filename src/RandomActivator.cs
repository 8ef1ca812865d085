/*
 * Spawns objects on the road ahead of the moving car and randomly shows scenery for each street
 * segment. The soda and bus spawners reschedule themselves with Invoke after every run and spawn
 * only while MASTER reports the game alive. Each spawned object is destroyed after 10 seconds.
 * ResetObjects toggles the maple trees and police cars by the street id's parity and the chance
 * fields.
 */
using UnityEngine;

public class RandomActivator : MonoBehaviour
{

    public GameObject SodaBark;
    public GameObject KendoBus;
    MASTER mtr;

    private GameObject japanesetree1;
    private GameObject japanesetree2;

    private GameObject japanesetree3;
    private GameObject japanesetree4;

    private GameObject policeCarz1;
    private GameObject policeCarz2;

    private GameObject kamaz;

    /// <summary>
    /// Random.Range(1, chance) excludes the upper bound, so the odds are 1 in (chance - 1); e.g. 5
    /// gives 1 in 4.
    /// </summary>
    public int japanesetreeApearsChance;
    public int policeCarChance;

    private Vector3[] humPositions;

    private CarRotationHelper helper;
    void Awake()
    {
        mtr = GameObject.Find("MASTER").GetComponent<MASTER>();
        kamaz = GameObject.Find("kamaz");
        helper = kamaz.GetComponent<CarRotationHelper>();
        japanesetree1 = GameObject.Find("JapaneseMaple1");
        japanesetree2 = GameObject.Find("JapaneseMaple2");

        japanesetree3 = GameObject.Find("JapaneseMaple3");
        japanesetree4 = GameObject.Find("JapaneseMaple4");

        policeCarz1 = GameObject.Find("police_car1");
        policeCarz2 = GameObject.Find("police_car2");
    }
    // Use this for initialization
    void Start()
    {
        Invoke("CreateSodaOnRoad", 5);
        // The int overload of Random.Range excludes its max, so this delay is always 1 second.
        Invoke("CreateKendoBusOnRoad", Random.Range(1, 2));
    }

    public void CreateSodaOnRoad()
    {
        if (mtr.gameAlive)
        {
            float x = Random.Range(-4.6f, 3.9f);
            // Soda spawns 40 units ahead of the car along z at a random x; the bus uses 60.
            float z = 40 + kamaz.transform.position.z;
            float y = 1f;
            var soda = Instantiate(SodaBark, new Vector3(x, y, z), transform.rotation);
            Destroy(soda, 10);
        }
        // Rescheduling happens even after the game ends, so the loop keeps running at a 3 to 9
        // second interval.
        Invoke("CreateSodaOnRoad", Random.Range(3, 10));
    }
    public void CreateKendoBusOnRoad()
    {
        if (mtr.gameAlive)
        {
            float x = Random.Range(-4.6f, 3.9f);
            float z = 60 + kamaz.transform.position.z;
            float y = 1f;
            var bus = Instantiate(KendoBus, new Vector3(x, 0, z), new Quaternion(0, 90, 0, 90));
            Destroy(bus, 10);
        }
        Invoke("CreateKendoBusOnRoad", Random.Range(8, 12));
    }

    public void ResetObjects(int streetId)
    {
        japaneseThrees(streetId);
        policeCar(streetId);
    }

    private void japaneseThrees(int streetId)
    {
        // Even street ids drive trees 1 and 2, and odd ids drive trees 3 and 4; the other pair
        // keeps its state.
        if (streetId % 2 == 0)
        {
            if (Random.Range(1, japanesetreeApearsChance) == 1)
            {
                japanesetree1.SetActive(true);
                japanesetree2.SetActive(true);

            }
            else
            {
                japanesetree1.SetActive(false);
                japanesetree2.SetActive(false);
            }
        }
        else
        {
            if (Random.Range(1, japanesetreeApearsChance) == 1)
            {
                japanesetree3.SetActive(true);
                japanesetree4.SetActive(true);

            }
            else
            {
                japanesetree3.SetActive(false);
                japanesetree4.SetActive(false);
            }
        }

    }

    private void policeCar(int streetId)
    {
        // Only even street ids change the police cars. Car 2 gets its own draw only when car 1 is
        // hidden, and it is left as is when car 1 shows.
        if (streetId % 2 == 0)
        {
            if (Random.Range(1, policeCarChance) == 1)
            {
                policeCarz1.SetActive(true);

            }
            else
            {
                policeCarz1.SetActive(false);
                if (Random.Range(1, policeCarChance) == 1)
                {
                    policeCarz2.SetActive(true);

                }
                else
                {
                    policeCarz2.SetActive(false);
                }
            }
        }
    }
}
