/*
 * Shows one shop item in the UI and runs its purchase through a confirmation panel, with balances
 * and owned amounts kept in PlayerPrefs. Start fills in the name, picture and glow and shows the
 * payment button. When carShop is set, Update reads the car's level every frame and from it picks
 * the picture, the currency and the price. buyShop opens the panel, checks the balance and wires
 * the panel buttons to buyShopConfirm, which pays, grants the item and closes the panel through
 * down.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopHandler : MonoBehaviour
{
    public string itemName;
    public GameObject objItemName;
    public Sprite sprite;
    public GameObject objSprite;
    public bool glow;
    public GameObject objGlow;
    public string paymentType;
    private int paymentTypeID;
    public GameObject objpayBtnCoin;
    public GameObject objpayBtnDiamond;
    public GameObject objpayBtnMax;
    public string paymentAmount;
    public int paymentAmountInt;
    public GameObject objpayAmountCoin;
    public GameObject objpayAmountDiamond;
    public string playerprefName;
    public int surplus;
    public GameObject buyPanel;
    public GameObject buyPanelText;
    public GameObject buttonYes;
    public GameObject buttonNo;
    public GameObject buttonOk;
    public AudioClip clipClick;
    public AudioClip clipBuy;
    public GameObject particleEffect;

    public bool carShop;
    public string carColor;
    public Sprite[] carSprite;
    public int[] paymentAmountIntCar;

    // Start is called before the first frame update
    void Start()
    {
        objItemName.GetComponent<Text>().text = itemName;
        objSprite.GetComponent<Image>().sprite = sprite;
        objGlow.SetActive(glow);

        // Start only activates a button for "coin" or "diamond"; any other value activates
        // neither.
        if (paymentType == "coin"){
            objpayBtnCoin.SetActive(true);
        }else if (paymentType == "diamond"){
            objpayBtnDiamond.SetActive(true);
        }
        // Both amount labels get the same text, since only the active button's label is seen.
        objpayAmountCoin.GetComponent<Text>().text = paymentAmount;
        objpayAmountDiamond.GetComponent<Text>().text = paymentAmount;
    }

    // Update is called once per frame
    void Update()
    {
        // The level is read from the key carColor + "Car", so a carColor of "Red" reads "RedCar".
        // It indexes both carSprite and paymentAmountIntCar, so each needs at least carLevel + 1
        // entries. Levels 0 to 2 cost coins, level 3 costs diamonds, and higher levels show the
        // max button.
        if (carShop == true){
            int carLevel = PlayerPrefs.GetInt(carColor + "Car");
            objSprite.GetComponent<Image>().sprite = carSprite[(carLevel)];
            if(carLevel == 3){
                objpayBtnCoin.SetActive(false);
                objpayBtnDiamond.SetActive(true);
                paymentType = "diamond";
            }else if(carLevel < 3){
                objpayBtnCoin.SetActive(true);
                objpayBtnDiamond.SetActive(false);
                paymentType = "coin";
            }else if(carLevel > 3){
                objpayBtnCoin.SetActive(false);
                objpayBtnDiamond.SetActive(false);
                objpayBtnMax.SetActive(true);
            }
            // The price is refreshed every frame, so after an upgrade the labels show the next
            // level's price.
            paymentAmount = paymentAmountIntCar[carLevel].ToString();
            paymentAmountInt = paymentAmountIntCar[carLevel];
            objpayAmountCoin.GetComponent<Text>().text = paymentAmount;
            objpayAmountDiamond.GetComponent<Text>().text = paymentAmount;
        }
    }

    public void buyShop(){
        buyPanel.SetActive(true);
        // The balance is stored under a key equal to paymentType. For example, a balance of 120
        // against a price of 150 shows the shortage message with only the OK button.
        if (PlayerPrefs.GetInt(paymentType) < paymentAmountInt){
            buyPanelText.GetComponent<Text>().text = "not enought " + paymentType;
            buttonOk.SetActive(true);
            // Old listeners are removed first so that opening the panel again does not stack
            // handlers and run buyShopConfirm more than once per click.
            buttonOk.GetComponent<Button>().onClick.RemoveAllListeners();
            buttonOk.GetComponent<Button>().onClick.AddListener(()=> buyShopConfirm(false));
        }else{
            buttonNo.SetActive(true);
            buttonYes.SetActive(true);
            buyPanelText.GetComponent<Text>().text = "Are You sure want to buy : " + itemName;
            buttonYes.GetComponent<Button>().onClick.RemoveAllListeners();
            buttonNo.GetComponent<Button>().onClick.RemoveAllListeners();
            buttonYes.GetComponent<Button>().onClick.AddListener(()=> buyShopConfirm(true));
            buttonNo.GetComponent<Button>().onClick.AddListener(()=> buyShopConfirm(false));
        }
    }

    public void buyShopConfirm(bool confirmation){
        if (confirmation == true){
                // The price is deducted from the chosen currency and also added to the
                // Ac_MoneySpent total, whatever the currency.
                PlayerPrefs.SetInt(paymentType, (PlayerPrefs.GetInt(paymentType) - paymentAmountInt));
                PlayerPrefs.SetInt("Ac_MoneySpent", (PlayerPrefs.GetInt("Ac_MoneySpent") + paymentAmountInt));
                if (carShop == true){
                    PlayerPrefs.SetInt("Ac_UpgradedCar", (PlayerPrefs.GetInt("Ac_UpgradedCar") + 1));
                }
                // surplus is added to the item's own key, so with a surplus of 1 a stored value of
                // 2 becomes 3.
                PlayerPrefs.SetInt(playerprefName, (PlayerPrefs.GetInt(playerprefName) + surplus));
                particleEffect.GetComponent<ParticleSystem>().Play();
                GetComponent<AudioSource>().PlayOneShot(clipBuy);
        }else{
            GetComponent<AudioSource>().PlayOneShot(clipClick);
        }
        // Both branches end by closing the panel.
        down();
    }

    /// <summary>
    /// All three buttons are hidden so that the next buyShop shows only the buttons it activates.
    /// </summary>
    public void down(){
        buttonNo.SetActive(false);
        buttonOk.SetActive(false);
        buttonYes.SetActive(false);
        buyPanel.SetActive(false);
    }

    
}
