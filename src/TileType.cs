/*
 * Serializable tile description: name, type code and four corner flags.
 */
using UnityEngine;

[System.Serializable]
public class TileType
{
    public string name;
    public int type;
    public bool botL;
    public bool botR;
    public bool topL;
    public bool topR;
}
