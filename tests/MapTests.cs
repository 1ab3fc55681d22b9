/*
 * Tests car routing on the Level2 map. Cars are made from a building's vehicle prefab, placed on a
 * tile with a destination, and their computed path is checked against a breadth-first search over
 * the same lane graph. A second test drives two cars in turn to one tile to show that an arrived
 * car releases its node.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : Play
{
    GameObject prefab;

    /// <summary>
    /// Places a car from Building0's first vehicle prefab on tile (x, y), hands it the map and
    /// destination, and computes its path; the tests below expect currentPath to be null when no
    /// route exists.
    /// </summary>
    Unit Car(TileMap map, int x, int y, int destX, int destY)
    {
        prefab ??= Get<buildingHandler>("Building0").prefabsVehicle[0];
        Unit car = Object.Instantiate(prefab, map.TileCoordToWorldCoord(x, y), Quaternion.identity).GetComponent<Unit>();
        car.map = map;
        car.tileX = x;
        car.tileY = y;
        car.destX = destX;
        car.destY = destY;
        car.generatePath();
        return car;
    }

    [Fact]
    public void OneWayLanesGiveTheShortestRouteOrNone()
    {
        Do("scene Level2 1");
        TileMap map = Get<TileMap>("Map");
        Unit car = Car(map, 10, 15, 20, 11);

        List<Node> path = car.currentPath;
        Assert.Equal((10, 15), (path[0].x, path[0].y));
        Assert.Equal((20, 11), (path.Last().x, path.Last().y));
        // Each step must follow a lane edge from the tile before it.
        for (int i = 0; i + 1 < path.Count; i++) Assert.Contains(path[i + 1], path[i].neighbours);
        // Breadth-first hops along the lanes: every edge costs one tile.
        Dictionary<Node, int> hops = new Dictionary<Node, int> { [path[0]] = 0 };
        Queue<Node> queue = new Queue<Node>(new[] { path[0] });
        while (queue.Count > 0)
        {
            Node n = queue.Dequeue();
            foreach (Node m in n.neighbours.Where(m => !hops.ContainsKey(m))) { hops[m] = hops[n] + 1; queue.Enqueue(m); }
        }
        // The search counts the fewest hops from the start to every reachable node; the car's path
        // has path.Count - 1 edges and must equal the count for (20, 11), so no shorter route
        // exists.
        Assert.Equal(hops[map.nodes[20, 11]], path.Count - 1);

        // Tile (0, 0) cannot be reached from (10, 15) along the lanes, so no path is made.
        Assert.Null(Car(map, 10, 15, 0, 0).currentPath);
        // Lanes are one-way: the entrance leads nowhere, so nothing is reached from it.
        Assert.Null(Car(map, 20, 11, 10, 15).currentPath);
    }

    [Fact]
    public void ArrivedCarFreesItsNodeForTheNextCar()
    {
        Do("scene Level2 1");
        // Read before the buildings are deactivated; Car's ??= then keeps this value rather than
        // looking Building0 up again.
        prefab = Get<buildingHandler>("Building0").prefabsVehicle[0];
        foreach (GameObject b in GameObject.FindGameObjectsWithTag("normalBuilding")) b.SetActive(false);
        TileMap map = Get<TileMap>("Map");

        Unit first = Car(map, 18, 11, 20, 11);
        // With Unity-style null comparison this turns true once the car's object is destroyed,
        // which the test takes as arrival within 10 seconds.
        Assert.True(Until(() => first == null, 10));
        Assert.True(map.nodes[20, 11].occupied == null);

        // A second car to the same tile can only arrive if the first one freed the node.
        Unit second = Car(map, 18, 11, 20, 11);
        Assert.True(Until(() => second == null, 10));
    }
}
