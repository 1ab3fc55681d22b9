/*
 * Holds one leaderboard row's values: Highscore sets the fields, then refreshData copies them to
 * the row's images and texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class highscoreItem : MonoBehaviour
{
    public GameObject rank;
    public GameObject rankText;
    public int rankTextValue;
    public int rankIndex;
    public Sprite[] rankIcon;
    public GameObject ava;
    public int avaIndex;
    public Sprite[] avaIcon;
    public string nameValue;
    public GameObject names;
    public int scoreValue;
    public GameObject score;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// rankIndex and avaIndex index the sprite arrays, so Highscore's cap of rankIndex at 3 needs
    /// at least four rank icons.
    /// </summary>
    public void refreshData()
    {
        rank.GetComponent<Image>().sprite = rankIcon[rankIndex];
        ava.GetComponent<Image>().sprite = avaIcon[avaIndex];
        rankText.GetComponent<Text>().text = rankTextValue.ToString();
        names.GetComponent<Text>().text = nameValue;
        score.GetComponent<Text>().text = scoreValue.ToString();
    }
}
