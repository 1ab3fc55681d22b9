/*
 * Persistent singleton that holds the achievement thresholds and the sound and music switches, and
 * polls PlayerPrefs every frame for achievement progress. Awake keeps only the first instance
 * across scene loads. Start fills the tier thresholds. Update reloads every counter and its
 * '|'-separated record string, applies the volume switches and then runs checkAc. checkAc compares
 * each live counter with the threshold of the next unreached tier, shows the achievement panel and
 * saves the advanced tier, so the next frame compares against the tier above. Data is shared
 * through static arrays and the static text that other UI reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementAndGlobalVar : MonoBehaviour
{
    
    /// <summary>
    /// Every Ac_ array has the same layout: slot 0 holds the live counter copied from PlayerPrefs
    /// in Update, slots 1 to 3 hold tier thresholds set in Start, and slot 4 holds 9999 so that
    /// reading the slot after tier 3 stays inside the array.
    /// </summary>
    public static int[] Ac_MoneySpent = new int[5];//0=ketercapai 1,2,3 = habis (pelajar, berkeluarga, pebisnis) 4:noob
    public static int[] Ac_ReachStage = new int[5];
    public static int[] Ac_UpgradedCar = new int[5];
    public static int[] Ac_TotalStar = new int[5];
    public static int[] Ac_TimeSpent = new int[5];//batasnya detik
    public static int[] Ac_Fail = new int[5];
    public static int[] Ac_GetAchievement = new int[5];
    public static int[] Ac_PowerUpUsed = new int[5];
    public static int[] Ac_OpenCredit = new int[5];
    public static int[] Ac_FailOnTutorial = new int[5];
    public static int[] Ac_Forcebuy = new int[5];
    /// <summary>
    /// checksound reads these switches every frame; because they are static they keep their values
    /// across scene loads.
    /// </summary>
    public static bool sound;
    public static bool music;
    /// <summary>
    /// Static flag that is false at startup. It lets Start switch sound and music on only the first
    /// time any instance runs in a session, so later scene loads keep the player's settings.
    /// </summary>
    public static bool sudahpernahdigantibelum;
    public GameObject[] SFXManager;
    /// <summary>
    /// Record strings split on '|': field 0 is the number of tiers already announced, and fields 1
    /// to 3 are per-tier entries whose text is shown when that tier is reached. checkAc needs at
    /// least four fields with an integer in field 0.
    /// </summary>
    public string[] Ac_MoneySpentSTR;
    public string[] Ac_ReachStageSTR;
    public string[] Ac_UpgradedCarSTR;
    public string[] Ac_TotalStarSTR;
    public string[] Ac_TimeSpentSTR;
    public string[] Ac_FailSTR;
    public string[] Ac_GetAchievementSTR;
    public string[] Ac_PowerUpUsedSTR;
    public string[] Ac_OpenCreditSTR;
    public string[] Ac_FailOnTutorialSTR;
    public string[] Ac_ForcebuySTR;
    /// <summary>
    /// Label of the tier reached most recently; achievementText displays it.
    /// </summary>
    public static string text = "";
    private static AchievementAndGlobalVar instance = null;
    public static AchievementAndGlobalVar Instance
    {
        get { return instance; }
    }
    /// <summary>
    /// Destroys any second copy that a newly loaded scene brings, so the first instance and its
    /// static data are the only ones in use.
    /// </summary>
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }
    private GameObject achievementTab;
    // Start is called before the first frame update
    void Start()
    {
        if (!sudahpernahdigantibelum)
        {
            sudahpernahdigantibelum = true;
            sound = true;
            music = true;
        }
        // Start rewrites the thresholds every time it runs; only slot 0 holds live data. Money
        // tiers, for example, are 100, 1000 and 5000.
        Ac_MoneySpent[1] = 100;
        Ac_MoneySpent[2] = 1000;
        Ac_MoneySpent[3] = 5000;
        Ac_MoneySpent[4] = 9999;

        Ac_ReachStage[1] = 5;
        Ac_ReachStage[2] = 10;
        Ac_ReachStage[3] = 40;
        Ac_ReachStage[4] = 9999;

        Ac_UpgradedCar[1] = 5;
        Ac_UpgradedCar[2] = 15;
        Ac_UpgradedCar[3] = 40;
        Ac_UpgradedCar[4] = 9999;

        Ac_TotalStar[1] = 15;
        Ac_TotalStar[2] = 40;
        Ac_TotalStar[3] = 120;
        Ac_TotalStar[4] = 9999;

        // Time tiers are in seconds: three minutes is 180, one hour is 3600 and one day is 86400.
        Ac_TimeSpent[1] = 3 * 60;
        Ac_TimeSpent[2] = 60 * 60;
        Ac_TimeSpent[3] = 24 * 60 * 60;
        Ac_TimeSpent[4] = 9999;

        Ac_Fail[1] = 1;
        Ac_Fail[2] = 10;
        Ac_Fail[3] = 50;
        Ac_Fail[4] = 9999;

        Ac_GetAchievement[1] = 2;
        Ac_GetAchievement[2] = 7;
        Ac_GetAchievement[3] = 22;
        Ac_GetAchievement[4] = 9999;

        Ac_PowerUpUsed[1] = 5;
        Ac_PowerUpUsed[2] = 25;
        Ac_PowerUpUsed[3] = 100;
        Ac_PowerUpUsed[4] = 9999;

        // Single-step achievements have a real threshold only in tier 1; tiers 2 and 3 are set to
        // 999.
        Ac_OpenCredit[1] = 1;
        Ac_OpenCredit[2] = 999;
        Ac_OpenCredit[3] = 999;
        Ac_OpenCredit[4] = 9999;

        Ac_FailOnTutorial[1] = 1;
        Ac_FailOnTutorial[2] = 999;
        Ac_FailOnTutorial[3] = 999;
        Ac_FailOnTutorial[4] = 9999;

        Ac_Forcebuy[1] = 1;
        Ac_Forcebuy[2] = 999;
        Ac_Forcebuy[3] = 999;
        Ac_Forcebuy[4] = 9999;
    }

    // Update is called once per frame
    void Update()
    {
        // The panel is looked up by path every frame, so the one in the current scene is used.
        // GameObject.Find returns only active objects; with none found, a tier is saved unshown.
        achievementTab = GameObject.Find("Canvas/AchievementPanel/Image");
        //connect to player prefs, update value
        Ac_MoneySpentSTR = PlayerPrefs.GetString("Ac_MoneySpentSTR").Split('|');
        Ac_ReachStageSTR = PlayerPrefs.GetString("Ac_ReachStageSTR").Split('|');
        Ac_UpgradedCarSTR = PlayerPrefs.GetString("Ac_UpgradedCarSTR").Split('|');
        Ac_TotalStarSTR = PlayerPrefs.GetString("Ac_TotalStarSTR").Split('|');
        Ac_TimeSpentSTR = PlayerPrefs.GetString("Ac_TimeSpentSTR").Split('|');
        Ac_FailSTR = PlayerPrefs.GetString("Ac_FailSTR").Split('|');
        Ac_GetAchievementSTR = PlayerPrefs.GetString("Ac_GetAchievementSTR").Split('|');
        Ac_PowerUpUsedSTR = PlayerPrefs.GetString("Ac_PowerUpUsedSTR").Split('|');
        Ac_OpenCreditSTR = PlayerPrefs.GetString("Ac_OpenCreditSTR").Split('|');
        Ac_FailOnTutorialSTR = PlayerPrefs.GetString("Ac_FailOnTutorialSTR").Split('|');
        Ac_ForcebuySTR = PlayerPrefs.GetString("Ac_ForcebuySTR").Split('|');

        // Slot 0 takes the counters that other scripts save. For example, claimBtn increments
        // Ac_GetAchievement and buildingHandler increments Ac_PowerUpUsed.
        Ac_MoneySpent[0] = PlayerPrefs.GetInt("Ac_MoneySpent");
        Ac_ReachStage[0] = PlayerPrefs.GetInt("Ac_ReachStage");
        Ac_UpgradedCar[0] = PlayerPrefs.GetInt("Ac_UpgradedCar");
        Ac_TotalStar[0] = PlayerPrefs.GetInt("Ac_TotalStar");
        // Time spent is overwritten every frame with the whole seconds since the application
        // started, so it measures the current session and not a saved total.
        PlayerPrefs.SetInt("Ac_TimeSpent", (int)Time.realtimeSinceStartup);
        Ac_TimeSpent[0] = PlayerPrefs.GetInt("Ac_TimeSpent");
        Ac_Fail[0] = PlayerPrefs.GetInt("Ac_Fail");
        Ac_GetAchievement[0] = PlayerPrefs.GetInt("Ac_GetAchievement");
        Ac_PowerUpUsed[0] = PlayerPrefs.GetInt("Ac_PowerUpUsed");
        Ac_OpenCredit[0] = PlayerPrefs.GetInt("Ac_OpenCredit");
        Ac_FailOnTutorial[0] = PlayerPrefs.GetInt("Ac_FailOnTutorial");
        Ac_Forcebuy[0] = PlayerPrefs.GetInt("Ac_Forcebuy");

        // The order matters: the record strings and counters are refreshed above before checkAc
        // reads them.
        checksound();
        checkAc();
    }
    /// <summary>
    /// Applies the switches every frame. Music is set to volume 0 or 0.45 on the AudioSource of
    /// musicController.Instance. Every object tagged soundProducer is set to 0 or 0.8. Because the
    /// tag is searched every frame, sources spawned since the last call are also covered.
    /// </summary>
    private void checksound()
    {
        
            if (music == false)//channel music
        {
            musicController.Instance.GetComponent<AudioSource>().volume = 0;
        }
        else
        {
            musicController.Instance.GetComponent<AudioSource>().volume = 0.45f;
        }
        if (sound == false)//channel sound
        {
            SFXManager = GameObject.FindGameObjectsWithTag("soundProducer");
            for (int it = 0; it < SFXManager.Length; it++)
            {
                SFXManager[it].GetComponent<AudioSource>().volume = 0;
            }
        }
        else
        {
            SFXManager = GameObject.FindGameObjectsWithTag("soundProducer");
            for (int it = 0; it < SFXManager.Length; it++)
            {
                SFXManager[it].GetComponent<AudioSource>().volume = 0.8f;
            }
            
        }
    }
    /// <summary>
    /// All eleven blocks follow one rule. Let n be the tier index stored in field 0. A tier is
    /// reached when the counter is at least threshold n+1 and n is below 3, the same rule by which
    /// achievementHandler lets a tier be claimed. Example: money spent is 100 and the record is
    /// '0|a|b|c'. Since 100 &gt;= 100, text becomes 'a' and the record is saved as '1|a|b|c'; the
    /// next frame compares against 1000. At n = 3 the comparison reads the 9999 slot and the guard
    /// stops any further advance.
    /// </summary>
    private void checkAc()//jalanan ketika achievement update
    {
        
        if (Ac_MoneySpent[0] >= Ac_MoneySpent[int.Parse(Ac_MoneySpentSTR[0]) + 1] && int.Parse(Ac_MoneySpentSTR[0]) < 3)//jika nilai ac saat ini mencapai nilai ac yg di dapat
        {
            // Deactivating the panel before activating it makes it run its enable logic again even
            // when it is already showing. If several achievements are reached in the same frame,
            // text keeps the label of the last one.
            achievementTab?.SetActive(false);
            achievementTab?.SetActive(true);
            text = Ac_MoneySpentSTR[int.Parse(Ac_MoneySpentSTR[0]) + 1];
            int tier = int.Parse(Ac_MoneySpentSTR[0]) + 1;
            // Only the first four fields are rewritten; any field after field 3 is dropped.
            PlayerPrefs.SetString("Ac_MoneySpentSTR", tier + "|" + Ac_MoneySpentSTR[1] + "|" + Ac_MoneySpentSTR[2] + "|" + Ac_MoneySpentSTR[3]);
        }
        if (Ac_ReachStage[0] >= Ac_ReachStage[int.Parse(Ac_ReachStageSTR[0]) + 1] && int.Parse(Ac_ReachStageSTR[0]) < 3)//save next index 
        {
            achievementTab?.SetActive(false);
            achievementTab?.SetActive(true);
            text = Ac_ReachStageSTR[int.Parse(Ac_ReachStageSTR[0]) + 1];
            int tier = int.Parse(Ac_ReachStageSTR[0]) + 1;
            PlayerPrefs.SetString("Ac_ReachStageSTR", tier + "|" + Ac_ReachStageSTR[1] + "|" + Ac_ReachStageSTR[2] + "|" + Ac_ReachStageSTR[3]);
        }
        if (Ac_UpgradedCar[0] >= Ac_UpgradedCar[int.Parse(Ac_UpgradedCarSTR[0]) + 1] && int.Parse(Ac_UpgradedCarSTR[0]) < 3)
        {
            achievementTab?.SetActive(false);
            achievementTab?.SetActive(true);
            text = Ac_UpgradedCarSTR[int.Parse(Ac_UpgradedCarSTR[0]) + 1];
            int tier = int.Parse(Ac_UpgradedCarSTR[0]) + 1;
            PlayerPrefs.SetString("Ac_UpgradedCarSTR", tier + "|" + Ac_UpgradedCarSTR[1] + "|" + Ac_UpgradedCarSTR[2] + "|" + Ac_UpgradedCarSTR[3]);
        }
        if (Ac_TotalStar[0] >= Ac_TotalStar[int.Parse(Ac_TotalStarSTR[0]) + 1] && int.Parse(Ac_TotalStarSTR[0]) < 3)
        {
            achievementTab?.SetActive(false);
            achievementTab?.SetActive(true);
            text = Ac_TotalStarSTR[int.Parse(Ac_TotalStarSTR[0]) + 1];
            int tier = int.Parse(Ac_TotalStarSTR[0]) + 1;
            PlayerPrefs.SetString("Ac_TotalStarSTR", tier + "|" + Ac_TotalStarSTR[1] + "|" + Ac_TotalStarSTR[2] + "|" + Ac_TotalStarSTR[3]);
        }
        if (Ac_TimeSpent[0] >= Ac_TimeSpent[int.Parse(Ac_TimeSpentSTR[0]) + 1] && int.Parse(Ac_TimeSpentSTR[0]) < 3)
        {
            achievementTab?.SetActive(false);
            achievementTab?.SetActive(true);
            text = Ac_TimeSpentSTR[int.Parse(Ac_TimeSpentSTR[0]) + 1];
            int tier = int.Parse(Ac_TimeSpentSTR[0]) + 1;
            PlayerPrefs.SetString("Ac_TimeSpentSTR", tier + "|" + Ac_TimeSpentSTR[1] + "|" + Ac_TimeSpentSTR[2] + "|" + Ac_TimeSpentSTR[3]);
        }
        if (Ac_Fail[0] >= Ac_Fail[int.Parse(Ac_FailSTR[0]) + 1] && int.Parse(Ac_FailSTR[0]) < 3)
        {
            achievementTab?.SetActive(false);
            achievementTab?.SetActive(true);
            text = Ac_FailSTR[int.Parse(Ac_FailSTR[0]) + 1];
            int tier = int.Parse(Ac_FailSTR[0]) + 1;
            PlayerPrefs.SetString("Ac_FailSTR", tier + "|" + Ac_FailSTR[1] + "|" + Ac_FailSTR[2] + "|" + Ac_FailSTR[3]);
        }
        if (Ac_GetAchievement[0] >= Ac_GetAchievement[int.Parse(Ac_GetAchievementSTR[0]) + 1] && int.Parse(Ac_GetAchievementSTR[0]) < 3)
        {
            achievementTab?.SetActive(false);
            achievementTab?.SetActive(true);
            text = Ac_GetAchievementSTR[int.Parse(Ac_GetAchievementSTR[0]) + 1];
            int tier = int.Parse(Ac_GetAchievementSTR[0]) + 1;
            PlayerPrefs.SetString("Ac_GetAchievementSTR", tier + "|" + Ac_GetAchievementSTR[1] + "|" + Ac_GetAchievementSTR[2] + "|" + Ac_GetAchievementSTR[3]);
        }
        
        if (Ac_PowerUpUsed[0] >= Ac_PowerUpUsed[int.Parse(Ac_PowerUpUsedSTR[0]) + 1] && int.Parse(Ac_PowerUpUsedSTR[0]) < 3)
        {
            achievementTab?.SetActive(false);
            achievementTab?.SetActive(true);
            text = Ac_PowerUpUsedSTR[int.Parse(Ac_PowerUpUsedSTR[0]) + 1];
            int tier = int.Parse(Ac_PowerUpUsedSTR[0]) + 1;
            PlayerPrefs.SetString("Ac_PowerUpUsedSTR", tier + "|" + Ac_PowerUpUsedSTR[1] + "|" + Ac_PowerUpUsedSTR[2] + "|" + Ac_PowerUpUsedSTR[3]);
        }

        if (Ac_OpenCredit[0] >= Ac_OpenCredit[int.Parse(Ac_OpenCreditSTR[0]) + 1] && int.Parse(Ac_OpenCreditSTR[0]) < 3)
        {
            achievementTab?.SetActive(false);
            achievementTab?.SetActive(true);
            text = Ac_OpenCreditSTR[int.Parse(Ac_OpenCreditSTR[0]) + 1];
            int tier = int.Parse(Ac_OpenCreditSTR[0]) + 1;
            PlayerPrefs.SetString("Ac_OpenCreditSTR", tier + "|" + Ac_OpenCreditSTR[1] + "|" + Ac_OpenCreditSTR[2] + "|" + Ac_OpenCreditSTR[3]);
        }
        
        if (Ac_FailOnTutorial[0] >= Ac_FailOnTutorial[int.Parse(Ac_FailOnTutorialSTR[0]) + 1] && int.Parse(Ac_FailOnTutorialSTR[0]) < 3)
        {
            achievementTab?.SetActive(false);
            achievementTab?.SetActive(true);
            text = Ac_FailOnTutorialSTR[int.Parse(Ac_FailOnTutorialSTR[0]) + 1];
            int tier = int.Parse(Ac_FailOnTutorialSTR[0]) + 1;
            PlayerPrefs.SetString("Ac_FailOnTutorialSTR", tier + "|" + Ac_FailOnTutorialSTR[1] + "|" + Ac_FailOnTutorialSTR[2] + "|" + Ac_FailOnTutorialSTR[3]);
        }
        
        if (Ac_Forcebuy[0] >= Ac_Forcebuy[int.Parse(Ac_ForcebuySTR[0]) + 1] && int.Parse(Ac_ForcebuySTR[0]) < 3)
        {
            achievementTab?.SetActive(false);
            achievementTab?.SetActive(true);
            text = Ac_ForcebuySTR[int.Parse(Ac_ForcebuySTR[0]) + 1];
            int tier = int.Parse(Ac_ForcebuySTR[0]) + 1;
            PlayerPrefs.SetString("Ac_ForcebuySTR", tier + "|" + Ac_ForcebuySTR[1] + "|" + Ac_ForcebuySTR[2] + "|" + Ac_ForcebuySTR[3]);
        }
    }
}
