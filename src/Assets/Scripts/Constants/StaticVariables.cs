/*
 * Holds game-wide state as static fields, so scripts in any scene share the score, timer, counters
 * and mode flags without holding references to each other. reset returns the per-run fields to
 * their start values. Fields it leaves alone, such as levelId, targetTime, audioMute,
 * SelectionIndex, EnvSelection, FreeMode and TimeMode, keep their values across runs.
 */
using UnityEngine;

/// <summary>
/// The fields are static, so they belong to the class and not to any attached instance, and they
/// outlive scene loads.
/// </summary>
public class StaticVariables : MonoBehaviour
{
    public static int levelId = 1;
    public static int MaxLevels = 20;
    public static float targetTime;
    public static bool isGameOver;
    public static bool isLevelCompleted;
    public static int SelectionIndex;
    public static bool SteerControlActive;
    public static bool GameOverFall;
    public static bool audioMute;
    public static int ParkingCollisionCount;
    public static bool lastParkingPoint;
    public static bool isParked;
    public static bool SoundToggle = true;
    public static int childCount;
    public static bool AutoSelectLevel;
    public static int NoOfCrashes;
    public static int PassThroughCount = 0;
    public static bool VehicleCheck1;
    public static bool VehicleCheck2;
    public static bool VehicleCheck3;
    public static bool VehicleCheck4;
    public static bool VehicleCheck5;
    public static bool VehicleCheck6;
    public static bool VehicleCheck7;
    public static float TotalTime;
    public static bool LevelVehicle;
    public static bool SplashBool;
    public static int EnvSelection;
    public static int Score;
    public static int distance;
    public static bool TimeRewardedCheck;
    public static bool FreeMode;
    public static bool RewardedStopbool;
    public static int CloserViewCount;
    public static bool TimeMode;
    public static bool MagnetON;



    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Sets counters to zero and most flags to false, but sets TimeRewardedCheck and
    /// RewardedStopbool to true, so code reading those after a reset sees true.
    /// </summary>
    public static void reset()
    {
        isGameOver = false;
        isLevelCompleted = false;
        SteerControlActive = false;
        GameOverFall = false;
        ParkingCollisionCount = 0;
        lastParkingPoint = false;
        isParked = false;
        childCount = 0;
        AutoSelectLevel = false;
        NoOfCrashes = 0;
        PassThroughCount = 0;
        distance = 0;
        Score = 0;
        TimeRewardedCheck = true;
        LevelVehicle = false;
        RewardedStopbool = true;
        CloserViewCount = 0;
        MagnetON = false;
    }
}
