/*
 * On start, reads the upgrade level saved under colour plus "Car" and shows level+1 with the
 * matching description and sprite. For example, red at level 2 shows "3", text[2] and
 * carSprite[2].
 */
using UnityEngine;
using UnityEngine.UI;

public class carpediaHandler : MonoBehaviour
{
    public Sprite[] carSprite;
    public string colour;
    public string[] text;

    public Image car;
    public Text desc;
    public Text level;

    // Start is called before the first frame update
    void Start()
    {
        level.text = (PlayerPrefs.GetInt(colour + "Car") + 1).ToString();
        desc.text = text[PlayerPrefs.GetInt(colour + "Car")];
        car.sprite = carSprite[PlayerPrefs.GetInt(colour + "Car")];
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
