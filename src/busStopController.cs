/*
 * Every frame, sets the busStop flag on the map nodes at (x, y) and (x2, y2).
 */
using UnityEngine;

public class busStopController : MonoBehaviour
{
    public TileMap maps;
    public int x, y, x2, y2;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        maps.nodes[x, y].busStop = true;
        maps.nodes[x2, y2].busStop = true;
    }
}
