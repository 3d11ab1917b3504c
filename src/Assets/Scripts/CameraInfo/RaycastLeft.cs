/*
 * Each frame casts a 2-unit ray toward world left (negative x); when it hits an object tagged
 * "Player", it adds 10 to the shared score, counts one close view and blocks repeats for one
 * second.
 */
using UnityEngine;

public class RaycastLeft : MonoBehaviour
{
    public RaycastHit hit;
    bool hitCheck;
    int score = 10;
    bool carCheck = true;
    // Start is called before the first frame update
    void Start()
    {
        hitCheck = true;
        
    }

    // Update is called once per frame
    void Update()
    {

        if (Physics.Raycast(transform.position, Vector3.left, out hit, 2.0f))
        {

            Debug.DrawLine(this.transform.position, hit.point, Color.cyan);

            if(hit.collider.gameObject.tag == "Player" && hitCheck && carCheck == true)
            {
                Debug.Log("Player");
                hitCheck = false;
                carCheck = false;
                StaticVariables.CloserViewCount++;
                StaticVariables.Score += score;

                // hitToggle reopens both flags, so a player that stays in the ray scores at most
                // once per second.
                Invoke("hitToggle", 1.0f);
            }
        }
    }


    void hitToggle()
    {
        hitCheck = true;
        carCheck = true;
    }
}
