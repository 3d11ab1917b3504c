/*
 * Handles the player car's pickups and progress. Each frame it refreshes the score and distance
 * texts, drains fuel outside free mode, and pulls a touched magnet toward the car. Trigger
 * contacts spawn the next tile on "Env" and collect coins and fuel. A collected magnet sets
 * MagnetON for 15 s, during which coins are handed to CoinMove and fuel is ignored. Score,
 * distance and the fall flag live in StaticVariables.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using admob;

public class CarCollisionManagerTimeMode : MonoBehaviour
{
    public GameObject CoinEffect;

    public GameObject RccCamera;
    public GameObject MagnetBar;
    public GameObject LeftLight;
    public GameObject RightLight;

    public AudioClip CoinCollect;
    public AudioClip MagnetCollect;
    public AudioClip FuelCollect;

    AudioSource audio;

    /// <summary>
    /// Cleared at the start of each Update, so at most one "Env" trigger between updates spawns a
    /// tile.
    /// </summary>
    bool isCollision;

    public int Points;
    public float Speed;

    bool magnetCheck;

    

    GameObject Magnet;


    //TimeMode
    public Text ScoreText;
    public Text distanceText;
    Vector3 StartPoint;
    public Text ScoreTextFail;
    public Text distanceTextFail;
    public Text ScoreTextComplete;
    public Text distancetextComplete;
    public Image FuelBar;
    public GameObject MainCamera;

    bool FillCheck = true;

    public GameManager GameManagerScript;


   
    // Start is called before the first frame update
    void Start()
    {
        PoliceLightsON();
        StartPoint = this.transform.position;
        audio = RccCamera.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("Magnet ON" + StaticVariables.MagnetON);
        isCollision = false;
        UpdateScoreText();
        DistanceCalText();
        if(StaticVariables.FreeMode==false)
        {
            FuelBarManage();
        }
      

        if (magnetCheck == true)
        {
            // Moves the magnet Speed units per second toward the car, and it is collected once it
            // is within 3 units.
            Magnet.transform.position = Vector3.MoveTowards(Magnet.transform.position, this.transform.position, Speed * Time.deltaTime);
            float magnetDistance = Vector3.Distance(Magnet.transform.position, this.transform.position);



            if (magnetDistance < 3.0f)
            {
                magnetCheck = false;
                audio.PlayOneShot(MagnetCollect);
                // Destroys the magnet's parent, so the magnet object must have a parent.
                Destroy(Magnet.transform.parent.gameObject);
                StaticVariables.MagnetON = true;
                MagnetBar.SetActive(true);
                // Child 8 is picked by index, so reordering the car's children changes which
                // collider is switched on; MagnetDelay switches it off after 15 s.
                this.gameObject.transform.GetChild(8).gameObject.GetComponent<BoxCollider>().enabled = true;

                Invoke("MagnetDelay", 15.0f);
            }

        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Env")
        {
            if (isCollision)
            {

                return;
            }
            else
            {
                isCollision = true;

                other.GetComponentInParent<RandomTile>().EnvironmentInstantiate();
            }
        }

        if (other.gameObject.tag == "Item")
        {
            if(StaticVariables.MagnetON == false)
            {
                Instantiate(CoinEffect, new Vector3(other.gameObject.transform.position.x, other.gameObject.transform.position.y + 0.5f, other.gameObject.transform.position.z),
           other.gameObject.transform.rotation);

                audio.PlayOneShot(CoinCollect);

                IncreaseScore(Points);

                Destroy(other.gameObject);
            }
            else
            {
                // While the magnet is active, the coin is only flagged on its CoinMove and is
                // neither scored nor destroyed here.
                other.gameObject.GetComponent<CoinMove>().CoinCheck = true;
            }

            
        }

        if (other.gameObject.tag == "petrol")
        {
            if (StaticVariables.MagnetON == false)
            {
                other.gameObject.SetActive(false);
                audio.PlayOneShot(FuelCollect);
                other.gameObject.transform.parent.gameObject.SetActive(false);
                // Each fuel can adds 0.046, while each drain step in FuelBarManage removes 0.026.
                FuelBar.fillAmount += 0.046f;
            }
            
        }
        if (other.gameObject.tag == "Magnet")
        {
            if (StaticVariables.MagnetON == false)
            {
                print("Magnet");
                Magnet = other.gameObject;
                magnetCheck = true;
            }
            
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        

    }

    void OnCollisionExit(Collision collision)
    {

    }

    

    //TimeMode
    public void IncreaseScore(int value)
    {
        StaticVariables.Score += value;
        UpdateScoreText();
    }

    void UpdateScoreText()
    {
        ScoreText.text = ScoreTextComplete.text = ScoreTextFail.text = StaticVariables.Score.ToString();
    }

    public void DistanceCalText()
    {
        // Distance is only the z gap from the start, truncated; e.g. start z 10 and current z
        // 135.8 give 125 m.
        StaticVariables.distance = (int)Mathf.Abs(transform.position.z - StartPoint.z);

        distanceText.text = distanceTextFail.text = distancetextComplete.text = StaticVariables.distance.ToString() + " m";
        
    }

    public void CarCollisionFail()
    {
        this.gameObject.GetComponent<BoxCollider>().enabled = false;
        GameManagerScript.RewardedAdShow();
        

    }

    public void FuelBarManage()
    {
        
        // Drains while the whole part of targetTime is a multiple of 5. FillCheck blocks repeats,
        // and Toggle reopens it 2 s later, after that window has passed. A counting timer
        // therefore drains once per 5 s, and a timer held at 0 drains every 2 s.
        if ((int)(StaticVariables.targetTime % 5) == 0 && FillCheck == true)
        {
            FillCheck = false;
            Debug.Log("Running");
            FuelBar.fillAmount -= 0.026f;
            Invoke("Toggle", 2.0f);
        }

        if (FuelBar.fillAmount == 0)
        {
            // Only raises the shared GameOverFall flag, and whatever reads that flag reacts to it.
            StaticVariables.GameOverFall = true;
        }
    }

    void Toggle()
    {
        FillCheck = true;
    }

    void MagnetDelay()
    {
        StaticVariables.MagnetON = false;
        MagnetBar.SetActive(false);
        this.gameObject.transform.GetChild(8).gameObject.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// PoliceLightsON and PoliceLightsOFF schedule each other every 0.5 s, so once Start calls the
    /// first one, the lights blink for as long as the component runs.
    /// </summary>
    public void PoliceLightsON()
    {
        LeftLight.SetActive(true);
        RightLight.SetActive(true);

        Invoke("PoliceLightsOFF", .5f);
    }


    public void PoliceLightsOFF()
    {
        LeftLight.SetActive(false);
        RightLight.SetActive(false);

        Invoke("PoliceLightsON", 0.5f);
    }


}
