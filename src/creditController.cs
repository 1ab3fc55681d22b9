/*
 * Records the credits as opened in Ac_OpenCredit and scrolls this object upward at 50 local units
 * per second.
 */
using UnityEngine;

public class creditController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.SetInt("Ac_OpenCredit",1);
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.localPosition;
        pos.y += Time.deltaTime * 50;
        transform.localPosition = pos;
    }
}
