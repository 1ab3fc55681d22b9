/*
 * Moves one vehicle along currentPath a tile at a time: each unpaused frame it either steps toward
 * its target tile or, when blocked by an occupant, adds traffic and loses happiness. On reaching a
 * tile, AdvancePathing picks the next one and the vehicle rolls chances, set by colorCar and its
 * level in PlayerPrefs, for invisibility, dropped coins, diamonds or items, mogok and
 * acceleration. It shares map nodes with the traffic lights through occupied and booked, claiming
 * the target node while moving and freeing the previous one. The final node pays coins and
 * happiness to the gameController and destroys the vehicle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class Unit : MonoBehaviour
{
    //tampung posisi tile sebelumnya
    private int prevTileX;
    /// <summary>
    /// Previous tile, released once the vehicle is 0.4 units past it; -1 from Start means none yet,
    /// so the release check is skipped.
    /// </summary>
    private int prevTileY;

    //current tile kendaraan sekarang
    public int tileX;
    /// <summary>
    /// The tile being driven toward; AdvancePathing replaces it with currentPath[1] on each
    /// arrival.
    /// </summary>
    public int tileY;

    //tile kendaraan tujuan
    public int destX;
    public int destY;

    //kecepatan berjalan kendaraan & tingkat-tingkatannya
    private float moveSpeed;
    /// <summary>
    /// Upper bound of the random traffic added per thirtieth of a second blocked; pink vehicles
    /// overwrite it by level in Start.
    /// </summary>
    public float unpatience;
    /// <summary>
    /// Upper bound of happiness gained per thirtieth of a second moving; half of it bounds the loss
    /// per thirtieth of a second blocked, and green vehicles overwrite it by level.
    /// </summary>
    public float friendliness;

    //referensi pada tilemap
    public TileMap map;
    public GameObject parent;
    public int idInParent;

    //untuk menampung nilai koin yang didapat kendaraan
    private int coinmin;
    /// <summary>
    /// Payout bounds for Random.Range, whose int maximum is exclusive; filled from the colorCar
    /// level in Start.
    /// </summary>
    private int coinmax;

    //barisan gambar kendaraan
    public Sprite[] spritesCarLv1;
    public Sprite[] spritesCarLv2;
    public Sprite[] spritesCarLv3;
    public Sprite[] spritesCarLv4;
    public Sprite[] spritesCarLv5;
    /// <summary>
    /// Four facing sprites picked in Turn: 0 for a target up-right, 1 down-left, 2 up-left, 3
    /// down-right.
    /// </summary>
    private Sprite[] sprite;

    public bool invisible;
    public GameObject invisibleEffect;
    /// <summary>
    /// Number of overlapping unsaveZone triggers, plus one for the first 1.5 seconds; drops, mogok
    /// and acceleration rolls only happen at zero.
    /// </summary>
    public int onUnSaveZone;

    /// <summary>
    /// While above zero the vehicle cannot move; each click on it subtracts one.
    /// </summary>
    public int mogok;
    public float mogokRate;
    public GameObject mogokEffect;
    public AudioClip mogokClip;
    public GameObject nabrakEffect;
    public AudioClip nabrakClip;

    public bool accelerate;
    public float accRate;
    public GameObject acceleratingEffect;
    public AudioClip accClip;
    public AudioClip busClip;
    public AudioClip ambulanceClip;

    private float happiness;
    private float traffic;

    public AudioClip PU1;
    public List<Node> currentPath;

    public string colorCar;
    private int carLevel;

    public GameObject diamondPrefab;
    public GameObject coinPrefab;
    public GameObject PU4Prefab;
    public GameObject sampahPrefab;

    [SerializeField] bool truckDump;
    [SerializeField] bool bus;
    /// <summary>
    /// Keeps the bus clip to a single play, the first time a bus stop slows this vehicle.
    /// </summary>
    private bool busIn;
    [SerializeField] bool firetruck;
    [SerializeField] bool ambulance;
    public GameObject buildingGoals;

    void Start()
    {
        happiness = 0f;
        traffic = 0f;
        prevTileX = -1;
        prevTileY = -1;
        moveSpeed = 0.45f;

        // The extra count keeps zone-gated events off until timeManager removes it 1.5 seconds
        // later.
        onUnSaveZone++;
        StartCoroutine(timeManager());

        coinmin = PlayerPrefs.GetInt(colorCar + "Car");
        // Example: level 2 gives coinmin 2 and coinmax (2+1)*3-2 = 7, so a payout of 2 to 6; level
        // 0 gives 0 and 1, so always 0.
        coinmax = (PlayerPrefs.GetInt(colorCar + "Car") + 1) * 3 - 2;

        mogok = 0;
        invisible = false;

        // Higher green levels raise friendliness; any level outside 0 to 3 takes the else value.
        if (colorCar == "green")
        {
            carLevel = PlayerPrefs.GetInt(colorCar + "Car");
            if (carLevel == 0)
            {
                friendliness = 0.055f;
            }
            else if (carLevel == 1)
            {
                friendliness = 0.06f;
            }
            else if (carLevel == 2)
            {
                friendliness = 0.09f;
            }
            else if (carLevel == 3)
            {
                friendliness = 0.1f;
            }
            else
            {
                friendliness = 0.3f;
            }
            
        }

        // Higher pink levels lower unpatience, so blocked frames add less traffic; levels outside
        // 0 to 3 take the else value.
        if(colorCar == "pink")
        {
            carLevel = PlayerPrefs.GetInt(colorCar + "Car");
            if (carLevel == 0)
            {
                unpatience = 0.19f;
            }
            else if (carLevel == 1)
            {
                unpatience = 0.17f;
            }
            else if (carLevel == 2)
            {
                unpatience = 0.125f;
            }
            else if (carLevel == 3)
            {
                unpatience = 0.1f;
            }
            else
            {
                unpatience = 0.02f;
            }

        }
    }

    /// <summary>
    /// Hands this GameObject and the destination to the map; AdvancePathing does nothing while
    /// currentPath is null.
    /// </summary>
    public void generatePath()
    {
        map.GeneratePathTo(destX, destY, gameObject);
    }

    void Update()
    {
        if (invisible)
        {
            Color tmp = GetComponent<SpriteRenderer>().color;
            tmp.a = 0.6f;
            GetComponent<SpriteRenderer>().color = tmp;
            invisibleEffect.SetActive(true);
        }
        if (mogok > 0)
        {
            mogokEffect.SetActive(true);
        }
        else
        {
            mogokEffect.SetActive(false);
        }

        if (accelerate)
        {
            acceleratingEffect.SetActive(true);
        }
        else
        {
            acceleratingEffect.SetActive(false);
        }

        // Returns after refreshing the effects, so paused vehicles still show their state but
        // neither move nor change traffic.
        if (map.GetComponent<gameController>().paused)
        {
            return;
        }


        // Within 0.03 units counts as arrival; AdvancePathing snaps onto the tile and moves the
        // target on, so with a path the rolls below happen once per tile. Destroy is deferred, so
        // after the last tile the rest of this frame still runs.
        if (Vector3.Distance(transform.position, map.TileCoordToWorldCoord(tileX, tileY)) < 0.03f)
        {
            AdvancePathing();
            // Random.Range with ints excludes the maximum, so 0 to 20 of 0 to 99 passes: 21
            // percent per tile.
            if(Random.Range(0, 100) <= 20)
            {
                if (ambulance || firetruck)
                {
                    GetComponent<AudioSource>().PlayOneShot(ambulanceClip);
                }
            }

            if (colorCar == "purple")
            {
                carLevel = PlayerPrefs.GetInt(colorCar + "Car");
                int mulai;
                if (carLevel == 0)
                {
                    mulai = 1;
                }
                else if (carLevel == 1)
                {
                    mulai = 75;
                }
                else if (carLevel == 2)
                {
                    mulai = 300;
                }
                else if (carLevel == 3)
                {
                    mulai = 1050;
                }
                else
                {
                    mulai = 2700;
                }

                // Example: level 0 passes only rolls 0 and 1 of 100000; level 4 passes 2701 of
                // them, about 2.7 percent per tile.
                if (Random.Range(0, 100000) <= mulai)
                {
                    invisible = true;
                    GetComponent<AudioSource>().PlayOneShot(PU1);
                }
            }

            if (colorCar == "yellow")
            {
                if(onUnSaveZone == 0)
                {
                    carLevel = PlayerPrefs.GetInt(colorCar + "Car");
                    int chance;
                    int ammount;
                    if (carLevel == 0)
                    {
                        chance = 100;
                        ammount = 1;
                    }
                    else if (carLevel == 1)
                    {
                        chance = 125;
                        ammount = 2;
                    }
                    else if (carLevel == 2)
                    {
                        chance = 125;
                        ammount = 5;
                    }
                    else if (carLevel == 3)
                    {
                        chance = 125;
                        ammount = 15;
                    }
                    else
                    {
                        chance = 300;
                        ammount = 40;
                    }

                    // Level 0 passes 101 of 1000 rolls, about 10 percent per tile for one coin;
                    // the drop is placed 2 units lower on z than the vehicle.
                    if (Random.Range(0, 1000) <= chance)
                    {
                        Vector3 dropPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z - 2);
                        GameObject droppedCoin = Instantiate(coinPrefab, dropPosition, transform.rotation);
                        droppedCoin.GetComponent<droppedItem>().ammount = ammount;
                    }
                }
            }

            if (colorCar == "sea")
            {
                if (onUnSaveZone == 0)
                {
                    carLevel = PlayerPrefs.GetInt(colorCar + "Car");
                    int chance;
                    int ammount;
                    if (carLevel == 0)
                    {
                        chance = 1;
                        ammount = 1;
                    }
                    else if (carLevel == 1)
                    {
                        chance = 3;
                        ammount = 1;
                    }
                    else if (carLevel == 2)
                    {
                        chance = 7;
                        ammount = 1;
                    }
                    else if (carLevel == 3)
                    {
                        chance = 15;
                        ammount = 2;
                    }
                    else
                    {
                        chance = 45;
                        ammount = 3;
                    }

                    // Level 0 passes 2 of 1000 rolls, level 4 passes 46.
                    if (Random.Range(0, 1000) <= chance)
                    {
                        Vector3 dropPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z - 2);
                        GameObject droppedDiamond = Instantiate(diamondPrefab, dropPosition, transform.rotation);
                        droppedDiamond.GetComponent<droppedItem>().ammount = ammount;
                    }
                }
            }

            if (colorCar == "orange")
            {
                if (onUnSaveZone == 0)
                {
                    carLevel = PlayerPrefs.GetInt(colorCar + "Car");
                    int chance;
                    if (carLevel == 0)
                    {
                        chance = 1 ;
                    }
                    else if (carLevel == 1)
                    {
                        chance = 3;
                    }
                    else if (carLevel == 2)
                    {
                        chance = 7;
                    }
                    else if (carLevel == 3)
                    {
                        chance = 11;
                    }
                    else
                    {
                        chance = 25;
                    }

                    // One PU4Prefab item, from 2 of 1000 rolls at level 0 to 26 at level 4.
                    if (Random.Range(0, 1000) <= chance)
                    {
                        Vector3 dropPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z - 2);
                        GameObject droppedHourglass = Instantiate(PU4Prefab, dropPosition, transform.rotation);
                        droppedHourglass.GetComponent<droppedItem>().ammount = 1;
                    }
                }
            }

            if (truckDump)
            {
                if(onUnSaveZone == 0)
                {
                    int chance = 10;
                    // Passes 11 of 100 rolls; the amount is 1 to 9 since the int maximum is
                    // exclusive.
                    if (Random.Range(0, 100) <= chance)
                    {
                        Vector3 dropPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z - 2);
                        GameObject droppedTrash = Instantiate(sampahPrefab, dropPosition, transform.rotation);
                        droppedTrash.GetComponent<droppedItem>().ammount = Random.Range(1, 10);
                    }
                }
            }

            //ini buat uji pas udah level 2
            if (map.GetComponent<gameController>().level > 1 || map.GetComponent<gameController>().stage >= 8)
            {
                // Only car levels 0 to 2 are eligible, and never inside an unsaveZone or in the
                // first 1.5 seconds.
                if (PlayerPrefs.GetInt(colorCar + "Car") < 3 && onUnSaveZone == 0)
                {
                    // Example: mogokRate 0, car level 1, level 2 and stage 4 give 0+6-1+4+1 = 10,
                    // passing 11 of 1000 rolls per tile.
                    float mogokChance = mogokRate + 6 - PlayerPrefs.GetInt(colorCar + "Car") + map.GetComponent<gameController>().level * 2 + map.GetComponent<gameController>().stage/4;
                    // Fixed overrides: stage 8 of level 1 uses 20, stages below 3 of level 2 use
                    // 0.
                    if (map.GetComponent<gameController>().level == 1 && map.GetComponent<gameController>().stage == 8)
                    {
                        mogokChance = 20;
                    }
                    if (map.GetComponent<gameController>().level == 2 && map.GetComponent<gameController>().stage < 3)
                    {
                        mogokChance = 0;
                    }
                    
                    // Skipped while accelerating or already in mogok, so an existing count is not
                    // replaced.
                    if (Random.Range(0, 1000) <= mogokChance && mogok == 0 && !accelerate)
                    {
                        GetComponent<AudioSource>().PlayOneShot(mogokClip);
                        // Needs 2 to 4 clicks to clear, as the int maximum is exclusive.
                        mogok = Random.Range(2, 5);
                        indicatorMaker.target = gameObject;
                    }
                }
            }

            if (map.GetComponent<gameController>().level > 1 || map.GetComponent<gameController>().stage >= 12)
            {
                // Car levels 0 to 3 are eligible here, one more than for mogok; the chance formula
                // and overrides mirror the mogok ones with accRate and stage 12.
                if (PlayerPrefs.GetInt(colorCar + "Car") < 4 && onUnSaveZone == 0)
                {
                    float accChance = accRate + 6 - PlayerPrefs.GetInt(colorCar + "Car") + map.GetComponent<gameController>().level * 2 + map.GetComponent<gameController>().stage/4;
                    if (map.GetComponent<gameController>().level == 1 && map.GetComponent<gameController>().stage == 12)
                    {
                        accChance = 20;
                    }
                    if (map.GetComponent<gameController>().level == 2 && map.GetComponent<gameController>().stage < 3)
                    {
                        accChance = 0;
                    }

                    if (Random.Range(0, 1000) <= accChance && !accelerate)
                    {
                        GetComponent<AudioSource>().PlayOneShot(accClip);
                        accelerate = true;
                        indicatorMaker.target = gameObject;
                    }
                }
            }
        }

        // Frees the previous tile once 0.4 units away; UnOccupying only clears it if this vehicle
        // still holds it, so a newer claim survives.
        if (prevTileX != -1 && Vector3.Distance(transform.position, map.TileCoordToWorldCoord(prevTileX, prevTileY)) >= 0.4f)
        {
            UnOccupying();
        }

        // Moves if the target node is free and not booked, or this vehicle already claimed it, or
        // it is invisible and ignores both; any mogok stops it. A red light books the node and
        // claims it, so a vehicle waits unless it got there first.
        if (
            ( (map.nodes[tileX, tileY].occupied == null && !map.nodes[tileX, tileY].booked) || 
            map.nodes[tileX, tileY].occupied == this.gameObject || invisible) && mogok == 0
            )
        {
            Move();
        }
        else
        {
            // Only a blocked, unbooked node counts as congestion, so waiting at a red light adds
            // nothing while queueing behind another vehicle does.
            if (!map.nodes[tileX, tileY].booked && map.nodes[tileX, tileY].occupied != null)
            {
                // An accelerating vehicle that hits an occupant crashes: global traffic rises by a
                // tenth of trafficMax and both vehicles get mogok of 3 to 6, ending acceleration.
                if (accelerate)
                {
                    GetComponent<AudioSource>().PlayOneShot(mogokClip);
                    // Offsets the crash effect toward the facing shown by sprite, matching Turn's
                    // index order.
                    if (GetComponent<SpriteRenderer>().sprite == sprite[0]) nabrakEffect.transform.localPosition = new Vector3(0.2307825f, 0.2117276f, -4);
                    if (GetComponent<SpriteRenderer>().sprite == sprite[1]) nabrakEffect.transform.localPosition = new Vector3(-0.2307825f, -0.2117276f, -4);
                    if (GetComponent<SpriteRenderer>().sprite == sprite[2]) nabrakEffect.transform.localPosition = new Vector3(-0.2307825f, 0.2117276f, -4);
                    if (GetComponent<SpriteRenderer>().sprite == sprite[3]) nabrakEffect.transform.localPosition = new Vector3(0.2307825f, -0.2117276f, -4);
                    nabrakEffect.GetComponent<ParticleSystem>().Play();
                    map.GetComponent<gameController>().traffic += map.GetComponent<gameController>().trafficMax / 10;
                    GetComponent<AudioSource>().PlayOneShot(nabrakClip);
                    map.nodes[tileX, tileY].occupied.GetComponent<Unit>().mogok = Random.Range(3, 7);
                    mogok = Random.Range(3, 7);
                    accelerate = false;
                }

                // Random.Range with floats includes both ends; the same amount goes to this
                // vehicle's tally and to the global traffic.
                float tmpTrafficbyUnit = Random.Range(0.01f, unpatience) * 30 * Time.deltaTime;

                traffic += tmpTrafficbyUnit;
                happiness -= Random.Range(0.01f, (friendliness / 2)) * 30 * Time.deltaTime;

                map.GetComponent<gameController>().traffic += tmpTrafficbyUnit;
            }
        }
    }

    /// <summary>
    /// Runs each frame the vehicle may move: adds happiness, sets the facing sprite and steps
    /// toward the target tile.
    /// </summary>
    void Move()
    {
       //hitung happiness
        happiness += Random.Range(0.01f, friendliness) * 30 * Time.deltaTime;
        Turn();
        Vector3 arah = (map.TileCoordToWorldCoord(tileX, tileY) - transform.position).normalized;
        // Base speed is 0.45 units per second, 0.55 while accelerating; a bus on a busStop node
        // loses 0.25, giving 0.2 or 0.3.
        if (accelerate)
        {
            moveSpeed = 0.55f;
        }
        else
        {
            moveSpeed = 0.45f;
        }

        if(bus && map.nodes[tileX, tileY].busStop)
        {
            moveSpeed -= 0.25f;
            if (!busIn)
            {
                GetComponent<AudioSource>().PlayOneShot(busClip);
                busIn = true;
            }
        }

        // The freeze power-up quarters the step, e.g. 0.45 becomes 0.1125 units per second.
        if (map.GetComponent<gameController>().freezePU)
        {
            transform.position += arah * moveSpeed * Time.deltaTime / 4;
        }
        else
        {
            transform.position += arah * moveSpeed * Time.deltaTime;
        }
        

        // Invisible vehicles do not claim nodes here, so others are not blocked by them.
        if (!invisible)
        {
            map.nodes[tileX, tileY].occupied = gameObject;
        }
        
    }

    /// <summary>
    /// Picks the sprite set from the level (white always uses Lv1), then the one of four that faces
    /// the target tile; a level above 4 keeps the previous set.
    /// </summary>
    void Turn()
    {

        if (colorCar == "white")
        {
            sprite = spritesCarLv1;
        }
        else
        {
            if (PlayerPrefs.GetInt(colorCar + "Car") == 0)
            {
                sprite = spritesCarLv1;
            }
            else if (PlayerPrefs.GetInt(colorCar + "Car") == 1)
            {
                sprite = spritesCarLv2;
            }
            else if (PlayerPrefs.GetInt(colorCar + "Car") == 2)
            {
                sprite = spritesCarLv3;
            }
            else if (PlayerPrefs.GetInt(colorCar + "Car") == 3)
            {
                sprite = spritesCarLv4;
            }
            else if (PlayerPrefs.GetInt(colorCar + "Car") == 4)
            {
                sprite = spritesCarLv5;
            }
        }
        
        if (map.TileCoordToWorldCoord(tileX, tileY).x > transform.position.x)
        {
            if (map.TileCoordToWorldCoord(tileX, tileY).y > transform.position.y)
            {
                GetComponent<SpriteRenderer>().sprite = sprite[0];
            }
            else
            {
                GetComponent<SpriteRenderer>().sprite = sprite[3];
            }
        }
        else
        {
            if (map.TileCoordToWorldCoord(tileX, tileY).y > transform.position.y)
            {
                GetComponent<SpriteRenderer>().sprite = sprite[2];
            }
            else
            {
                GetComponent<SpriteRenderer>().sprite = sprite[1];
            }
        }
    }

    /// <summary>
    /// currentPath[0] is the node just reached, so a count of 1 means the destination; otherwise
    /// the target moves to currentPath[1] and the reached node is dropped.
    /// </summary>
    void AdvancePathing()
    {
        if (currentPath == null)
        {
            return;
        }

        // Snapping removes drift before the old tile is stored for release.
        transform.position = map.TileCoordToWorldCoord(tileX, tileY);
        prevTileX = tileX;
        prevTileY = tileY;

        if (currentPath.Count == 1)
        {

            // Example: traffic 2 and happiness 5 remove 1 from global traffic and add 3 to global
            // happiness; happiness at or below traffic adds nothing.
            map.GetComponent<gameController>().traffic -= (traffic/2);
            if(happiness > traffic && happiness > 0f)
            {
                map.GetComponent<gameController>().happiness += happiness - traffic;
            }

            PlayerPrefs.SetInt("coinLevel", PlayerPrefs.GetInt("coinLevel") + Random.Range(coinmin, coinmax));

            if(colorCar == "blue")
            {
                carLevel = PlayerPrefs.GetInt(colorCar + "Car");
                int chance;
                int timeShave;
                if (carLevel == 0)
                {
                    chance = 5;
                    timeShave = 1;
                }
                else if (carLevel == 1)
                {
                    chance = 10;
                    timeShave = 1;
                }
                else if (carLevel == 2)
                {
                    chance = 15;
                    timeShave = 2;
                }
                else if (carLevel == 3)
                {
                    chance = 30;
                    timeShave = 2;
                }
                else
                {
                    chance = 100;
                    timeShave = 2;
                }

                // Level 0 passes 6 of 1000 rolls and takes 1 off timeLapse; level 4 passes 101 and
                // takes 2.
                if (Random.Range(0, 1000) <= chance)
                {
                    map.GetComponent<gameController>().timeLapse -= timeShave;
                }
            }

            if (ambulance || firetruck)
            {
                // Resets the target building's homeStatus on delivery.
                buildingGoals.GetComponent<buildingHandler>().homeStatus = 0;
            }

            Destroy(gameObject);
            return;
        }

        tileX = currentPath[1].x;
        tileY = currentPath[1].y;

        currentPath.RemoveAt(0);
    }

    void UnOccupying()
    {
        if (map.nodes[prevTileX, prevTileY].occupied == this.gameObject)
        {
            map.nodes[prevTileX, prevTileY].occupied = null;
        }
    }

    /// <summary>
    /// Each click takes one off mogok and ends acceleration; with power-up 1 selected and at least
    /// one PU1 stored, it also makes the vehicle invisible, spends one PU1, counts Ac_PowerUpUsed
    /// and clears the selection.
    /// </summary>
    void OnMouseDown()
    {
        if (mogok > 0)
        {
            mogok--;
        }

        if (accelerate)
        {
            accelerate = false;
        }

        if (map.GetComponent<gameController>().powerUpClickedID == 1 && invisible == false && PlayerPrefs.GetInt("PU1") > 0)
        {
            invisible = true;
            GetComponent<AudioSource>().PlayOneShot(PU1);
            map.GetComponent<gameController>().powerUpClickedID = 0;
            PlayerPrefs.SetInt("PU1", PlayerPrefs.GetInt("PU1") - 1);
            PlayerPrefs.SetInt("Ac_PowerUpUsed", PlayerPrefs.GetInt("Ac_PowerUpUsed") + 1);
        }
    }

    /// <summary>
    /// Pays the same coin range as arriving but skips the traffic and happiness settlement before
    /// destroying the vehicle.
    /// </summary>
    public void onMagicWand()
    {
        PlayerPrefs.SetInt("coinLevel", PlayerPrefs.GetInt("coinLevel") + Random.Range(coinmin, coinmax));
        Destroy(gameObject);
    }

    /// <summary>
    /// Counting instead of a flag keeps the vehicle inside until it has left every overlapping
    /// zone.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag.Equals("unsaveZone"))
        {
            onUnSaveZone++;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag.Equals("unsaveZone"))
        {
            onUnSaveZone--;
        }
    }

    /// <summary>
    /// Removes the spawn-time count from Start after 1.5 seconds.
    /// </summary>
    IEnumerator timeManager()
    {
        yield return new WaitForSeconds(1.5f);
        onUnSaveZone--;
    }
}
