/*
 * Labels a tile with its grid coordinates. On start it reads tileX and tileY from the linked
 * ClickableTile, shows them as "x , y" and moves the label to z -10. It destroys the tile when its
 * map.tiles entry is 0.
 */
using UnityEngine;

public class graphDebugger : MonoBehaviour
{
    public GameObject tile;
    ClickableTile tileNode;
    TextMesh text;

    public int x;
    public int y;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<TextMesh>();
        tileNode = tile.GetComponent<ClickableTile>();
        gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, -10);
        x = tileNode.tileX;
        y = tileNode.tileY;
        text.text = tileNode.tileX + " , " + tileNode.tileY;
        if (tile.GetComponent<ClickableTile>().map.tiles[x,y] == 0)
        {
            Destroy(tile.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
