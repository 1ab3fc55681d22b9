/*
 * Counts a timer down on each unpaused frame; when it runs out, it picks a random home whose
 * homeStatus is 0, sets its debuffTimer and marks it on fire or without water, then rolls a new
 * wait; while no home is at 0 it waits for one. Homes are gathered once in Start, so homes tagged
 * later are never picked.
 */
using UnityEngine;

public class debuffContoller : MonoBehaviour
{
    public int duration; 
    public float timer; 
    public float timeToDebuff; // how long between debuffs (should be less than duration normally)
    public TileMap map; // should be set, magical is gamecontroller which decides the map

    private GameObject[] homes;

    void Start()
    {
        homes = GameObject.FindGameObjectsWithTag("normalBuilding");
    }

    void Update()
    {
        if(map.GetComponent<gameController>().paused) return;
        if(timer > 0) {
            timer -= Time.deltaTime;
            return;
        }
        else if(timer <= 0) {
            // With no home at status 0 there is none to pick; the next frame tries again.
            if(!System.Array.Exists(homes, h => h.GetComponent<buildingHandler>().homeStatus == 0)) return;
            int location = UnityEngine.Random.Range(0, homes.Length);
            int badEventType = UnityEngine.Random.Range(0, 2); // 0 is fire, 1 is water
            // Stages below 9 force water and stage 9 forces fire, so only later stages keep the
            // random pick.
            if(map.GetComponent<gameController>().stage < 9) badEventType = 1; // no houses are burning down yet
            if(map.GetComponent<gameController>().stage == 9) badEventType = 0; // not enough long pipes for more fires

            while(homes[location].GetComponent<buildingHandler>().homeStatus != 0) {
                location = UnityEngine.Random.Range(0, homes.Length);
            }

            superBuildingHandler.badBuilding = homes[location];

            homes[location].GetComponent<buildingHandler>().debuffTimer = duration; // debuff timer (either toggles water or fire on screens and in group counter)
            // The next wait falls between timeToDebuff minus 20 and timeToDebuff, plus 30 for
            // water, so 60 gives 40 to 60 for fire or 70 to 90 for water.
            homes[location].GetComponent<buildingHandler>().homeStatus = 2 + badEventType; // homeStatus 
                // (0: good status, 1: some sort of bad effect but no debuff, 2: house on fire (bad effect + debuff), 3: no water to given building (bad effect + debuff) 
            timer = UnityEngine.Random.Range(timeToDebuff - 20, timeToDebuff) + badEventType * 30; // 20s buffer for random events
        }
    }
}
