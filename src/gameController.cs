/*
 * Runs one stage. A one-second coroutine counts unpaused seconds into a clock, and the traffic and
 * happiness bars show each value as a share of its maximum. Every unpaused frame adds happiness,
 * less of it as traffic rises. A full traffic bar calls gameLose and a full happiness bar calls
 * gameWin; both pause the game, set endGame, score the run, add the stage's coinLevel and
 * diamondLevel to the saved totals, fold the score into xp and start setscore to animate the
 * panel. The paused flag is shared with gameGuideHandler, and a power-up click either selects an
 * id or spends stock at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class gameController : MonoBehaviour
{
    public int level;
    public int stage;
    public int maxCar;
    public bool paused;
    public GameObject pausePanel;
    public GameObject winPanel;

    /// <summary>
    /// Holds 0 to 3 stars. gameWin or gameLose sets it before starting setscore, which reads it to
    /// choose the star animations.
    /// </summary>
    int starCount;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public Sprite starOn;
    public Sprite starOff;

    public GameObject losePanel;

    public GameObject scoreWin;
    public GameObject scoreLose;

    

    /// <summary>
    /// Counts the seconds timeManager adds while the game is not paused; both scores use it in
    /// whole minutes.
    /// </summary>
    public int timeLapse;
    public bool endGame;
    public GameObject clock;
    /// <summary>
    /// timeManager sets this before its first wait, so Update never has more than one of them
    /// running.
    /// </summary>
    public bool beingHandled;

    public float happiness;
    public float traffic;

    public float happinessMax;
    public float trafficMax;
    public GameObject trafficFill;
    public GameObject happinessFill;

    Image trafficImage;
    Image happinessImage;

    /// <summary>
    /// 0 means no power-up is selected; 1 or 2 stays selected until clicked again, and 3 or 4 never
    /// stay selected.
    /// </summary>
    public int powerUpClickedID;
    public GameObject powerupBtn;
    public GameObject[] powerupClicked;

    public AudioSource clip;
    public AudioClip loseClip;
    public AudioClip winClip;
    public AudioClip star;
    public AudioClip scoreIncreased;
    /// <summary>
    /// True for the 5 seconds that freezeManager runs.
    /// </summary>
    public bool freezePU;
    // Start is called before the first frame update
    void Start()
    {
        endGame = false;
        paused = false;
        freezePU = false;
        timeLapse = 0;
        trafficImage = trafficFill.GetComponent<Image>();
        happinessImage = happinessFill.GetComponent<Image>();
        // The stage's pickups count up from zero in these keys and are added to coin and diamond
        // only when the stage ends.
        PlayerPrefs.SetInt("coinLevel", 0);
        PlayerPrefs.SetInt("diamondLevel", 0);

        

    }

    // Update is called once per frame
    void Update()
    {
        
        // Hiding the power-up button drops any selection.
        if(powerupBtn.activeSelf == false)
        {
            powerUpClickedID = 0;
        }
        // For example, traffic 30 with a trafficMax of 60 gives a fill of 0.5.
        trafficImage.fillAmount = scale(trafficMax, traffic);
        happinessImage.fillAmount = scale(happinessMax, happiness);

        if (!beingHandled)
        {
            StartCoroutine(timeManager());
        }
        // For example, 75 seconds shows as 00:01:15.
        clock.GetComponent<Text>().text = System.TimeSpan.FromSeconds(timeLapse).ToString();

        

        // Bars and clock still refresh after the end, but the end checks and happiness growth
        // stop, so an end is handled once.
        if (endGame)
            return;

        // Unity clamps fillAmount to 0..1, so any traffic at or above trafficMax counts as full.
        if (trafficImage.fillAmount == 1)
            gameLose();

        if (happinessImage.fillAmount == 1)
            gameWin();

        // Pausing freezes happiness but not the end checks above. For example, with no traffic at
        // level 1 happiness gains 10 per second; with traffic at half its maximum at level 2 it
        // gains 0.5/3/2*30 = 2.5 per second.
        if(paused)
            return;

        // Scaled by the frame's time, so a second adds the same at any frame rate; 30 is the frame
        // rate the amounts are tuned for.
        happiness += (1 - (traffic / trafficMax)) / 3 / level * 30 * Time.deltaTime;
    }
    /// <summary>
    /// The pause is read after the wait, so a second is not counted if the game is paused when it
    /// ends.
    /// </summary>
    IEnumerator timeManager()
    {
        beingHandled = true;
        yield return new WaitForSeconds(1f);

        
        if(paused == false)
        timeLapse++;
        beingHandled = false;
    }

    /// <summary>
    /// For ids 1 and 2 a click selects the id, and a second click on the same id clears it back to
    /// 0.
    /// </summary>
    public void clickPU(int PUID)
    {
        // Power-ups 3 and 4 act on the whole map at once, so they spend one and leave nothing
        // selected; without stock nothing happens.
        if (PUID >= 3)
        {
            if (PlayerPrefs.GetInt("PU" + PUID) > 0)
            {
                if (PUID == 3)
                {
                    GameObject[] allNormalCar = GameObject.FindGameObjectsWithTag("normalCar");
                    for (int i = 0; i < allNormalCar.Length; i++)
                    {
                        // One charge covers every object tagged normalCar at this moment, and each
                        // of them gets onMagicWand.
                        allNormalCar[i].GetComponent<Unit>().onMagicWand();
                    }
                }
                else
                {
                    StartCoroutine(freezeManager());
                }
                powerUpClickedID = 0;
                // Stock is spent only after the effect, and each use adds one to Ac_PowerUpUsed.
                PlayerPrefs.SetInt("PU" + PUID, PlayerPrefs.GetInt("PU" + PUID) - 1);
                PlayerPrefs.SetInt("Ac_PowerUpUsed", PlayerPrefs.GetInt("Ac_PowerUpUsed") + 1);
            }
            return;
        }

        if (powerUpClickedID == PUID)
        {
            powerUpClickedID = 0;
        }
        else
        {
            powerUpClickedID = PUID;
        }

    }

    // Slows buildings and cars to a quarter for 5 seconds, the span that PU2 stops a building.
    IEnumerator freezeManager()
    {
        freezePU = true;
        yield return new WaitForSeconds(5f);
        freezePU = false;
    }

    public void clickPause(bool paused)
    {
        // The parameter shadows the field, so this. is needed; the in-animation plays only on
        // opening.
        this.paused = paused;
        pausePanel.SetActive(paused);
        if (paused)
        pausePanel.GetComponent<Animator>().Play("PauseAnimator - in");
    }

    float scale(float max, float amount)
    {
        return amount / max;
    }
    public void gameLose()
    {
        clip.PlayOneShot(loseClip);
        losePanel.SetActive(true);
        paused = true;
        endGame = true;
        // timeLapse / 60 is integer division, so the score counts whole minutes, capped at 8.
        float score = (timeLapse / 60);
        if ((timeLapse / 60) > 8)
            score = 8;
        score = 10 - (score );
        // For example, 150 seconds at level 1, stage 5: 2 minutes, 10 - 2 = 8, then 8 * 2 * 1 =
        // 16.
        score = score * Mathf.Pow(2 ,level) * (stage / 5f);
        // Zero stars makes setscore play the three unstar states.
        starCount = 0;

        // setscore only shows the score after its waits; the saves below happen in this same call.
        StartCoroutine(setscore(scoreLose, score, losePanel));
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") + PlayerPrefs.GetInt("coinLevel"));
        PlayerPrefs.SetInt("diamond", PlayerPrefs.GetInt("diamond") + PlayerPrefs.GetInt("diamondLevel"));



        
        score = score + PlayerPrefs.GetFloat("xp");
        // Each pass spends XPlevel * 1000 and raises XPlevel by one, so each level costs more. For
        // example, a stored xp of 900 plus 300 at XPlevel 1 gives 1200, which leaves 200 at
        // XPlevel 2, where 2000 is needed next.
        while (score >= PlayerPrefs.GetInt("XPlevel") * 1000)
        {
            score = score - PlayerPrefs.GetInt("XPlevel") * 1000;

            PlayerPrefs.SetInt("XPlevel", PlayerPrefs.GetInt("XPlevel") + 1);
        }
        PlayerPrefs.SetFloat("xp", score);

        //calculate achievement (fail)
        PlayerPrefs.SetInt("Ac_Fail", PlayerPrefs.GetInt("Ac_Fail") + 1);
        // Level 1, stage 1 is the only case that sets this flag.
        if (stage == 1 && level == 1)
        {
            PlayerPrefs.SetInt("Ac_FailOnTutorial", 1);
        }
    }

    public void gameWin()
    {
        clip.PlayOneShot(winClip);
        winPanel.SetActive(true);
        paused = true;
        endGame = true;
        float score = timeLapse / 60;
        if ((timeLapse / 60) > 8)
            score = 8;
        // The time part is scaled by the share of traffic left. For example, 180 seconds with
        // traffic 20 of 100 gives (10 - 3) * 0.8 = 5.6.
        score = (10 - (score)) * ((trafficMax-traffic)/trafficMax);
        print(score);
        // For example, level 1 stage 3 gives a bonus of 1.8; the cap of 4.5 holds from level 3 on.
        float bonus = level * 1.5f + stage / 10f;
        if (bonus > 4.5f)
            bonus = 4.5f;

        // With a bonus of 1.8, 3 stars need 5.8 and 2 stars need 3.3, so 5.6 earns 2; a win always
        // earns at least 1.
        if (score >= (4+bonus))
        {
            starCount = 3;
        }else if(score >= (1.5f+bonus))
        {
            starCount = 2;
        }
        else
        {
            starCount = 1;
        }
        // For example, 5.6 at level 1 stage 3 becomes 5.6 * 5 * 3 = 84; this value is both shown
        // and added to xp.
        score = score * Mathf.Pow(5, level) * stage;
        StartCoroutine(setscore(scoreWin, score , winPanel));
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") + PlayerPrefs.GetInt("coinLevel"));
        PlayerPrefs.SetInt("diamond", PlayerPrefs.GetInt("diamond") + PlayerPrefs.GetInt("diamondLevel"));



        //level
        score = score + PlayerPrefs.GetFloat("xp");
        while(score >= PlayerPrefs.GetInt("XPlevel") * 1000)
        {
            score = score - PlayerPrefs.GetInt("XPlevel") * 1000;

            PlayerPrefs.SetInt("XPlevel", PlayerPrefs.GetInt("XPlevel") + 1);
        }
        PlayerPrefs.SetFloat("xp", score);


        //Save
        string starKey = "star" + level.ToString() + "_" + stage.ToString();
        int nextStage = stage + 1;
        int nextLevel = level;
        // After stage 18 the next stage is stage 1 of the next level, and districtUnlocked only
        // ever rises.
        if(nextStage >18)
        {
            nextStage = 1;
            nextLevel++;
            print(nextLevel);
            if(PlayerPrefs.GetInt("districtUnlocked") < nextLevel)
            {
                PlayerPrefs.SetInt("districtUnlocked", nextLevel);
            }
        }
        string nextStarKey = "star" + nextLevel.ToString() + "_" + nextStage.ToString();
        //calculate achievement (reach stage)
        int prevStar = PlayerPrefs.GetInt(starKey);
        // Only a stored 0 counts as a first clear for Ac_ReachStage.
        if(prevStar == 0)
        {
            PlayerPrefs.SetInt("Ac_ReachStage", PlayerPrefs.GetInt("Ac_ReachStage") + 1);
        }
        // Only a better result is kept, and Ac_TotalStar gains the difference; for example, 1
        // stored and 3 earned adds 2. A stored 4 is never replaced, since starCount is at most 3.
        if (prevStar < starCount)
        {

            PlayerPrefs.SetInt(starKey, starCount);
            //Calculate achievement (total star)
            PlayerPrefs.SetInt("Ac_TotalStar", PlayerPrefs.GetInt("Ac_TotalStar")+ starCount - prevStar);
            
        }
        // If the next stage still holds the seeded 4, it is set to 0; any other value, including
        // earned stars, stays.
        if (PlayerPrefs.GetInt(nextStarKey) == 4)
        {
            PlayerPrefs.SetInt(nextStarKey, 0);
        }
    }
    /// <summary>
    /// Waits 0.5 s and hands val to the counter, then waits 1.6 s and plays three star or unstar
    /// states and a button state, 0.5 s apart; each star count uses its own button state name.
    /// </summary>
    IEnumerator setscore(GameObject score, float val, GameObject panel)
    {
        yield return new WaitForSeconds(0.5f);
        clip.PlayOneShot(scoreIncreased);
        score.GetComponent<counterIncreaseNumber>().value = val;
        yield return new WaitForSeconds(1.6f);
        clip.PlayOneShot(star);
        if (starCount == 3)
        {
            
            panel.GetComponent<Animator>().Play("WinAnimator - star1");
            yield return new WaitForSeconds(0.5f);
            
            panel.GetComponent<Animator>().Play("WinAnimator - star2");
            yield return new WaitForSeconds(0.5f);
            panel.GetComponent<Animator>().Play("WinAnimator - star3");
            yield return new WaitForSeconds(0.5f);
            panel.GetComponent<Animator>().Play("WinAnimator - buttonIn");

        }
        else if (starCount == 2)
        {
            panel.GetComponent<Animator>().Play("WinAnimator - star1");
            yield return new WaitForSeconds(0.5f);
            panel.GetComponent<Animator>().Play("WinAnimator - star2");
            yield return new WaitForSeconds(0.5f);
            panel.GetComponent<Animator>().Play("WinAnimator - unstar3");
            yield return new WaitForSeconds(0.5f);
            panel.GetComponent<Animator>().Play("WinAnimator - buttonIn2");
        }
        else if (starCount == 1)
        {
            
            panel.GetComponent<Animator>().Play("WinAnimator - star1");
            yield return new WaitForSeconds(0.5f);
            panel.GetComponent<Animator>().Play("WinAnimator - unstar2");
            yield return new WaitForSeconds(0.5f);
            panel.GetComponent<Animator>().Play("WinAnimator - unstar3b");
            yield return new WaitForSeconds(0.5f);
            panel.GetComponent<Animator>().Play("WinAnimator - buttonIn1");
        }
        else if (starCount == 0)
        {
            panel.GetComponent<Animator>().Play("WinAnimator - unstar1");
            yield return new WaitForSeconds(0.5f);
            panel.GetComponent<Animator>().Play("WinAnimator - unstar2");
            yield return new WaitForSeconds(0.5f);
            panel.GetComponent<Animator>().Play("WinAnimator - unstar3");
            yield return new WaitForSeconds(0.5f);
            panel.GetComponent<Animator>().Play("WinAnimator - buttonIn");

        }
    }
}
