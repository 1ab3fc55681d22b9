/*
 * Maps xp against 1000 × XPlevel onto a half-to-full fill; xp 500 at XPlevel 1 gives 0.75.
 */
using UnityEngine;
using UnityEngine.UI;

public class xpBarHandler : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        GetComponent<Image>().fillAmount = scale(PlayerPrefs.GetFloat("xp"), 1000*PlayerPrefs.GetInt("XPlevel"));
    }

    private float scale(float amount, float max)
    {
        return (((amount / max) / 2) + 0.5f);
    }
}
