/*
 * Mirrors one light's state, set by its crossroad's TrafficLightHandler, onto map node x,y every
 * frame: red books the node and claims it so vehicles wait, while green or yellow clears the booking
 * and the light's own claim.
 * Clicking the light makes it the green one unless the crossroad is broken.
 */
using UnityEngine;

public class TrafficLightButton : MonoBehaviour
{

    public GameObject crossroad;
    public int id;
    private TrafficLightHandler crossroadHandler;
    public string currentLight;
    public Sprite[] TLPic;
    public TileMap map;
    public int x;
    public int y;

    void Start()
    {
        crossroadHandler = crossroad.GetComponent<TrafficLightHandler>();
        currentLight = "red";
    }

    void Update()
    {
        if (currentLight == "green")
        {
            map.nodes[x, y].booked = false;
            this.GetComponent<SpriteRenderer>().sprite = TLPic[0];
            // Releases only the light's own claim, so a vehicle on the node keeps its claim.
            if (map.nodes[x, y].occupied == gameObject) map.nodes[x, y].occupied = null;
        }
        else if (currentLight == "yellow")
        {
            map.nodes[x, y].booked = false;
            this.GetComponent<SpriteRenderer>().sprite = TLPic[1];
            if (map.nodes[x, y].occupied == gameObject) map.nodes[x, y].occupied = null;
        }
        else if (currentLight == "red")
        {
            map.nodes[x, y].booked = true;

            // Claims only an empty node, so a vehicle already on it keeps its claim and drives on.
            if (map.nodes[x, y].occupied == null)
            {
                map.nodes[x, y].occupied = gameObject;
            }
            
            this.GetComponent<SpriteRenderer>().sprite = TLPic[2];
        }
    }

    void OnMouseDown()
    {
        if (!crossroadHandler.broken)
        {
            crossroadHandler.changeTo(id);
        }
    }
}
