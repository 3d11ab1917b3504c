using UnityEngine;

public class CoinMove : MonoBehaviour
{
    public bool CoinCheck;
    public float Speed;

    // Update is called once per frame
    void Update()
    {
        //coin pulled by the magnet flies to the car and counts
        if (CoinCheck == true)
        {
            GameObject Player = GameObject.FindGameObjectWithTag("Player");
            transform.position = Vector3.MoveTowards(transform.position, Player.transform.position, Speed * Time.deltaTime);

            if (Vector3.Distance(transform.position, Player.transform.position) < 1.0f)
            {
                CarCollisionManagerTimeMode car = Player.GetComponent<CarCollisionManagerTimeMode>();
                car.IncreaseScore(car.Points);
                Destroy(gameObject);
            }
        }
    }
}
