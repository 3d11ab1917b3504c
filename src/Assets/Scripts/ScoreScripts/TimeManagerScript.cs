/*
 * Counts the shared target time down by frame time while it is positive, and shows it each frame
 * as MM:SS in TimeText.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeManagerScript : MonoBehaviour
{
    public Text TimeText;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(StaticVariables.targetTime > 0)
        {
            // The last step can go slightly below zero; the casts truncate toward zero, so -0.3
            // still shows "00:00".
            StaticVariables.targetTime -= Time.deltaTime;
        }

        TimeText.text = ToHourseMinutesSeconds(StaticVariables.targetTime);
    }

    string ToHourseMinutesSeconds(float seconds)
    {
        float remainingSeconds = seconds % 60;

        // The cast comes before the division, so 125.7 s gives 125 / 60 = 2 minutes, and 125.7 %
        // 60 = 5.7 shows as 05, giving "02:05".
        int minutes = (int)seconds / 60;
        return ToDualDigit(minutes) + ":" + ToDualDigit((int)remainingSeconds);

    }


    string ToMinutesSeconds(float seconds)
    {
        float remainingSeconds = seconds % 60;

        int minutes = (int)seconds / 60;
        if (!ToDualDigit((int)remainingSeconds).Equals("00"))
        {
            return ToDualDigit(minutes) + "Min" + ", " + ToDualDigit((int)remainingSeconds) + "Sec";
        }
        else
        {

            return ToDualDigit(minutes) + "Minutes";
        }

    }


    //method to convert int to double digit format sample : 1 to 01
    string ToDualDigit(int value)
    {
        if (value < 10)
        {
            return "0" + value;
        }
        else
            return string.Empty + value;

    }
}
