/*
 * Drives one achievement row. Start fills in the star, title, description and reward texts. Update
 * redraws the progress from the PlayerPrefs counter named by playerPrefName, and the claim button
 * from the record string stored under that name plus 'STR'. claimBtn marks a tier as done, adds
 * the coin and diamond rewards, turns experience into levels and counts the claim toward
 * Ac_GetAchievement.
 */
using UnityEngine;
using UnityEngine.UI;

public class achievementHandler : MonoBehaviour
{
    //mengatur bintang, judul, desc
    public Sprite star;
    public int idAc;//0 masih belum 
    public GameObject objStar;
    public string judul;
    public GameObject objJudul;
    public string Desc;
    public GameObject objDesc;

    // data playerpref untuk syarat
    public string playerPrefName;
    private int got;
    public int need;
    public GameObject objText;
    public GameObject objBar;

    //mengatur hadiah
    public int coin;
    public GameObject objCoin;
    public int diamond;
    public GameObject objDiamond;
    public int XP;
    public GameObject objXP;

    // button claim
    private int claim;
    public GameObject ObjClaim;
    public Sprite[] claimSprite;
    // Start is called before the first frame update
    void Start()
    {
        objStar.GetComponent<Image>().sprite = star;
        objJudul.GetComponent<Text>().text = judul;
        objDesc.GetComponent<Text>().text = Desc;
        objCoin.GetComponent<Text>().text = coin.ToString();
        objDiamond.GetComponent<Text>().text = diamond.ToString();
        objXP.GetComponent<Text>().text = XP.ToString();
    }

    void Update()
    {
        // Progress is capped at need, so the text never goes past, for example, 5/5 and the bar
        // never goes past full.
        if (PlayerPrefs.GetInt(playerPrefName) < need)
        {
            got = PlayerPrefs.GetInt(playerPrefName);
        }
        else
        {
            got = need;
        }
        objText.GetComponent<Text>().text = got.ToString() + "/" + need.ToString();
        objBar.GetComponent<Image>().fillAmount = (float)got / need;

        string[] record = PlayerPrefs.GetString(playerPrefName + "STR").Split('|');
        ObjClaim.GetComponent<Button>().enabled = false;
        // claim selects the button sprite: 0 means not yet reached, 1 means claimable (the only
        // state with the button enabled), and 2 means already claimed.
        if (record[idAc] == "done")
        {
            claim = 2;
        }
        else if(got < need)
        {
            claim = 0;
        }
        else
        {
            claim = 1;
            ObjClaim.GetComponent<Button>().enabled = true;
        }
        ObjClaim.GetComponent<Image>().sprite = claimSprite[claim];
    }
    public void claimBtn(int id)
    {
        string[] record = PlayerPrefs.GetString(playerPrefName + "STR").Split('|');
        record[id] = "done";
        // Only four fields are rebuilt, so the record must already hold at least four.
        PlayerPrefs.SetString(playerPrefName + "STR", record[0] + "|" + record[1] + "|" + record[2] + "|" + record[3]);
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") + coin);
        PlayerPrefs.SetInt("diamond", PlayerPrefs.GetInt("diamond") + diamond);

        // Experience beyond the level cost rolls over. Example: with 800 stored, a 500 reward and
        // XPlevel 1, the total of 1300 meets the cost of 1000, leaving 300 at level 2, where the
        // cost becomes 2000.
        float xpPlus = PlayerPrefs.GetFloat("xp") + XP;
        while (xpPlus >= PlayerPrefs.GetInt("XPlevel") * 1000)
        {
            xpPlus -= PlayerPrefs.GetInt("XPlevel") * 1000;
            PlayerPrefs.SetInt("XPlevel", PlayerPrefs.GetInt("XPlevel") + 1);
        }
        PlayerPrefs.SetFloat("xp", xpPlus);

        PlayerPrefs.SetInt("Ac_GetAchievement", PlayerPrefs.GetInt("Ac_GetAchievement") + 1);
    }

}
