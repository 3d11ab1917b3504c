/*
 * Populates one road tile. Start draws half of the coin points at random into RandomPoints, then,
 * outside free mode, spawns a coin set at each drawn point and a magnet at every magnet point
 * after one second. EnvironmentInstantiate spawns the next tile at this tile's transform, and
 * TrafficInstantiate places vehicles.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomTile : MonoBehaviour
{
    public GameObject Tile1;
    public GameObject CoinSet;
    public GameObject magnetPrefab;
    public GameObject[] Vehicle;
    public Transform[] coinPoints;
    public Transform[] MagnetPoints;
    public Transform[] RandomPoints;
    public Transform[] TrafficPoints;
    public Transform[] WayPoints;

    int Num;
    int j;


    // Start is called before the first frame update
    void Start()
    {
        List<Transform> coinstemp = new List<Transform>(coinPoints.Length);

        for (int i = 0; i < coinPoints.Length; i++)
            coinstemp.Add(coinPoints[i]);

        // Draws without replacement because each pick is removed; e.g. with 6 coin points, three
        // distinct points fill RandomPoints[0..2]. RandomPoints needs at least half as many slots
        // as coinPoints.
        for (j = 0; j < coinPoints.Length / 2; j++)
        {
            int nextIndex = Random.Range(0, coinstemp.Count);
            RandomPoints[j] = coinstemp[nextIndex];
            coinstemp.RemoveAt(nextIndex);
        }

       

        if (StaticVariables.FreeMode==false)
        {
            Invoke("CoinSetInstantiate", 1.0f);
            Invoke("MagnetInstantiate", 1.0f);
        }

        

    }

    // Update is called once per frame
    void Update()
    {
        



    }




    public void EnvironmentInstantiate()
    {


        Instantiate(Tile1, this.transform.position, this.transform.rotation);
    }

    public void CoinSetInstantiate()
    {
        for (int i = 0; i < coinPoints.Length / 2; i++)
        {


            Instantiate(CoinSet, RandomPoints[i].position, Quaternion.identity);

        }
    }

    public void MagnetInstantiate()
    {
        for (int i = 0; i < MagnetPoints.Length; i++)
        {


            Instantiate(magnetPrefab, MagnetPoints[i].position, Quaternion.identity);

        }
    }



    public void TrafficInstantiate()
    {

        // The count is fixed at 16, so Vehicle and TrafficPoints each need at least 16 entries.
        for (int i = 0; i < 16; i++)
        {

            Instantiate(Vehicle[i], TrafficPoints[i].position, Quaternion.identity);

        }


    }
}
