/*
 * Data for one border tile; Panel_Edge uses num to count the units whose borders cover the tile.
 */
using UnityEngine;

public class EdgeObj : MonoBehaviour {
	public Panel_Edge.Type type;
	public int num;
}
