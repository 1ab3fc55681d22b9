/*
 * Switches between shop tabs. The clicked tab gets the active sprite and its list is shown, while
 * the previous ones are reset. The indicator animates out when leaving tab 0 and back in when
 * returning to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class shopScroll : MonoBehaviour
{
    public GameObject[] tab;
    public GameObject[] listShop;
    public Sprite tabActive;
    public Sprite tabApatis;
    int activeId;

    public GameObject PUIndicator;
    // Start is called before the first frame update
    void Start()
    {
        activeId = 0;
    }

    public void changeTab(int id){
        if (activeId == 0 && id != 0){
            animOut();
        }else if (id == 0){
            animIn();
        }

        // The swap only runs when the clicked tab shows the inactive sprite, so clicking the
        // current tab changes nothing. tab and listShop are indexed in parallel.
        if (tab[id].GetComponent<Image>().sprite == tabApatis){
            tab[id].GetComponent<Image>().sprite = tabActive;
            listShop[id].SetActive(true);

            tab[activeId].GetComponent<Image>().sprite = tabApatis;
            listShop[activeId].SetActive(false);

            activeId = id;
        }
    }

    public void animIn(){
        PUIndicator.GetComponent<Animator>().Play("shopIndicator - in");
    }

    public void animOut(){
        PUIndicator.GetComponent<Animator>().Play("shopIndicator - out");
    }
}
