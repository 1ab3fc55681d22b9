/*
 * Every frame, fixes the tile's local z at 40 and keeps its x and y.
 */
using UnityEngine;


public class ClickableTile : MonoBehaviour
{
    public int tileX;
    public int tileY;
    public TileMap map;

    void start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {

        gameObject.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y,40);
    }
}
