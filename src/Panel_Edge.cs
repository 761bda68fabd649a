/*
 * Keeps reference-counted border tiles on a 40 by 40 grid held in GLVar.edges. add covers the
 * unit's tile block plus a one-tile ring around it; it borrows a pooled EdgeObj for each empty
 * cell and raises the count of occupied ones. empty walks the same square and releases a tile once
 * its count reaches zero. The borders of neighboring units therefore share one tile object where
 * they overlap.
 */
using UnityEngine;

public class Panel_Edge : MonoBehaviour {
	public enum Type {
		topLeft = 0,
		bottomLeft = 1,
		topRight = 2,
		bottomRight = 3,
	}
	public static void add(SMapUnit mapUnit){
		int size = mapUnit.tiled._num;
		Vector3 stv = new Vector3 (0, 756, 0);
		int startX = (int)(mapUnit.mapXY.x - 1);
		int startY = (int)(mapUnit.mapXY.y - 1);
		// A size of 3 at mapXY (5, 5) gives a 5 by 5 square from (4, 4) to (8, 8).
		int dif = size + 2;
		for (int j =0; j < dif; j++) {
			for (int i =0; i <dif; i++) {
				int x = startX + j;
				int y = startY + i;
				
				// Cells off the 0 to 39 grid are skipped, so units at the map edge get only part
				// of the ring.
				if(x >= 0 && y >=0 && x <= 39 && y <= 39){
					EdgeObj edge = GLVar.edges[x,y];
					if(edge == null){
						edge = SCfg.self.edgePool.borrowObject();
						// STown.edges tracks the tile without duplicates.
						if(!STown.edges.Contains(edge)){
							STown.edges.Add(edge);
						}
						edge.transform.localPosition = Vector3.one;
						UISprite tSprite = edge.GetComponent<UISprite>();
						if(tSprite != null){
							// Tiles are tinted red in fight and playback modes and white
							// otherwise, both with alpha 100.
							if(GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack){
								tSprite.color = Utl.newColor(156,29,29,100);
							}else{
								tSprite.color = Utl.newColor(255,255,255,100);
							}
						}
						edge.transform.parent = STown.edgesPanel.transform;
						edge.gameObject.transform.localScale = new Vector3(54,42,0);
						edge.gameObject.transform.localEulerAngles = Vector3.zero;
						edge.transform.localPosition = STown.getByXy(x,y) + stv;
						edge.name = x + "-" + y;
						// A new tile starts at count 1, and each later unit that covers it adds
						// one.
						edge.num = 1;
						GLVar.edges[x,y] = edge;
						NGUITools.SetActive(edge.gameObject, true);
					}else{
						edge.num ++;
					}
				}
				
			}
		}
	}
	public static void empty(Vector2 v2,int size){
		// Tiles are released only in normal mode; in other modes the counts stay unchanged.
		if (GLVar.currMode != GLVar.Mode.normal) {
			return;
		}
		size = size + 2;
		int startX = (int)(v2.x - 1);
		int startY = (int)(v2.y - 1);
		for (int j =0; j < size; j++) {
			for (int i =0; i <size; i++) {
				int x = startX + j;
				int y = startY + i;
				if(x < 0 || y < 0 || x > 39 || y > 39){
					continue;
				}
				EdgeObj edge = GLVar.edges[x,y];
				if(edge != null){
					edge.num--;
					// At zero, the tile is hidden, dropped from STown.edges, returned to the pool,
					// and its grid cell is cleared so add can borrow a fresh one.
					if(edge.num < 1){
						edge.num = 0;
						NGUITools.SetActive(edge.gameObject, false);
						if(STown.edges.Contains(edge)){
							STown.edges.Remove(edge);
						}
						SCfg.self.edgePool.returnObject(edge);
						GLVar.edges[x,y] = null;
					}else{
						GLVar.edges[x,y] =edge;
					}
				}
			}
		}
	}
}
