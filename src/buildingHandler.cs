/*
 * Runs one building that spawns vehicles onto the tile map and has a status that can stop
 * spawning. Each frame it shows the status overlay and the debuff countdown. Unless the map's
 * gameController is paused, it then counts down the power-up timer, ticks the per-slot spawn
 * timers while the status is normal, and calls setter when a slot is due and the car cap allows.
 * setter creates a Unit with a random destination and path, and may switch the building into the
 * power-up state. A debuff status counts down once per second through timeManager and ends the
 * game when it reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class buildingHandler : MonoBehaviour
{
    /// <summary>
    /// Per-slot arrays indexed from 0 to vehicleCount-1: timer counts down to the next spawn,
    /// spawnTime is the value it resets to, and vehicle holds the last car spawned in that slot.
    /// </summary>
    public GameObject[] prefabsVehicle;
    public GameObject[] vehicle;
    public float[] timer;
    public float[] spawnTime;
    /// <summary>
    /// destX and destY are read at the same random index, so they must have the same length.
    /// </summary>
    public int[] destX;
    public int[] destY;
    public int vehicleCount;
    public int homeStatus;
    public int spawnX;
    public int spawnY;
    public int enterX;
    public int enterY;
    public GameObject powerUpOverlay;
    private float timerPU;
    public TileMap map;
    public Sprite[] overlay;
    public GameObject timerObj;
    public GameObject timerText;
    public int debuffTimer;
    private bool beingHandled;

    // Start is called before the first frame update
    void Start()
    {
        if (powerUpOverlay != null)
        {
            powerUpOverlay.SetActive(true);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if (powerUpOverlay != null)
        {
            // homeStatus is used directly as the index, so overlay needs one sprite for each
            // status value.
            powerUpOverlay.GetComponent<SpriteRenderer>().sprite = overlay[homeStatus];
        }
        if (homeStatus > 1)//debuff
        {
            timerObj.SetActive(true);
            // Example: a debuffTimer of 75 is shown as "01:15".
            System.TimeSpan time = System.TimeSpan.FromSeconds(debuffTimer);
            string text = string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds);
            timerText.GetComponent<TextMesh>().text = text;
        }else
        {
            if (timerObj != null)
            {
                timerObj.SetActive(false);
            }
        }
        //0=normal, 1=power up, 2=crime robbery, 3=crime nomark ,4 =crime documented 
        if (!map.GetComponent<gameController>().paused)//tidak pause
        {
            //cek power up
            if (timerPU > 0)//cek power up
            {
                timerPU -= Time.deltaTime;
            }
            else if (timerPU <= 0 && homeStatus == 1)//jika habis schema ini
            {
                homeStatus = 0;
            }

            if (homeStatus == 0)//schema ini normal, yg lain sudah di halt di update
            {
                //cek spawn
                for (int i = 0; i < vehicleCount; i++)
                {
                    if (timer[i] > 0)
                    {
                        if (map.GetComponent<gameController>().freezePU)
                        {
                            // While the freeze power-up is active, timers run at a quarter of
                            // normal speed: a 6 second spawnTime takes 24 seconds.
                            timer[i] -= Time.deltaTime / 4;
                        }
                        else
                        {
                            timer[i] -= Time.deltaTime;
                        }
                    }
                    else
                    {
                        //limiter
                        GameObject[] allNormalCar = GameObject.FindGameObjectsWithTag("normalCar");
                        // A due slot stays at or below zero and retries every frame until the
                        // number of objects tagged normalCar falls below maxCar.
                        if (map.GetComponent<gameController>().maxCar > allNormalCar.Length)
                        {
                            setter(i);
                        }
                    }
                }
            }

            //debuff
            if (homeStatus > 1)
            {
                // When the timer reaches zero, gameLose is called on every unpaused frame for as
                // long as the status stays above 1.
                if (debuffTimer <= 0)
                {
                    map.GetComponent<gameController>().gameLose();
                }
                // beingHandled allows only one coroutine at a time, so the timer drops by exactly
                // one each second.
                if (!beingHandled)
                {
                    StartCoroutine(timeManager());
                }
            }

        }
    }
    private IEnumerator timeManager()
    {
        beingHandled = true;
        yield return new WaitForSeconds(1);
        // Pause is checked after the wait, so a second that ends during a pause is not counted.
        if (!map.GetComponent<gameController>().paused)
        {
            debuffTimer--;
        }
        beingHandled = false;
    }
    private void OnMouseDown()
    {
        // use as power up
        if (map.GetComponent<gameController>().powerUpClickedID == 2)
        {
            // Clicking while power-up 2 is selected sets status 1 for 5 seconds, clears the
            // selection, spends one PU2 and counts the use in Ac_PowerUpUsed. A building already
            // in status 1 ignores the click, but a click on a debuffed building replaces the
            // debuff.
            if (homeStatus != 1 && PlayerPrefs.GetInt("PU2") > 0)//belum aktive, benar powerup, dan punya power up
            {
                homeStatus = 1;
                timerPU = 5;
                map.GetComponent<gameController>().powerUpClickedID = 0;
                PlayerPrefs.SetInt("PU2", PlayerPrefs.GetInt("PU2") - 1);
                PlayerPrefs.SetInt("Ac_PowerUpUsed", PlayerPrefs.GetInt("Ac_PowerUpUsed") + 1);
            }
        }
    }
    private void setter(int i)
    {
        // The timer resets first, so the slot waits a full spawnTime before its next car.
        timer[i] = spawnTime[i];
        //unit
        Vector3 worldPoint = map.TileCoordToWorldCoord(spawnX, spawnY);
        int rand = Random.Range(0, prefabsVehicle.Length);
        vehicle[i] = Instantiate(prefabsVehicle[rand], worldPoint, Quaternion.identity);
        vehicle[i].transform.SetParent(this.transform);
        int randDest = Random.Range(0, destX.Length); //random dest
        vehicle[i].GetComponent<Unit>().destX = destX[randDest];
        vehicle[i].GetComponent<Unit>().destY = destY[randDest];
        vehicle[i].GetComponent<Unit>().tileX = spawnX;
        vehicle[i].GetComponent<Unit>().tileY = spawnY;
        vehicle[i].GetComponent<Unit>().idInParent = i;
        vehicle[i].GetComponent<Unit>().map = map;
        vehicle[i].GetComponent<Unit>().parent = this.gameObject;
        // generatePath is called only after the spawn tile, destination, map and parent have been
        // assigned.
        vehicle[i].GetComponent<Unit>().generatePath();
        if(vehicle[i].GetComponent<Unit>().colorCar == "red")
        {
            int redLvl = PlayerPrefs.GetInt("redCar");
            int chanceToTrigger;
            float chanceDuration;
            // Every level above 3 uses the last branch.
            if(redLvl == 0) { chanceToTrigger = 50; chanceDuration = 1; }
            else if (redLvl == 1) { chanceToTrigger = 75; chanceDuration = 2; }
            else if (redLvl == 2) { chanceToTrigger = 75; chanceDuration = 5; }
            else if (redLvl == 3) { chanceToTrigger = 75; chanceDuration = 15; }
            else { chanceToTrigger = 100; chanceDuration = 40; }

            // Random.Range with int arguments returns 0 to 99, so the test passes for 51 of 100
            // values at chance 50 and always passes at 100. The status 0 check means a second red
            // car spawned in the same frame's loop does not restart timerPU.
            if (Random.Range(0, 100) <= chanceToTrigger && homeStatus == 0)
            {
                homeStatus = 1;
                timerPU = chanceDuration;
            }
        }
    }

}
