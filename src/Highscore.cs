using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Highscore : MonoBehaviour
{
    //refers to dreamlo's private and public codes
    //it is what lets us add and retrieve the high scores from our leaderboard
    const string privateCode = "YOUR_DREAMLO_PRIVATE_CODE";
    const string publicCode = "YOUR_DREAMLO_PUBLIC_CODE";

    //web locates where the code is hosted at just like a txt file
    const string webURL = "http://dreamlo.com/lb/";

    public GameObject hsItemPrefab;
    public GameObject panel;
    public highscoreItem botScore;
    public GameObject loadingText;
    public Scrollbar scrollbar;
    public bool upScrollbar;

    void Awake()
    {
        upScrollbar = false;
        int realScore
            = PlayerPrefs.GetInt("XPlevel") * (PlayerPrefs.GetInt("XPlevel")-1) * 500 + (int)(PlayerPrefs.GetFloat("xp"));
        AddNewHighScore(PlayerPrefs.GetString("nameID"),PlayerPrefs.GetString("name"), realScore);
    }
    private void Update()
    {
        float number = (int)(scrollbar.value * 10 + 0.5);
        number = number / 10;
        if (!upScrollbar && number == 0.5f)
        {
            scrollbar.value = 1;
            upScrollbar = true;
        }
    }
    //use this to submit a new highscore
    public void AddNewHighScore(string userID,string username, int score)
    {
        StartCoroutine(UploadNewHighscore(userID, username, score));
    }

    //initiates the uploading process
    IEnumerator UploadNewHighscore(string userID,string username, int score)
    {
        userID = userID.Replace("/", "_");
        userID = userID.Replace(" ", "_");
        userID = userID.Replace(":", "_");
        //this is where you launch the website URL, private code, and the name and score
        WWW www = new WWW(webURL + privateCode + "/add/" + userID + "/" + score + "/"+PlayerPrefs.GetInt("ava")+"/"+ WWW.EscapeURL(username));
        yield return www;

        //once the upload is done if there's no errors then we're good, otherwise we need to know what went wrong
        if (string.IsNullOrEmpty(www.error))
        {
            print("upload success");
        }
        else
        {
            print("error uploading" + www.error);
        }

        DownloadTheHighScore();
    }
    public void DownloadTheHighScore()
    {
        StartCoroutine("DownloadHighscore");
    }

    //initiates the download of the highscores
    IEnumerator DownloadHighscore()
    {
        WWW www = new WWW(webURL + publicCode + "/pipe/");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            FormatHighscores(www.text);
        }
        else
        {
            print("error downloading" + www.error);
        }
    }
    void FormatHighscores(string textStream)
    {
        string[] entries = textStream.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        loadingText.SetActive(false);
        for (int i = 0; i < entries.Length; i++)
        {
            string[] entryInfo = entries[i].Split(new char[] { '|' });
            string username = entryInfo[3];
            int score = int.Parse(entryInfo[1]);
            GameObject nObject = Instantiate(hsItemPrefab, panel.transform.position, Quaternion.identity);
            nObject.transform.parent = panel.transform;
            nObject.transform.localScale = new Vector3(1,1,1);
            highscoreItem item = nObject.GetComponent<highscoreItem>();
            
            item.rankTextValue = i + 1;
            if(i > 3)
            item.rankIndex = 3;
            else
                item.rankIndex = i;

            item.avaIndex = int.Parse(entryInfo[2]);
            item.nameValue = entryInfo[3];
            item.scoreValue = int.Parse(entryInfo[1]);
            item.refreshData();

            string realUID =(PlayerPrefs.GetString("nameID")).Replace("/", "_");
            realUID = realUID.Replace(" ", "_");
            realUID = realUID.Replace(":", "_");

            if (entryInfo[0] == realUID)
            {
                botScore.rankTextValue = i+1;
                if (i > 3)
                    botScore.rankIndex = 3;
                else
                    botScore.rankIndex = i;
                botScore.avaIndex = int.Parse(entryInfo[2]);
                botScore.nameValue = entryInfo[3];
                botScore.scoreValue = int.Parse(entryInfo[1]);
                botScore.refreshData();
            }
                
        }
       
    }
}
