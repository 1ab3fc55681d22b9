using UnityEngine;
using UnityEngine.SceneManagement;

public class districtController : MonoBehaviour
{
    public int sliderID;
    public ScrollSnapRect id;
    public GameObject selectBtn;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        sliderID = id._currentPage + 1;

        if(sliderID > PlayerPrefs.GetInt("districtUnlocked"))
        {
            selectBtn.SetActive(false);
        }else
        {
            selectBtn.SetActive(true);
        }
    }
    public void clickSelect()
    {
        string lName = "Level" + sliderID.ToString();
        SceneManager.LoadScene(lName);
    }
}
