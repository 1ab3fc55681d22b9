/*
 * Builds a square grid of per-cell exit codes for the chosen level, turns the grid into a graph of
 * one-way links between neighbouring cells, creates one clickable tile object per cell, and finds
 * shortest routes for units across that graph. Start runs the setup in a fixed order: the level
 * picks the grid size, generateLevel writes codes into tiles, GeneratePathfindingGraph reads tiles
 * to fill nodes and their neighbour lists, and GenerateMapVisual places tile objects with the same
 * isometric formula that TileCoordToWorldCoord exposes. Each code is a four-bit mask of allowed
 * exits: 1 toward x+1, 2 toward y+1, 4 toward y-1 and 8 toward x-1, so 0 is a cell with no exits.
 * GeneratePathTo runs Dijkstra's algorithm from the unit's stored tile over nodes and assigns the
 * resulting list to the unit's currentPath.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every per-cell structure here is indexed [x, y], with x in 0..mapSizeX-1 and y in 0..mapSizeY-1;
/// tiles, nodes and the tileX/tileY values given to each ClickableTile all use that same pair, so a
/// coordinate taken from one can index the others directly.
/// </summary>
public class TileMap : MonoBehaviour {

	/// <summary>
	/// One exit code per cell. GeneratePathfindingGraph tests it as four bits, and those tests are
	/// written for values 0 to 15, so every sum that generateLevel keeps must stay in that range.
	/// The array is created only in GenerateMapData.
	/// </summary>
	public int[,] tiles;
    /// <summary>
    /// Read during Start only: it picks the grid size (above 10 means 55 by 55) and the
    /// generateLevel branch. Changing it after Start rebuilds nothing, since no other method here
    /// reads it.
    /// </summary>
    public int level = 1;

    /// <summary>
    /// Both sizes are fields so Start can raise them to 55 before any array is allocated or looped
    /// over; the layout for levels above 20 writes columns up to x = 48 and rows up to y = 42,
    /// which only fit in the 55 size.
    /// </summary>
    int mapSizeX = 36; //X kordината за ширината на мапата
    int mapSizeY = 36; //Y кординатаза височината на налата

	/// <summary>
	/// One Node per cell, built in Start. Each Node keeps its own x and y plus a neighbours list of
	/// the cells it may step to next; GeneratePathTo walks only these lists, so after setup nodes
	/// is the whole movement graph.
	/// </summary>
	[SerializeField]
	public Node[,] nodes;

	/// <summary>
	/// Cloned once per cell by GenerateMapVisual. The clone must carry a ClickableTile component,
	/// because GetComponent returns null without one and the assignments that follow it would
	/// throw.
	/// </summary>
	public GameObject tileVisualPrefab;

	/// <summary>
	/// Depth (z) returned by TileCoordToWorldCoord. The exact value 0.1 acts as a switch that
	/// derives z from the tile's screen height instead, as traced in that method.
	/// </summary>
	public float mobileDeep;

	// Use this for initialization
	void Start()
	{
        // The test is strict, so level 10 still uses 36 by 36 while 11 and above use 55 by 55. It
        // must run before GenerateMapData because every array and loop below is sized from these
        // two fields.
        if (level>10) {
            mapSizeX = 55;
            mapSizeY = 55;
        }
		// The order matters: the graph step reads tiles, so it must follow the map data, and the
		// visuals give each tile the coordinates that index both arrays.
		GenerateMapData ();
		GeneratePathfindingGraph ();
		GenerateMapVisual ();
	}

	void GenerateMapData ()
	{
		tiles = new int[mapSizeX, mapSizeY];
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                // generateLevel builds most codes with +=, for example a cell on column 16 and row
                // 17 in level 1 gets 3 and then 10 added, so it depends on every cell starting at
                // 0 here.
                tiles[x, y] = 0;
            }
        }
        // Only the cells named by the current level's branch change. A level that no branch
        // matches, such as 0, 19 or 20, keeps the all-zero grid, so every node ends up with an
        // empty neighbours list and no route can be found.
        generateLevel();
	}


    void GeneratePathfindingGraph()
    {
        // Replaces any earlier graph, so Node objects from a previous call are no longer reachable
        // through nodes.
        nodes = new Node[mapSizeX, mapSizeY]; // initialize the array

        // Initialize a Node for each spot in the array
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {

                // Every Node has to exist before any link is made, because a cell links to
                // neighbours with higher x or y that a single combined pass would not yet have
                // created; the second loop below relies on this.
                nodes[x, y] = new Node();
                nodes[x, y].x = x;
                nodes[x, y].y = y;

            }
        }

        // now that all nodes exist, calculate their neighbours
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                // Links are one-way and come only from the cell's own code; the neighbour needs
                // its own bit to link back. Bit 8 opens (x-1, y), and for codes 0..15 a value of 8
                // or more means exactly that bit is set. Example: 13 = 8 + 4 + 1 adds (x-1, y),
                // (x, y-1) and (x+1, y).
                if (x > 0 && tiles[x, y] >= 8)
                {
                    nodes[x, y].neighbours.Add(nodes[x - 1, y]);
                }
                // Each bounds check drops a link that would leave the grid without raising an
                // error, so a lane that runs into an edge just loses that exit; the cross-links
                // between paired lanes still let traffic turn back there.
                if (y > 0)
                { //Лева страна
                    // Bit 4 is set exactly for 4..7 and 12..15, and it opens (x, y-1). Example:
                    // code 12 = 8 + 4 links (x-1, y) and (x, y-1).
                    if ((tiles[x, y] >= 4 && tiles[x, y] <= 7) || (tiles[x, y] >= 12 && tiles[x, y] <= 15))
                    {
                        nodes[x, y].neighbours.Add(nodes[x, y - 1]);
                    }
                }
                if (y < mapSizeY - 1)
                {//Десна страна
                    // These eight values are the codes in 0..15 with bit 2 set, which opens (x,
                    // y+1). Example: code 10 = 8 + 2 links (x-1, y) and (x, y+1).
                    if (tiles[x, y] == 2 || tiles[x, y] == 3 || tiles[x, y] == 6 || tiles[x, y] == 7 || tiles[x, y] == 10 || tiles[x, y] == 11 || tiles[x, y] == 14 || tiles[x, y] == 15)
                    {
                        nodes[x, y].neighbours.Add(nodes[x, y + 1]);
                    }
                }
                // An odd code has bit 1 set and opens (x+1, y). Example: code 5 = 4 + 1 links (x,
                // y-1) and (x+1, y); code 3 = 2 + 1 links (x, y+1) and (x+1, y).
                if (x < mapSizeX - 1 && tiles[x, y] % 2 == 1)
                {
                    nodes[x, y].neighbours.Add(nodes[x + 1, y]);
                }
            }
        }
    }

	/// <summary>
	/// Creates one tile object per cell and places it with the same isometric formula as
	/// TileCoordToWorldCoord, but with z fixed at 0.
	/// </summary>
	void GenerateMapVisual ()
	{
		for(int x=0; x < mapSizeX; x++)
		{
			for(int y=0; y < mapSizeY; y++)
			{
				// The spawn position is temporary; position is overwritten below once the
				// isometric point is known.
				GameObject go = Instantiate(tileVisualPrefab, new Vector3(0,0,-5), Quaternion.identity);

                //calculate isometric circle cords
                float TempPosX;
                float TempPosY;

                float x1 = x;
                float y1 = y;

                // Isometric projection: screen X comes from the difference of the grid coordinates
                // and screen Y from their sum. Example: cell (10, 5) gives X = (10 - 5) * 0.51 =
                // 2.55 and Y = 15 * 0.295 - 10.39 = -5.965; cell (0, 0) sits at (0, -10.39).
                TempPosX = x1 - y1;
                TempPosX *= 0.51f;

                // Every step along x or y raises Y by 0.295, so cells with the same x + y share
                // one screen row and larger sums sit higher; the -10.39 shifts the whole grid down
                // by a fixed amount.
                TempPosY = x1 + y1;
                TempPosY *= 0.295f;
                TempPosY -= 10.39f;

                // Parenting groups every tile under the map object; the position set next is in
                // world space, so the tile lands on the computed point whatever the map's own
                // transform is.
                go.transform.parent = transform;
				go.transform.position = new Vector3(TempPosX, TempPosY, 0);


				// Each tile is told its own cell and this map; tileX and tileY use the same [x, y]
				// indexing as tiles and nodes, so those values can index both arrays directly.
				ClickableTile ct = go.GetComponent<ClickableTile>();
				ct.tileX = x;
				ct.tileY = y;
				ct.map = this;
			}
		}
	}

    /// <summary>
    /// Gives the world point for a cell so objects placed with it line up with the tiles made in
    /// GenerateMapVisual; X and Y use the identical formula and only z differs.
    /// </summary>
    public Vector3 TileCoordToWorldCoord(int x, int y)
	{
		float x1;
		float y1;

		float TempPosX;
		float TempPosY;

		x1 = x;
		y1 = y;

		TempPosX = x1 - y1;
		TempPosX *= 0.51f;

		TempPosY = x1 + y1;
		TempPosY *= 0.295f;
		TempPosY -= 10.39f;

		float mobileDeep2;

		// Exact float equality with 0.1f: when the field holds that value, z becomes 3.5 plus a
		// tenth of Y. Example: cell (10, 5) has Y = -5.965, so z = 3.5 - 0.5965 = 2.9035, and
		// cells with a larger x + y get a larger Y and so a larger z. Any other value is used as z
		// unchanged.
		if (mobileDeep == 0.1f)
			mobileDeep2 = 3.5f + (TempPosY / 10.0f);
		else
			mobileDeep2 = mobileDeep;

		return new Vector3 (TempPosX, TempPosY, mobileDeep2);
	}

	/// <summary>
	/// Finds a lowest-cost route from the unit's current cell to (x, y) and stores it on the unit's
	/// Unit component, ordered from the unit's own cell to the target. The unit must carry a Unit
	/// component and (x, y) must lie inside the grid. When no route exists, currentPath stays null
	/// because it is cleared first.
	/// </summary>
	public void GeneratePathTo(int x, int y, GameObject unit)
	{
		// Clear out our unit's old path.
		unit.GetComponent<Unit>().currentPath = null;


		// dist holds the best known cost from the source for each node, and prev holds the node it
		// was reached from; following prev backwards from any reached node reproduces its best
		// route.
		Dictionary<Node, float> dist = new Dictionary<Node, float>();
		Dictionary<Node, Node> prev = new Dictionary<Node, Node>();

		// Setup the "Q" -- the list of nodes we haven't checked yet.
		List<Node> unvisited = new List<Node>();

		// The start node comes from the unit's stored tileX and tileY, so those must already match
		// the cell the unit stands on, and they index nodes with the same [x, y] pair.
		Node source = nodes[
			unit.GetComponent<Unit>().tileX,
			unit.GetComponent<Unit>().tileY
		];

		Node target = nodes[x, y];

		// The source starts at 0 and every other node at infinity, so the first scan below always
		// picks the source.
		dist[source] = 0;
		prev[source] = null;

		// Initialize everything to have INFINITY distance, since
		// we don't know any better right now. Also, it's possible
		// that some nodes CAN'T be reached from the source,
		// which would make INFINITY a reasonable value
		foreach(Node v in nodes)
		{
			if(v != source)
			{
				dist[v] = Mathf.Infinity;
				prev[v] = null;
			}

			// Every node, the source included, goes into unvisited, so each pass of the loop below
			// scans up to 36 * 36 = 1296 or 55 * 55 = 3025 entries.
			unvisited.Add(v);
		}

		while(unvisited.Count > 0)
		{
			// "u" is going to be the unvisited node with the smallest distance.
			Node u = null;

			// A linear scan for the smallest distance makes the whole search quadratic in the node
			// count. Because the test is strict, ties go to the node that entered unvisited first;
			// a foreach over a two-dimensional array walks the last index fastest, so that is the
			// lowest x, then the lowest y.
			foreach(Node possibleU in unvisited)
			{
				if(u == null || dist[possibleU] < dist[u])
				{
					u = possibleU;
				}
			}

			// The loop ends as soon as the target is the closest unvisited node, and its prev
			// chain is used as it stands then. If the target is the source, it is picked first
			// and, with prev of the source null, the method returns leaving currentPath null. An
			// unreachable target is still picked eventually, at infinity.
			if(u == target)
			{
				break;	// Exit the while loop!
			}

			// Removed before its neighbours are relaxed, so the next scan cannot pick it again.
			unvisited.Remove(u);

			foreach(Node v in u.neighbours)
			{
				// Edge cost comes from Node.DistanceTo. A node still at infinity gives infinity
				// here, and infinity < infinity is false, so an unreached node never becomes a
				// predecessor.
				float alt = dist[u] + u.DistanceTo(v);
				// Only a strictly lower cost replaces prev, so among equal-cost routes the one
				// found first is kept.
				if(alt < dist[v])
				{
					dist[v] = alt;
					prev[v] = u;
				}
			}
		}

		// If we get there, the either we found the shortest route
		// to our target, or there is no route at ALL to our target.

		if(prev[target] == null)
		{
			// No route between our target and the source
			return;
		}

		// Reaching this point means prev of the target is set, so the chain below ends at the
		// source, whose prev is null.
		List<Node> currentPath = new List<Node>();

		Node curr = target;

		// Step through the "prev" chain and add it to our path
		while(curr != null)
		{
			// Walking prev from the target collects the target first and the source last. Example,
			// a straight lane in level 1 from (16, 20) to (16, 22): the list is collected as
			// (16,22), (16,21), (16,20) and then reversed.
			currentPath.Add(curr);
			curr = prev[curr];
		}

		// Right now, currentPath describes a route from out target to our source
		// So we need to invert it!

		currentPath.Reverse();
		// The stored list begins with the unit's own cell and ends with the target cell.
		unit.GetComponent<Unit>().currentPath = currentPath;
	}

/// <summary>
/// Each branch writes road codes by adding exit bits. A column pair adds 3 to column x (exits x+1
/// and y+1) and 12 to column x+1 (exits x-1 and y-1), so one lane runs toward larger y, the other
/// toward smaller y, and every cell can cross to the other lane. A row pair adds 10 to row y (exits
/// x-1 and y+1) and 5 to row y+1 (exits x+1 and y-1). All rules for one cell run in the same loop
/// iteration, so within a cell later assignments win.
/// </summary>
void generateLevel()
{
    // Level 1: one column pair at x = 16/17 crossing one row pair at y = 17/18 near the middle of
    // the 36 by 36 grid, plus two short two-lane stubs.
    if (level == 1) //Super beginner level with only 4 portals
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                // Where a column and a row cross, the additions stack: (16,17) first holds 3 + 10
                // = 13 and (17,18) holds 12 + 5 = 17, which is outside 0..15; the fixed
                // assignments that follow replace all four crossing cells.
                if (x == 16) tiles[x, y]  += 3;
                if (x == 17) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 16 && y == 17) tiles[x, y] = 10;
                // The four crossing cells form a one-way loop: (16,17)=10 leads to (16,18), 3
                // leads to (17,18), 5 leads to (17,17) and 12 leads back to (16,17). Each also
                // keeps one exit onto a lane: 10 to (15,17), 3 to (16,19), 12 to (17,16) and 5 to
                // (18,18).
                if (x == 16 && y == 18) tiles[x, y] = 3;
                if (x == 17 && y == 17) tiles[x, y] = 12;
                if (x == 17 && y == 18) tiles[x, y] = 5;

                if (x == 16)
                {
                    // The eight cells around the loop get a single exit each, so no lane change is
                    // possible next to the crossing: (16,16) and (16,19) only go to y+1, (17,16)
                    // and (17,19) only to y-1, (15,17) and (18,17) only to x-1, and (15,18) and
                    // (18,18) only to x+1.
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 17)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 18 || x == 15) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 18 || x == 15) tiles[x, y] = 1;
                }
                // A stub off column 17: the ++ below turns (17,11) from 12 into 13, adding exit
                // x+1, so traffic can leave through (18,11) and (19,11), whose code 1 leads on to
                // (20,11), a 0 cell with no exits. The row 10 cells carry code 8, pointing back
                // toward (17,10).
                if (y == 10)
                {
                    if (x == 18 || x == 19) tiles[x, y] = 8;
                }
                if (y == 11)
                {
                    if (x == 18 || x == 19) tiles[x, y] = 1;
                }
                if (x == 17 && y == 11) tiles[x, y]++;

                // A stub off row 17: the += 4 below turns (11,17) from 10 into 14, adding exit y-1
                // into (11,16) and (11,15), whose code 4 ends at (11,14), a 0 cell. The column 10
                // cells carry code 2, pointing back into row 17 at (10,17).
                if (x == 10)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 11)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 11 && y == 17) tiles[x, y]  += 4;
            }
        }
    }
    // Level 2 repeats every level 1 cell, then adds two more stubs.
    if (level == 2) //Ezy peasy 6 portal lemon squezzy sequence
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                if (x == 16) tiles[x, y]  += 3;
                if (x == 17) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 16 && y == 17) tiles[x, y] = 10;
                if (x == 16 && y == 18) tiles[x, y] = 3;
                if (x == 17 && y == 17) tiles[x, y] = 12;
                if (x == 17 && y == 18) tiles[x, y] = 5;

                if (x == 16)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 17)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 18 || x == 15) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 18 || x == 15) tiles[x, y] = 1;
                }
                if (y == 10)
                {
                    if (x == 18 || x == 19) tiles[x, y] = 8;
                }
                if (y == 11)
                {
                    if (x == 18 || x == 19) tiles[x, y] = 1;
                }
                if (x == 17 && y == 11) tiles[x, y]++;

                if (x == 10)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 11)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 11 && y == 17) tiles[x, y]  += 4;


                //Level 2 map generation


                if (x == 25)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 4;
                }
                if (x == 24)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 2;
                }
                if (x == 24 && y == 18) tiles[x, y] += 2;


                // Stub off column 16: (16,25) goes from 3 to 11, adding exit x-1 into (15,25) and
                // (14,25), which lead to (13,25), a 0 cell; the row 26 cells use code 1 to point
                // back toward (16,26).
                if (y == 26)
                {
                    if (x == 14 || x == 15) tiles[x, y] = 1;
                }
                if (y == 25)
                {
                    if (x == 14 || x == 15) tiles[x, y] = 8;
                }
                if (x == 16 && y == 25) tiles[x, y]  += 8;
            }
        }
    }
    // Level 3 writes exactly the same cells and codes as level 2, so the two layouts are
    // identical.
    if (level == 3)
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                if (x == 16) tiles[x, y]  += 3;
                if (x == 17) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 16 && y == 17) tiles[x, y] = 10;
                if (x == 16 && y == 18) tiles[x, y] = 3;
                if (x == 17 && y == 17) tiles[x, y] = 12;
                if (x == 17 && y == 18) tiles[x, y] = 5;
                if (x == 16)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 17)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 18 || x == 15) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 18 || x == 15) tiles[x, y] = 1;
                }
                if (y == 10)
                {
                    if (x == 18 || x == 19) tiles[x, y] = 8;
                }
                if (y == 11)
                {
                    if (x == 18 || x == 19) tiles[x, y] = 1;
                }
                if (x == 17 && y == 11) tiles[x, y]++;

                if (x == 10)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 11)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 11 && y == 17) tiles[x, y]  += 4;


                //Level 2 map generation


                if (x == 25)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 4;
                }
                if (x == 24)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 2;
                }
                if (x == 24 && y == 18) tiles[x, y] += 2;


                if (y == 26)
                {
                    if (x == 14 || x == 15) tiles[x, y] = 1;
                }
                if (y == 25)
                {
                    if (x == 14 || x == 15) tiles[x, y] = 8;
                }
                if (x == 16 && y == 25) tiles[x, y]  += 8;
            }
        }
    }
    // Level 4: one crossing of columns 24/25 with rows 17/18, built like level 1's crossing but
    // shifted, plus five stubs, one off column 24 and four off the row pair.
    if (level == 4) //Third part
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                // Shifted copies of the lane codes; at (24,17) and (25,18) the stacked sums 13 and
                // 17 are again replaced by the loop codes below.
                if (x == 24) tiles[x, y]  += 3;
                if (x == 25) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal
                if (x == 24 && y == 17) tiles[x, y] = 10;
                if (x == 24 && y == 18) tiles[x, y] = 3;
                if (x == 25 && y == 17) tiles[x, y] = 12;
                if (x == 25 && y == 18) tiles[x, y] = 5;

                if (x == 24)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 25)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 1;
                }
                // Stub off column 24: (24,22) goes from 3 to 11, adding exit x-1 through (23,22)
                // and (22,22) with code 8 to (21,22), a 0 cell; the row 23 cells use code 1 to
                // point back toward (24,23).
                if (y == 23)
                {
                    if (x == 22 || x == 23) tiles[x, y] = 1;
                }
                if (y == 22)
                {
                    if (x == 22 || x == 23) tiles[x, y] = 8;
                }
                if (x == 24 && y == 22) tiles[x, y]  += 8;

                // Stub off row 18 at x = 14: 5 + 2 = 7 opens (14,19) and (14,20), which lead to
                // (14,21); the column 15 cells lead back down into (15,18).
                if (x == 15)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 4;
                }
                if (x == 14)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 2;
                }
                if (x == 14 && y == 18) tiles[x, y] += 2;

                // The same shape at (9,18): 5 + 2 = 7 opens column 9 up to (9,21), and column 10
                // returns to (10,18).
                if (x == 10)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 4;
                }
                if (x == 9)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 2;
                }
                if (x == 9 && y == 18) tiles[x, y] += 2;

                // Stub off row 17 at x = 20: 10 + 4 = 14 opens (20,16) and (20,15), which lead to
                // (20,14); the column 19 cells with code 2 lead back into (19,17).
                if (x == 19)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 20)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 20 && y == 17) tiles[x, y]  += 4;

                // Columns 9 and 10 already hold stub codes at rows 19 and 20 above; rows 15 and 16
                // are separate cells, so both stubs coexist, with (10,17) getting += 4 here while
                // (9,18) got += 2.
                if (x == 9)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 10)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 10 && y == 17) tiles[x, y]  += 4;
            }
        }
    }
    // Level 5 writes exactly the same cells and codes as level 4.
    if (level == 5)
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                if (x == 24) tiles[x, y]  += 3;
                if (x == 25) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 24 && y == 17) tiles[x, y] = 10;
                if (x == 24 && y == 18) tiles[x, y] = 3;
                if (x == 25 && y == 17) tiles[x, y] = 12;
                if (x == 25 && y == 18) tiles[x, y] = 5;

                if (x == 24)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 25)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 1;
                }
                if (y == 23)
                {
                    if (x == 22 || x == 23) tiles[x, y] = 1;
                }
                if (y == 22)
                {
                    if (x == 22 || x == 23) tiles[x, y] = 8;
                }
                if (x == 24 && y == 22) tiles[x, y]  += 8;

                if (x == 15)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 4;
                }
                if (x == 14)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 2;
                }
                if (x == 14 && y == 18) tiles[x, y] += 2;

                if (x == 10)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 4;
                }
                if (x == 9)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 2;
                }
                if (x == 9 && y == 18) tiles[x, y] += 2;

                if (x == 19)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 20)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 20 && y == 17) tiles[x, y]  += 4;

                if (x == 9)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 10)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 10 && y == 17) tiles[x, y]  += 4;
            }
        }
    }
    // Level 6 writes exactly the same cells and codes as level 4.
    if (level == 6)
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                if (x == 24) tiles[x, y]  += 3;
                if (x == 25) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 24 && y == 17) tiles[x, y] = 10;
                if (x == 24 && y == 18) tiles[x, y] = 3;
                if (x == 25 && y == 17) tiles[x, y] = 12;
                if (x == 25 && y == 18) tiles[x, y] = 5;

                if (x == 24)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 25)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 1;
                }
                if (y == 23)
                {
                    if (x == 22 || x == 23) tiles[x, y] = 1;
                }
                if (y == 22)
                {
                    if (x == 22 || x == 23) tiles[x, y] = 8;
                }
                if (x == 24 && y == 22) tiles[x, y]  += 8;

                if (x == 15)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 4;
                }
                if (x == 14)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 2;
                }
                if (x == 14 && y == 18) tiles[x, y] += 2;

                if (x == 10)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 4;
                }
                if (x == 9)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 2;
                }
                if (x == 9 && y == 18) tiles[x, y] += 2;

                if (x == 19)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 20)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 20 && y == 17) tiles[x, y]  += 4;

                if (x == 9)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 10)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 10 && y == 17) tiles[x, y]  += 4;
            }
        }
    }
    // Level 7: two crossings on rows 17/18, one with columns 24/25 and one with columns 8/9, plus
    // one stub off row 18 at x = 14 and one off row 17 at x = 20.
    if (level == 7)
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                if (x == 24) tiles[x, y]  += 3;
                if (x == 25) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 8) tiles[x, y]  += 3;
                if (x == 9) tiles[x, y]  += 12;
                if (x == 24 && y == 17) tiles[x, y] = 10;
                if (x == 24 && y == 18) tiles[x, y] = 3;
                if (x == 25 && y == 17) tiles[x, y] = 12;
                if (x == 25 && y == 18) tiles[x, y] = 5;

                if (x == 24)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 25)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 1;
                }
                // Loop and fringe for the second crossing, the same pattern as at columns 24/25
                // moved to x = 8/9, with fringe cells at x = 7 and 10 and y = 16 and 19.
                if (x == 8 && y == 17) tiles[x, y] = 10;
                if (x == 8 && y == 18) tiles[x, y] = 3;
                if (x == 9 && y == 17) tiles[x, y] = 12;
                if (x == 9 && y == 18) tiles[x, y] = 5;

                if (x == 8)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 9)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 7 || x == 10) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 7 || x == 10) tiles[x, y] = 1;
                }


                // Stub off row 18 at (14,18): 5 + 2 = 7 runs up column 14 to (14,21), and column
                // 15 returns to (15,18).
                if (x == 15)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 4;
                }
                if (x == 14)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 2;
                }
                if (x == 14 && y == 18) tiles[x, y] += 2;

                // Stub off row 17 at (20,17): 10 + 4 = 14 runs down column 20 to (20,14), and
                // column 19 returns to (19,17).
                if (x == 19)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 20)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 20 && y == 17) tiles[x, y]  += 4;
            }
        }
    }
    // Level 8 writes exactly the same cells and codes as level 2.
    if (level == 8)
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                if (x == 16) tiles[x, y]  += 3;
                if (x == 17) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 16 && y == 17) tiles[x, y] = 10;
                if (x == 16 && y == 18) tiles[x, y] = 3;
                if (x == 17 && y == 17) tiles[x, y] = 12;
                if (x == 17 && y == 18) tiles[x, y] = 5;

                if (x == 16)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 17)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 18 || x == 15) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 18 || x == 15) tiles[x, y] = 1;
                }
                if (y == 10)
                {
                    if (x == 18 || x == 19) tiles[x, y] = 8;
                }
                if (y == 11)
                {
                    if (x == 18 || x == 19) tiles[x, y] = 1;
                }
                if (x == 17 && y == 11) tiles[x, y]++;

                if (x == 10)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 11)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 11 && y == 17) tiles[x, y]  += 4;

                //Level 2 map generation
                if (x == 25)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 4;
                }
                if (x == 24)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 2;
                }
                if (x == 24 && y == 18) tiles[x, y] += 2;


                if (y == 26)
                {
                    if (x == 14 || x == 15) tiles[x, y] = 1;
                }
                if (y == 25)
                {
                    if (x == 14 || x == 15) tiles[x, y] = 8;
                }
                if (x == 16 && y == 25) tiles[x, y]  += 8;
            }
        }
    }
    // Level 9: only the two crossings of level 7, columns 8/9 and 24/25 on rows 17/18, without
    // stubs.
    if (level == 9)
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                if (x == 24) tiles[x, y]  += 3;
                if (x == 25) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 8) tiles[x, y]  += 3;
                if (x == 9) tiles[x, y]  += 12;
                if (x == 24 && y == 17) tiles[x, y] = 10;
                if (x == 24 && y == 18) tiles[x, y] = 3;
                if (x == 25 && y == 17) tiles[x, y] = 12;
                if (x == 25 && y == 18) tiles[x, y] = 5;

                if (x == 24)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 25)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 1;
                }
                if (x == 8 && y == 17) tiles[x, y] = 10;
                if (x == 8 && y == 18) tiles[x, y] = 3;
                if (x == 9 && y == 17) tiles[x, y] = 12;
                if (x == 9 && y == 18) tiles[x, y] = 5;

                if (x == 8)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 9)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 7 || x == 10) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 7 || x == 10) tiles[x, y] = 1;
                }
            }
        }
    }
    // Level 10: three column pairs, 8/9, 16/17 and 24/25, each crossing rows 17/18 with the usual
    // loop and single-exit fringe, and no stubs.
    if (level == 10)
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                if (x == 24) tiles[x, y]  += 3;
                if (x == 25) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 8) tiles[x, y]  += 3;
                if (x == 9) tiles[x, y]  += 12;
                // Third column pair; its crossing at (16,17) to (17,18) gets the loop codes at the
                // end of this iteration, with fringe cells at x = 15 and 18.
                if (x == 16) tiles[x, y]  += 3;
                if (x == 17) tiles[x, y]  += 12;
                if (x == 24 && y == 17) tiles[x, y] = 10;
                if (x == 24 && y == 18) tiles[x, y] = 3;
                if (x == 25 && y == 17) tiles[x, y] = 12;
                if (x == 25 && y == 18) tiles[x, y] = 5;

                if (x == 24)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 25)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 1;
                }
                if (x == 8 && y == 17) tiles[x, y] = 10;
                if (x == 8 && y == 18) tiles[x, y] = 3;
                if (x == 9 && y == 17) tiles[x, y] = 12;
                if (x == 9 && y == 18) tiles[x, y] = 5;

                if (x == 8)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 9)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 7 || x == 10) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 7 || x == 10) tiles[x, y] = 1;
                }
                //least need for one portal left side
                if (x == 16 && y == 17) tiles[x, y] = 10;
                if (x == 16 && y == 18) tiles[x, y] = 3;
                if (x == 17 && y == 17) tiles[x, y] = 12;
                if (x == 17 && y == 18) tiles[x, y] = 5;

                if (x == 16)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 17)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 15 || x == 18) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 15 || x == 18) tiles[x, y] = 1;
                }
            }
        }
    }
    // Level 11 runs on the 55 by 55 grid but builds roads only near the middle: one crossing at
    // columns 24/25, three stubs off row 18 at x = 17, 13 and 9, and three off row 17 at x = 10,
    // 14 and 18.
    if (level == 11)
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                if (x == 24) tiles[x, y]  += 3;
                if (x == 25) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 24 && y == 17) tiles[x, y] = 10;
                if (x == 24 && y == 18) tiles[x, y] = 3;
                if (x == 25 && y == 17) tiles[x, y] = 12;
                if (x == 25 && y == 18) tiles[x, y] = 5;

                if (x == 24)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 25)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 1;
                }
                // Stub off row 18 at (17,18): 5 + 2 = 7 opens column 17 up to (17,21), and column
                // 18 returns to (18,18). The same shape follows at (13,18) and (9,18).
                if (x == 18)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 4;
                }
                if (x == 17)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 2;
                }
                if (x == 17 && y == 18) tiles[x, y] += 2;

                if (x == 14)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 4;
                }
                if (x == 13)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 2;
                }
                if (x == 13 && y == 18) tiles[x, y] += 2;

                if (x == 10)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 4;
                }
                if (x == 9)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 2;
                }
                if (x == 9 && y == 18) tiles[x, y] += 2;

                // Stubs off row 17: (10,17), (14,17) and (18,17) each go from 10 to 14, opening a
                // path down the second column of each pair to y = 14 while the first column
                // returns into row 17. Columns 9, 10, 13, 14, 17 and 18 therefore carry stubs on
                // both sides of the row pair.
                if (x == 9)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 10)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 10 && y == 17) tiles[x, y]  += 4;

                if (x == 13)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 14)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 14 && y == 17) tiles[x, y]  += 4;

                if (x == 17)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 18)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 18 && y == 17) tiles[x, y]  += 4;
            }
        }
    }
    // Level 12: one crossing of columns 6/7 with rows 17/18, with fringe at x = 5 and 8, plus two
    // stubs at x = 26/27, one off each row.
    if (level == 12)
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                if (x == 6) tiles[x, y]  += 3;
                if (x == 7) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 6 && y == 17) tiles[x, y] = 10;
                if (x == 6 && y == 18) tiles[x, y] = 3;
                if (x == 7 && y == 17) tiles[x, y] = 12;
                if (x == 7 && y == 18) tiles[x, y] = 5;

                if (x == 6)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 7)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 5 || x == 8) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 5 || x == 8) tiles[x, y] = 1;
                }
                // Stub off row 18 at (26,18): 5 + 2 = 7 opens column 26 up to (26,21), and column
                // 27 returns to (27,18).
                if (x == 27)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 4;
                }
                if (x == 26)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 2;
                }
                if (x == 26 && y == 18) tiles[x, y] += 2;

                // Stub off row 17 at (27,17): 10 + 4 = 14 opens column 27 down to (27,14), and
                // column 26 returns to (26,17).
                if (x == 26)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 27)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 27 && y == 17) tiles[x, y]  += 4;
            }
        }
    }
    // Level 13 writes exactly the same cells and codes as level 9.
    if (level == 13)
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                if (x == 24) tiles[x, y]  += 3;
                if (x == 25) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 8) tiles[x, y]  += 3;
                if (x == 9) tiles[x, y]  += 12;
                if (x == 24 && y == 17) tiles[x, y] = 10;
                if (x == 24 && y == 18) tiles[x, y] = 3;
                if (x == 25 && y == 17) tiles[x, y] = 12;
                if (x == 25 && y == 18) tiles[x, y] = 5;

                if (x == 24)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 25)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 1;
                }
                if (x == 8 && y == 17) tiles[x, y] = 10;
                if (x == 8 && y == 18) tiles[x, y] = 3;
                if (x == 9 && y == 17) tiles[x, y] = 12;
                if (x == 9 && y == 18) tiles[x, y] = 5;

                if (x == 8)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 9)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 7 || x == 10) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 7 || x == 10) tiles[x, y] = 1;
                }
            }
        }
    }
    // Level 14: crossings at columns 6/7 and 16/17 on rows 17/18, plus the two x = 26/27 stubs of
    // level 12.
    if (level == 14)
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                if (x == 6) tiles[x, y]  += 3;
                if (x == 7) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 16) tiles[x, y]  += 3;
                if (x == 17) tiles[x, y]  += 12;
                if (x == 6 && y == 17) tiles[x, y] = 10;
                if (x == 6 && y == 18) tiles[x, y] = 3;
                if (x == 7 && y == 17) tiles[x, y] = 12;
                if (x == 7 && y == 18) tiles[x, y] = 5;

                if (x == 6)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 7)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 5 || x == 8) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 5 || x == 8) tiles[x, y] = 1;
                }
                // Second crossing at columns 16/17, with the same loop and fringe codes as level
                // 1's crossing.
                if (x == 16 && y == 17) tiles[x, y] = 10;
                if (x == 16 && y == 18) tiles[x, y] = 3;
                if (x == 17 && y == 17) tiles[x, y] = 12;
                if (x == 17 && y == 18) tiles[x, y] = 5;

                if (x == 16)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 17)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 15 || x == 18) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 15 || x == 18) tiles[x, y] = 1;
                }
                if (x == 27)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 4;
                }
                if (x == 26)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 2;
                }
                if (x == 26 && y == 18) tiles[x, y] += 2;

                if (x == 26)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 27)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 27 && y == 17) tiles[x, y]  += 4;
            }
        }
    }
    // Level 15: the layout of level 7 plus the stub off column 24 at rows 22/23 from level 4.
    if (level == 15)
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                if (x == 24) tiles[x, y]  += 3;
                if (x == 25) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 8) tiles[x, y]  += 3;
                if (x == 9) tiles[x, y]  += 12;
                if (x == 24 && y == 17) tiles[x, y] = 10;
                if (x == 24 && y == 18) tiles[x, y] = 3;
                if (x == 25 && y == 17) tiles[x, y] = 12;
                if (x == 25 && y == 18) tiles[x, y] = 5;

                if (x == 24)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 25)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 1;
                }
                if (x == 8 && y == 17) tiles[x, y] = 10;
                if (x == 8 && y == 18) tiles[x, y] = 3;
                if (x == 9 && y == 17) tiles[x, y] = 12;
                if (x == 9 && y == 18) tiles[x, y] = 5;

                if (x == 8)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 9)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 7 || x == 10) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 7 || x == 10) tiles[x, y] = 1;
                }
                // Stub off column 24: (24,22) goes from 3 to 11, leading out through (23,22) and
                // (22,22) to (21,22), with row 23 returning to (24,23).
                if (y == 23)
                {
                    if (x == 22 || x == 23) tiles[x, y] = 1;
                }
                if (y == 22)
                {
                    if (x == 22 || x == 23) tiles[x, y] = 8;
                }
                if (x == 24 && y == 22) tiles[x, y]  += 8;

                if (x == 15)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 4;
                }
                if (x == 14)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 2;
                }
                if (x == 14 && y == 18) tiles[x, y] += 2;

                if (x == 19)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 20)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 20 && y == 17) tiles[x, y]  += 4;
            }
        }
    }
    // Level 16: the two crossings of level 9 plus one stub off row 17 at (18,17).
    if (level == 16)
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                if (x == 24) tiles[x, y]  += 3;
                if (x == 25) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 8) tiles[x, y]  += 3;
                if (x == 9) tiles[x, y]  += 12;
                if (x == 24 && y == 17) tiles[x, y] = 10;
                if (x == 24 && y == 18) tiles[x, y] = 3;
                if (x == 25 && y == 17) tiles[x, y] = 12;
                if (x == 25 && y == 18) tiles[x, y] = 5;

                if (x == 24)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 25)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 1;
                }
                if (x == 8 && y == 17) tiles[x, y] = 10;
                if (x == 8 && y == 18) tiles[x, y] = 3;
                if (x == 9 && y == 17) tiles[x, y] = 12;
                if (x == 9 && y == 18) tiles[x, y] = 5;

                if (x == 8)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 9)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 7 || x == 10) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 7 || x == 10) tiles[x, y] = 1;
                }
                // (18,17) goes from 10 to 14, opening column 18 down to (18,14); column 17 has no
                // lane in this level, so its code 2 cells lead back into row 17 at (17,17).
                if (x == 17)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 18)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 18 && y == 17) tiles[x, y]  += 4;
            }
        }
    }
    // Level 17 writes exactly the same cells and codes as level 7.
    if (level == 17)
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                if (x == 24) tiles[x, y]  += 3;
                if (x == 25) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 8) tiles[x, y]  += 3;
                if (x == 9) tiles[x, y]  += 12;
                if (x == 24 && y == 17) tiles[x, y] = 10;
                if (x == 24 && y == 18) tiles[x, y] = 3;
                if (x == 25 && y == 17) tiles[x, y] = 12;
                if (x == 25 && y == 18) tiles[x, y] = 5;

                if (x == 24)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 25)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 1;
                }
                if (x == 8 && y == 17) tiles[x, y] = 10;
                if (x == 8 && y == 18) tiles[x, y] = 3;
                if (x == 9 && y == 17) tiles[x, y] = 12;
                if (x == 9 && y == 18) tiles[x, y] = 5;

                if (x == 8)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 9)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 7 || x == 10) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 7 || x == 10) tiles[x, y] = 1;
                }
                if (x == 15)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 4;
                }
                if (x == 14)
                {
                    if (y == 19 || y == 20) tiles[x, y] = 2;
                }
                if (x == 14 && y == 18) tiles[x, y] += 2;

                if (x == 19)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 2;
                }
                if (x == 20)
                {
                    if (y == 15 || y == 16) tiles[x, y] = 4;
                }
                if (x == 20 && y == 17) tiles[x, y]  += 4;
            }
        }
    }
    // Level 18 writes exactly the same cells and codes as level 10.
    if (level == 18)
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                if (x == 24) tiles[x, y]  += 3;
                if (x == 25) tiles[x, y]  += 12;
                if (y == 17) tiles[x, y]  += 10;
                if (y == 18) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 8) tiles[x, y]  += 3;
                if (x == 9) tiles[x, y]  += 12;
                if (x == 16) tiles[x, y]  += 3;
                if (x == 17) tiles[x, y]  += 12;
                if (x == 24 && y == 17) tiles[x, y] = 10;
                if (x == 24 && y == 18) tiles[x, y] = 3;
                if (x == 25 && y == 17) tiles[x, y] = 12;
                if (x == 25 && y == 18) tiles[x, y] = 5;

                if (x == 24)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 25)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 1;
                }
                if (x == 8 && y == 17) tiles[x, y] = 10;
                if (x == 8 && y == 18) tiles[x, y] = 3;
                if (x == 9 && y == 17) tiles[x, y] = 12;
                if (x == 9 && y == 18) tiles[x, y] = 5;

                if (x == 8)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 9)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 7 || x == 10) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 7 || x == 10) tiles[x, y] = 1;
                }
                if (x == 16 && y == 17) tiles[x, y] = 10;
                if (x == 16 && y == 18) tiles[x, y] = 3;
                if (x == 17 && y == 17) tiles[x, y] = 12;
                if (x == 17 && y == 18) tiles[x, y] = 5;

                if (x == 16)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 2;
                }
                if (x == 17)
                {
                    if (y == 19 || y == 16) tiles[x, y] = 4;
                }
                if (y == 17)
                {
                    if (x == 15 || x == 18) tiles[x, y] = 8;
                }
                if (y == 18)
                {
                    if (x == 15 || x == 18) tiles[x, y] = 1;
                }
            }
        }
    }
    // Levels above 20, on the 55 by 55 grid: three column pairs with limited spans (3/4 for y
    // below 28, 14/15 for y above 25, 24/25 up to y = 39 or 40) and three full-width row pairs
    // (19/20, 26/27, 39/40), with hand-set crossings, junctions and many stubs.
    if (level > 20)
    {
        for (int x = 0; x < mapSizeX; x++)
        {
            for (int y = 0; y < mapSizeY; y++)
            {
                // The span limits make column pairs stop part way: columns 3/4 end at y = 27,
                // where they meet row pair 26/27 as a junction, and columns 14/15 begin at y = 26.
                if (x == 3 && y < 28) tiles[x, y]  += 3;
                if (x == 14 && y > 25) tiles[x, y]  += 3;
                if (x == 24 && y < 40) tiles[x, y]  += 3;
                if (x == 4 && y < 28) tiles[x, y]  += 12;
                if (x == 15 && y > 25) tiles[x, y]  += 12;
                if (x == 25 && y < 41) tiles[x, y]  += 12;
                // Row sums stack on the column sums; for example (24,19) starts as 3 + 10 = 13 and
                // (4,27) as 12 + 5 = 17 before the fixed codes below replace them.
                if (y == 19) tiles[x, y]  += 10;
                if (y == 26) tiles[x, y]  += 10;
                if (y == 39) tiles[x, y]  += 10;
                if (y == 20) tiles[x, y]  += 5;
                if (y == 27) tiles[x, y]  += 5;
                if (y == 40) tiles[x, y]  += 5;
                //least need for one portal left side
                if (x == 3 && y == 26) tiles[x, y] = 2;
                // The junction where column pair 3/4 ends at rows 26/27 gets its own codes instead
                // of a loop. After the later += 8 at (3,26) and += 2 at (3,27), the final codes
                // are (3,26)=10, (3,27)=3, (4,26)=5 and (4,27)=13; for example 13 links (3,27),
                // (4,26) and (5,27).
                if (x == 3 && y == 27) tiles[x, y] = 1;
                if (x == 4 && y == 26) tiles[x, y] = 5;
                if (x == 4 && y == 27) tiles[x, y] = 13;

                // Crossing of columns 14/15 with rows 39/40: the usual loop and fringe pattern,
                // shifted to x = 13..16 and y = 38..41.
                if (x == 14 && y == 39) tiles[x, y] = 10;
                if (x == 14 && y == 40) tiles[x, y] = 3;
                if (x == 15 && y == 39) tiles[x, y] = 12;
                if (x == 15 && y == 40) tiles[x, y] = 5;
                if (x == 14)
                {
                    if (y == 41 || y == 38) tiles[x, y] = 2;
                }
                if (x == 15)
                {
                    if (y == 41 || y == 38) tiles[x, y] = 4;
                }
                if (y == 39)
                {
                    if (x == 13 || x == 16) tiles[x, y] = 8;
                }
                if (y == 40)
                {
                    if (x == 13 || x == 16) tiles[x, y] = 1;
                }


                // Crossing of columns 24/25 with rows 19/20, with fringe at y = 18 and 21 and x =
                // 23 and 26.
                if (x == 24 && y == 19) tiles[x, y] = 10;
                if (x == 24 && y == 20) tiles[x, y] = 3;
                if (x == 25 && y == 19) tiles[x, y] = 12;
                if (x == 25 && y == 20) tiles[x, y] = 5;
                if (x == 24)
                {
                    if (y == 18 || y == 21) tiles[x, y] = 2;
                }
                if (x == 25)
                {
                    if (y == 18 || y == 21) tiles[x, y] = 4;
                }
                if (y == 19)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 8;
                }
                if (y == 20)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 1;
                }
                if (y == 40)
                {
                    if (x == 13 || x == 16) tiles[x, y] = 1;
                }

                // Crossing of columns 24/25 with rows 26/27, with fringe at y = 25 and 28 and x =
                // 23 and 26.
                if (x == 24 && y == 26) tiles[x, y] = 10;
                if (x == 24 && y == 27) tiles[x, y] = 3;
                if (x == 25 && y == 26) tiles[x, y] = 12;
                if (x == 25 && y == 27) tiles[x, y] = 5;
                if (x == 24)
                {
                    if (y == 25 || y == 28) tiles[x, y] = 2;
                }
                if (x == 25)
                {
                    if (y == 25 || y == 28) tiles[x, y] = 4;
                }
                if (y == 26)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 8;
                }
                if (y == 27)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 1;
                }

                // Crossing of columns 3/4 with rows 19/20, with fringe at x = 2 and 5 and y = 18
                // and 21.
                if (x == 3 && y == 19) tiles[x, y] = 10;
                if (x == 3 && y == 20) tiles[x, y] = 3;
                if (x == 4 && y == 19) tiles[x, y] = 12;
                if (x == 4 && y == 20) tiles[x, y] = 5;
                if (x == 3)
                {
                    if (y == 18 || y == 21) tiles[x, y] = 2;
                }
                if (x == 4)
                {
                    if (y == 18 || y == 21) tiles[x, y] = 4;
                }
                if (y == 19)
                {
                    if (x == 2 || x == 5) tiles[x, y] = 8;
                }
                if (y == 20)
                {
                    if (x == 2 || x == 5) tiles[x, y] = 1;
                }
                // Crossing of columns 14/15 with rows 26/27; the fringe cells at y = 25 lie below
                // where these lanes begin, so they only hold the single-exit codes set here.
                if (x == 14 && y == 26) tiles[x, y] = 10;
                if (x == 14 && y == 27) tiles[x, y] = 3;
                if (x == 15 && y == 26) tiles[x, y] = 12;
                if (x == 15 && y == 27) tiles[x, y] = 5;
                if (x == 14)
                {
                    if (y == 25 || y == 28) tiles[x, y] = 2;
                }
                if (x == 15)
                {
                    if (y == 25 || y == 28) tiles[x, y] = 4;
                }
                if (y == 26)
                {
                    if (x == 13 || x == 16) tiles[x, y] = 8;
                }
                if (y == 27)
                {
                    if (x == 13 || x == 16) tiles[x, y] = 1;
                }
                // Crossing of columns 24/25 with rows 39/40; column 25's added lane codes reach y
                // = 40 and column 24's stop at 39, but all four crossing cells are overwritten
                // here.
                if (x == 24 && y == 39) tiles[x, y] = 10;
                if (x == 24 && y == 40) tiles[x, y] = 3;
                if (x == 25 && y == 39) tiles[x, y] = 12;
                if (x == 25 && y == 40) tiles[x, y] = 5;
                if (x == 24)
                {
                    if (y == 38 || y == 41) tiles[x, y] = 2;
                }
                if (x == 25)
                {
                    if (y == 38 || y == 41) tiles[x, y] = 4;
                }
                if (y == 39)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 8;
                }
                if (y == 40)
                {
                    if (x == 23 || x == 26) tiles[x, y] = 1;
                }
                // Loop codes at x = 46/47 on rows 26/27; no column codes are added at x = 46/47,
                // so the arms at y = 25 and 28 are single cells, and for example (47,25)=4 leads
                // to (47,24) and (46,28)=2 to (46,29), both 0 cells.
                if (x == 46 && y == 26) tiles[x, y] = 10;
                if (x == 46 && y == 27) tiles[x, y] = 3;
                if (x == 47 && y == 26) tiles[x, y] = 12;
                if (x == 47 && y == 27) tiles[x, y] = 5;
                if (x == 46)
                {
                    if (y == 25 || y == 28) tiles[x, y] = 2;
                }
                if (x == 47)
                {
                    if (y == 25 || y == 28) tiles[x, y] = 4;
                }
                if (y == 26)
                {
                    if (x == 45 || x == 48) tiles[x, y] = 8;
                }
                if (y == 27)
                {
                    if (x == 45 || x == 48) tiles[x, y] = 1;
                }
                // The same four-cell loop and single-cell arms on rows 19/20 at x = 46/47.
                if (x == 46 && y == 19) tiles[x, y] = 10;
                if (x == 46 && y == 20) tiles[x, y] = 3;
                if (x == 47 && y == 19) tiles[x, y] = 12;
                if (x == 47 && y == 20) tiles[x, y] = 5;
                if (x == 46)
                {
                    if (y == 18 || y == 21) tiles[x, y] = 2;
                }
                if (x == 47)
                {
                    if (y == 18 || y == 21) tiles[x, y] = 4;
                }
                if (y == 19)
                {
                    if (x == 45 || x == 48) tiles[x, y] = 8;
                }
                if (y == 20)
                {
                    if (x == 45 || x == 48) tiles[x, y] = 1;
                }
                // Stubs on both sides of column pair 24/25 at rows 6/7, 10/11, 14/15 and 33/34. On
                // the right, (25,7) goes from 12 to 13, adding exit x+1 out through (26,7) and
                // (27,7) to (28,7), a 0 cell, while row 6 cells with code 8 point back to (25,6).
                if (y == 6)
                {
                    if (x == 26 || x == 27) tiles[x, y] = 8;
                }
                if (y == 7)
                {
                    if (x == 26 || x == 27) tiles[x, y] = 1;
                }
                if (x == 25 && y == 7) tiles[x, y] += 1;
                // The same right-hand stub at rows 10/11, where (25,11) becomes 13.
                if (y == 10)
                {
                    if (x == 26 || x == 27) tiles[x, y] = 8;
                }
                if (y == 11)
                {
                    if (x == 26 || x == 27) tiles[x, y] = 1;
                }
                if (x == 25 && y == 11) tiles[x, y] += 1;
                // The same right-hand stub at rows 14/15, where (25,15) becomes 13.
                if (y == 14)
                {
                    if (x == 26 || x == 27) tiles[x, y] = 8;
                }
                if (y == 15)
                {
                    if (x == 26 || x == 27) tiles[x, y] = 1;
                }
                if (x == 25 && y == 15) tiles[x, y] += 1;
                // The same right-hand stub at rows 33/34; y = 34 is inside column 25's span, so
                // (25,34) also goes from 12 to 13.
                if (y == 33)
                {
                    if (x == 26 || x == 27) tiles[x, y] = 8;
                }
                if (y == 34)
                {
                    if (x == 26 || x == 27) tiles[x, y] = 1;
                }
                if (x == 25 && y == 34) tiles[x, y] += 1;
                // Left of column 3 the row pair 26/27 keeps only straight exits: (1,26) and (2,26)
                // become 8, (1,27) and (2,27) become 1, and (3,26) goes from 2 to 10 so it also
                // leads west into that segment; at x = 0 the row codes 10 and 5 still link the two
                // rows.
                if (y == 27)
                {
                    if (x == 1 || x == 2) tiles[x, y] = 1;
                }
                if (y == 26)
                {
                    if (x == 1 || x == 2) tiles[x, y] = 8;
                }
                if (x == 3 && y == 26) tiles[x, y] += 8;
                // Mirror stubs on the left of column 24 at the same row pairs: (24,6) goes from 3
                // to 11, adding exit x-1 out through (23,6) and (22,6) to (21,6), a 0 cell, while
                // row 7 cells with code 1 lead back to (24,7).
                if (y == 7)
                {
                    if (x == 22 || x == 23) tiles[x, y] = 1;
                }
                if (y == 6)
                {
                    if (x == 22 || x == 23) tiles[x, y] = 8;
                }
                if (x == 24 && y == 6) tiles[x, y] += 8;
                // The same left-hand stub at rows 10/11, where (24,10) becomes 11.
                if (y == 11)
                {
                    if (x == 22 || x == 23) tiles[x, y] = 1;
                }
                if (y == 10)
                {
                    if (x == 22 || x == 23) tiles[x, y] = 8;
                }
                if (x == 24 && y == 10) tiles[x, y] += 8;
                // The same left-hand stub at rows 14/15, where (24,14) becomes 11.
                if (y == 15)
                {
                    if (x == 22 || x == 23) tiles[x, y] = 1;
                }
                if (y == 14)
                {
                    if (x == 22 || x == 23) tiles[x, y] = 8;
                }
                if (x == 24 && y == 14) tiles[x, y] += 8;
                // The same left-hand stub at rows 33/34, where (24,33) becomes 11.
                if (y == 34)
                {
                    if (x == 22 || x == 23) tiles[x, y] = 1;
                }
                if (y == 33)
                {
                    if (x == 22 || x == 23) tiles[x, y] = 8;
                }
                if (x == 24 && y == 33) tiles[x, y] += 8;
                // Stubs off row 19 at x = 10 and 16: (10,19) and (16,19) go from 10 to 14, opening
                // a path down the second column of each pair to y = 16, while the first column's
                // code 2 leads back into row 19.
                if (x == 9)
                {
                    if (y == 17 || y == 18) tiles[x, y] = 2;
                }
                if (x == 10)
                {
                    if (y == 17 || y == 18) tiles[x, y] = 4;
                }
                if (x == 10 && y == 19) tiles[x, y] += 4;
                if (x == 15)
                {
                    if (y == 17 || y == 18) tiles[x, y] = 2;
                }
                if (x == 16)
                {
                    if (y == 17 || y == 18) tiles[x, y] = 4;
                }
                if (x == 16 && y == 19) tiles[x, y] += 4;
                // Stubs off row 27 at x = 3, 9, 34 and 39, each adding bit 2 to the lower-x cell
                // so a path runs up that column to y = 30, with the other column's code 4 leading
                // back to row 27; (3,27) becomes 1 + 2 = 3 because it was set to 1 above, the
                // others 5 + 2 = 7.
                if (x == 4)
                {
                    if (y == 28 || y == 29) tiles[x, y] = 4;
                }
                if (x == 3)
                {
                    if (y == 28 || y == 29) tiles[x, y] = 2;
                }
                if (x == 3 && y == 27) tiles[x, y] += 2;
                if (x == 10)
                {
                    if (y == 28 || y == 29) tiles[x, y] = 4;
                }
                if (x == 9)
                {
                    if (y == 28 || y == 29) tiles[x, y] = 2;
                }
                if (x == 9 && y == 27) tiles[x, y] += 2;
                if (x == 35)
                {
                    if (y == 28 || y == 29) tiles[x, y] = 4;
                }
                if (x == 34)
                {
                    if (y == 28 || y == 29) tiles[x, y] = 2;
                }
                if (x == 34 && y == 27) tiles[x, y] += 2;
                if (x == 40)
                {
                    if (y == 28 || y == 29) tiles[x, y] = 4;
                }
                if (x == 39)
                {
                    if (y == 28 || y == 29) tiles[x, y] = 2;
                }
                if (x == 39 && y == 27) tiles[x, y] += 2;
                // Stubs off row 40 at x = 21 and 27: 5 + 2 = 7 opens the lower-x column up to y =
                // 43, with the other column's code 4 leading back to row 40.
                if (x == 22)
                {
                    if (y == 41 || y == 42) tiles[x, y] = 4;
                }
                if (x == 21)
                {
                    if (y == 41 || y == 42) tiles[x, y] = 2;
                }
                if (x == 21 && y == 40) tiles[x, y] += 2;
                if (x == 28)
                {
                    if (y == 41 || y == 42) tiles[x, y] = 4;
                }
                if (x == 27)
                {
                    if (y == 41 || y == 42) tiles[x, y] = 2;
                }
                if (x == 27 && y == 40) tiles[x, y] += 2;
            }
        }
    }
}


}
