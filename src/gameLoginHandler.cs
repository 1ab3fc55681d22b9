/*
 * Prepares the main screen. When no name is saved, Start seeds a new save with currencies,
 * power-up stock, stage star values, achievement strings and car values, then opens the name
 * panel. While that panel is open, Update shows only the avatar picked through setAva, and done
 * stores the avatar and name, creating nameID the first time. The quit panel asks before closing
 * the application, and the two switch methods flip the shared music and sound flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class gameLoginHandler : MonoBehaviour
{
    public GameObject namePanel;
    public int activeAva;
    public GameObject[] ava;
    public Text nama;
    public GameObject quitPanel;
    public GameObject nameConfirmPanel;

    void Start()
    {
        activeAva = 0;
        // The name key marks a started save, and only done writes it, so every Start reseeds all
        // these values until a name is confirmed.
        if (!PlayerPrefs.HasKey("name"))
        {

            PlayerPrefs.SetInt("XPlevel", 1);
            PlayerPrefs.SetInt("xp", 0);
            PlayerPrefs.SetInt("coin", 500);
            PlayerPrefs.SetInt("diamond", 10);
            PlayerPrefs.SetInt("districtUnlocked", 1);
            PlayerPrefs.SetInt("PU1", 20);
            PlayerPrefs.SetInt("PU2", 20);
            PlayerPrefs.SetInt("PU3", 25);
            PlayerPrefs.SetInt("PU4", 25);


            // For level 1, stage 1 starts at 0 and stages 2 to 18 start at 4; gameWin turns the
            // next stage's 4 into 0 when the stage before it is won.
            PlayerPrefs.SetInt("star1_0", 3);
            PlayerPrefs.SetInt("star1_1", 0);
            PlayerPrefs.SetInt("star1_2", 4);
            PlayerPrefs.SetInt("star1_3", 4);
            PlayerPrefs.SetInt("star1_4", 4);
            PlayerPrefs.SetInt("star1_5", 4);
            PlayerPrefs.SetInt("star1_6", 4);
            PlayerPrefs.SetInt("star1_7", 4);
            PlayerPrefs.SetInt("star1_8", 4);
            PlayerPrefs.SetInt("star1_9", 4);
            PlayerPrefs.SetInt("star1_10", 4);
            PlayerPrefs.SetInt("star1_11", 4);
            PlayerPrefs.SetInt("star1_12", 4);
            PlayerPrefs.SetInt("star1_13", 4);
            PlayerPrefs.SetInt("star1_14", 4);
            PlayerPrefs.SetInt("star1_15", 4);
            PlayerPrefs.SetInt("star1_16", 4);
            PlayerPrefs.SetInt("star1_17", 4);
            PlayerPrefs.SetInt("star1_18", 4);


            // Level 2 starts entirely at 4; winning level 1 stage 18 sets star2_1 to 0.
            PlayerPrefs.SetInt("star2_1", 4);
            PlayerPrefs.SetInt("star2_2", 4);
            PlayerPrefs.SetInt("star2_3", 4);
            PlayerPrefs.SetInt("star2_4", 4);
            PlayerPrefs.SetInt("star2_5", 4);
            PlayerPrefs.SetInt("star2_6", 4);
            PlayerPrefs.SetInt("star2_7", 4);
            PlayerPrefs.SetInt("star2_8", 4);
            PlayerPrefs.SetInt("star2_9", 4);
            PlayerPrefs.SetInt("star2_10", 4);
            PlayerPrefs.SetInt("star2_11", 4);
            PlayerPrefs.SetInt("star2_12", 4);
            PlayerPrefs.SetInt("star2_13", 4);
            PlayerPrefs.SetInt("star2_14", 4);
            PlayerPrefs.SetInt("star2_15", 4);

            //Achievement

            //Money Spent
            PlayerPrefs.SetString("Ac_MoneySpentSTR", "0|Rich|Crazy Rich|Sultan");
            //Reach Stage
            PlayerPrefs.SetString("Ac_ReachStageSTR", "0|Beginner's Luck!|traffic whisperer|the hand of god");
            //Upgraded Car
            PlayerPrefs.SetString("Ac_UpgradedCarSTR", "0|an investment|car enthusiast|car enthusiast");
            //Total Star
            PlayerPrefs.SetString("Ac_TotalStarSTR", "0|it is star-ted|star gazing|sky full of stars");
            //Time Spent
            PlayerPrefs.SetString("Ac_TimeSpentSTR", "0|A New Challenger|traffic addict|get a life dude!");
            //Fail Count
            PlayerPrefs.SetString("Ac_FailSTR", "0|leap of fail|big 'L'|acceptance");
            //Achievement Getter
            PlayerPrefs.SetString("Ac_GetAchievementSTR", "0|underachiever|achiever|overachiever");
            //Power-up Used
            PlayerPrefs.SetString("Ac_PowerUpUsedSTR", "0|helping hand|make it rain|master manipulator");


            //easteregg  
            //Open Credit
            PlayerPrefs.SetString("Ac_OpenCreditSTR", "0|the hall of fame|0|0");
            //Fail On Tutorial
            PlayerPrefs.SetString("Ac_FailOnTutorialSTR", "0|R U kidding me?|0|0");
            //ForceBuyCar
            PlayerPrefs.SetString("Ac_ForcebuySTR", "0|its a secret|0|0");

            PlayerPrefs.SetInt("seaCar", 0);
            PlayerPrefs.SetInt("yellowCar", 0);
            PlayerPrefs.SetInt("pinkCar", 0);
            PlayerPrefs.SetInt("greenCar", 0);
            PlayerPrefs.SetInt("redCar", 0);
            PlayerPrefs.SetInt("purpleCar", 0);
            PlayerPrefs.SetInt("orangeCar", 0);
            PlayerPrefs.SetInt("blueCar", 0);

            


        }

        // Seeding does not set name, so this check still holds and a new save always opens the
        // name panel.
        if (!PlayerPrefs.HasKey("name"))
        {
            namePanel.SetActive(true);
        }

    }

    void Update()
    {
        // Runs only while the name panel is open. Each frame it hides every avatar and shows the
        // one at activeAva, or none if that index is out of range.
        if (namePanel.activeSelf == true)
        {
            for (int i = 0; i < ava.Length; ++i)
            {
                ava[i].SetActive(false);
                if (i == activeAva)
                {
                    ava[i].SetActive(true);
                }
            }
        }
    }

    public void setAva(int i)
    {
        activeAva = i;
    }

    public void done()
    {
        // An empty name opens nameConfirmPanel and leaves the name panel open without saving
        // anything.
        if(nama.text == string.Empty)
        {
            nameConfirmPanel.SetActive(true);
            return;
        }
        // nameID is built once from the name and the current local time in the device culture's
        // format, so a later rename keeps it; Highscore replaces its '/', ' ' and ':' with '_'
        // before use.
        if (!PlayerPrefs.HasKey("name"))
        {
            PlayerPrefs.SetString("nameID", nama.text + System.DateTime.Now);
        }
        namePanel.SetActive(false);
        PlayerPrefs.SetInt("ava", activeAva);
        PlayerPrefs.SetString("name", nama.text);
    }

    public void quitGame()
    {
        quitPanel.SetActive(true);
        quitPanel.GetComponent<Animator>().Play("quitPanel - in");
    }

    
    public void confirmQuitGame(bool confirm)
    {
        // Declining also hides nameConfirmPanel, so this call closes either panel.
        if(confirm)
        {
            Application.Quit();
        }else
        {
            quitPanel.SetActive(false);
            nameConfirmPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Called by the music button in Main: switches the music on or off, and
    /// AchievementAndGlobalVar.checksound applies it.
    /// </summary>
    public void switchMusic()
    {
        AchievementAndGlobalVar.music = !AchievementAndGlobalVar.music;
    }

    /// <summary>
    /// Called by the sound button in Main: switches the sound effects on or off, and
    /// AchievementAndGlobalVar.checksound applies it.
    /// </summary>
    public void switchSound()
    {
        AchievementAndGlobalVar.sound = !AchievementAndGlobalVar.sound;
    }
}
