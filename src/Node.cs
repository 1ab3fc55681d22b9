/*
 * One tile of the map's pathfinding graph. neighbours holds the tiles a vehicle may drive to from
 * here (one-way lanes); occupied is the vehicle or red light that holds the tile, booked marks a red
 * light's tile and busStop slows buses.
 */
using System.Collections.Generic;
using UnityEngine;

public class Node
{
    public List<Node> neighbours;
    public int x;
    public int y;
    public GameObject occupied;
    public bool booked;
    public bool busStop;

    public Node()
    {
        neighbours = new List<Node>();
    }

    /// <summary>
    /// Cost of the edge to n, the straight distance between the two tiles.
    /// </summary>
    public float DistanceTo(Node n)
    {
        return Vector2.Distance(new Vector2(x, y), new Vector2(n.x, n.y));
    }
}
