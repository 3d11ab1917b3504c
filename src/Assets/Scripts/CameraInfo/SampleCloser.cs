/*
 * Awards 10 points when the sideways gap to the "Player"-tagged object falls between 1.85 and 2.0
 * units, then ignores that band for ten seconds.
 */
using UnityEngine;

public class SampleCloser : MonoBehaviour
{
    public Transform Player;
    float betweenDistance;
    bool closeCheck = true;

    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Only x differs between the two points, so this is the x gap; e.g. x of 0 and 1.9 gives
        // 1.9, which scores.
        betweenDistance = Vector3.Distance(transform.position, new Vector3(Player.position.x, transform.position.y, transform.position.z));
        print("BetweenDistance" + betweenDistance);

        if (betweenDistance > 1.85f && betweenDistance < 2.0f && closeCheck == true)
        {
            closeCheck = false;
            StaticVariables.Score += 10;
            Invoke("Toggle", 10.0f);
        }
    }


    void Toggle()
    {
        closeCheck = true;
    }
}
