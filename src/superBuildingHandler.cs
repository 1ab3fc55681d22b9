/*
 * Sends an emergency vehicle to a building. Other code sets the static badBuilding to a building
 * object. Update sees that it differs from this object, reads the building's entrance and status
 * and spawns a vehicle, then points badBuilding back at itself.
 */
using UnityEngine;

public class superBuildingHandler : MonoBehaviour
{
    public TileMap map;
    public GameObject[] prefabsVehicle;
    public static GameObject badBuilding;
    public AudioClip sickClip;
    public AudioClip burnClip;
    public AudioSource soundSources;
    public int spawnXHospital;
    public int spawnYHospital;
    public int spawnXFireDept;
    public int spawnYFireDept;

    // Start is called before the first frame update
    void Start()
    {
        badBuilding = gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (badBuilding != gameObject){
            int desX = badBuilding.GetComponent<buildingHandler>().enterX;
            int desY = badBuilding.GetComponent<buildingHandler>().enterY;
            int status = badBuilding.GetComponent<buildingHandler>().homeStatus;
            // Status 2 spawns prefab 0 from the fire department. Any other status uses index
            // status - 2 from the hospital, so status 3 spawns prefab 1.
            if (status == 2){
                setter((status - 2),desX,desY,spawnXFireDept,spawnYFireDept);
                soundSources.PlayOneShot(burnClip);
            }else{
                setter((status - 2),desX,desY,spawnXHospital,spawnYHospital);
                soundSources.PlayOneShot(sickClip);
            }
            // Resetting badBuilding means each assignment spawns exactly one vehicle.
            badBuilding = gameObject;
        }
    }
    void setter(int i,int desX,int desY,int spawnX,int spawnY){
        Vector3 spawnPosition = map.TileCoordToWorldCoord(spawnX,spawnY);
        GameObject unit = Instantiate(prefabsVehicle[i],spawnPosition,Quaternion.identity);
        // The unit gets its tile position, destination, map and goal building before generatePath
        // is called.
        unit.transform.SetParent(transform);
        unit.GetComponent<Unit>().destX = desX;
        unit.GetComponent<Unit>().destY = desY;
        unit.GetComponent<Unit>().tileX = spawnX;
        unit.GetComponent<Unit>().tileY = spawnY;
        unit.GetComponent<Unit>().map = map;
        unit.GetComponent<Unit>().parent = gameObject;
        unit.GetComponent<Unit>().buildingGoals = badBuilding;
        unit.GetComponent<Unit>().generatePath();
    }
}
