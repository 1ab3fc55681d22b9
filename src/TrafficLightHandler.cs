/*
 * Cycles a crossroad's lights so that at most one is not red. The active light stays green for its
 * TLOnTime entry, yellow for 2 seconds and red for 0.75 seconds, then the next index turns green.
 * Each state is pushed into the active TrafficLightButton, and changeTo lets a click jump the
 * cycle to any light.
 */
using UnityEngine;

public class TrafficLightHandler : MonoBehaviour
{
    public int TLCount;
    public GameObject[] TL;
    public float[] TLOnTime;
    public float TLtimer;
    public int TLActiveID;
    private string currentLight;
    public bool broken;

    private float yellowDelay = 2f;
    private float redDelay = 0.75f;

    void Start()
    {
        broken = false;
        currentLight = "red";
    }

    void Update()
    {

        if (TLtimer > 0)
        {
            TLtimer -= Time.deltaTime;
        }
        else if (currentLight == "green")
        {
            currentLight = "yellow";
            TLtimer = yellowDelay;
            TL[TLActiveID].GetComponent<TrafficLightButton>().currentLight = currentLight;
        }
        else if (currentLight == "yellow")
        {
            currentLight = "red";
            TLtimer = redDelay;
            TL[TLActiveID].GetComponent<TrafficLightButton>().currentLight = currentLight;
        }
        else if (currentLight == "red")
        {
            currentLight = "green";
            // Wraps after the last light, e.g. index 2 of TLCount 3 goes to 0.
            TLActiveID++;
            if (TLActiveID >= TLCount)
            {
                TLActiveID = 0;
            }
            TLtimer = TLOnTime[TLActiveID];
            TL[TLActiveID].GetComponent<TrafficLightButton>().currentLight = currentLight;
        }
    }

    public void changeTo(int id)
    {
        // The old light turns red at once, skipping yellow; id must index both TL and TLOnTime.
        TL[TLActiveID].GetComponent<TrafficLightButton>().currentLight = "red";
        TLActiveID = id;
        currentLight = "green";
        TLtimer = TLOnTime[TLActiveID];
        TL[TLActiveID].GetComponent<TrafficLightButton>().currentLight = currentLight;
    }

}
