/*
 * Shows or hides the wall pieces that join a map unit to its built neighbours on a 40 by 40 grid.
 * init checks the four cells next to the unit in GLVar.lattices. For a left or up neighbour that
 * has a wallScript, it toggles that neighbour's bottomRight or bottomLeft piece; for a down or
 * right neighbour, it toggles this object's own bottomLeft or bottomRight piece. Type init shows
 * pieces and empty hides them.
 */
using UnityEngine;

public class WallScript : MonoBehaviour
{
	public static WallScript self ;
	
	public WallScript ()
	{
		// The static self always points to the most recently constructed instance.
		self = this;
	}
	
	public enum Type
	{
		topLeft = 0,
		topRight = 1,
		bottomLeft = 2,
		bottomRight = 3,
		init = 4,
		empty = 5,
	}
	
	
	public void initWall(Vector2 v2 , GameObject go , WallScript.Type type)
	{
		if(go != null)
		{
			// The own piece starts hidden, so it stays off when the neighbour is off the grid,
			// empty, or has no wallScript.
			NGUITools.SetActive(go , false);
		}
		if(v2.x >= 0 && v2.x <= 39 && v2.y >= 0 && v2.y <=39)
		{
			var smap = GLVar.lattices[(int)v2.x  , (int)v2.y] ;
			if(smap != null)
			{
				var wallS = smap.wallScript ;
				if(wallS != null)
				{
					var b9 = (SBuilding)smap ;
					if(b9 != null)
					{
						switch(type)
						{
							case WallScript.Type.topLeft :
								NGUITools.SetActive(wallS.bottomRight , true);
								break ;
							case WallScript.Type.topRight :
								NGUITools.SetActive(wallS.bottomLeft , true);
								break ;
							case WallScript.Type.bottomLeft :
								if(go != null)
								{
									NGUITools.SetActive(go , true);
								}
								break ;
							case WallScript.Type.bottomRight :
								if(go != null)
								{
									NGUITools.SetActive(go , true);
								}
								break ;
						}
					}
				}
			}
		}
	}
	
	public void emptyWall(Vector2 v2 , GameObject go , WallScript.Type type)
	{
		// Unlike initWall, go is not hidden up front, so a piece is left as it was when no built
		// neighbour is found.
		if(v2.x >= 0 && v2.x <= 39 && v2.y >= 0 && v2.y <=39)
		{
			var smap = GLVar.lattices[(int)v2.x  , (int)v2.y] ;
			if(smap != null)
			{
				var wallS = smap.wallScript ;
				if(wallS != null)
				{
					var b9 = (SBuilding)smap ;
					if(b9 != null)
					{
						switch(type)
						{
							case WallScript.Type.topLeft :
								NGUITools.SetActive(wallS.bottomRight , false);
								break ;
							case WallScript.Type.topRight :
								NGUITools.SetActive(wallS.bottomLeft , false);
								break ;
							case WallScript.Type.bottomLeft :
								if(go != null)
								{
									NGUITools.SetActive(go , false);
								}
								break ;
							case WallScript.Type.bottomRight :
								if(go != null)
								{
									NGUITools.SetActive(go , false);
								}
								break ;
						}
					}
				}
			}
		}
	}
	//*********************init
	public void init(SMapUnit sm , WallScript.Type type)
	{
		var map = sm.mapXY ;
		var vleft = new Vector2(map.x - 1, map.y) ;
		// Up is y - 1 and down is y + 1; for example, unit (5,5) checks (4,5), (5,4), (5,6) and
		// (6,5).
		var vup   = new Vector2(map.x , map.y - 1) ; 
		var vdown = new Vector2(map.x , map.y + 1) ;
		var vright = new Vector2(map.x + 1, map.y) ;
		
		// The two checks are separate ifs, so any other Type does nothing.
		if(type == WallScript.Type.init)
		{
			initWall(vleft , null , WallScript.Type.topLeft);   
			initWall(vup   , null , WallScript.Type.topRight);    
			initWall(vdown ,bottomLeft, WallScript.Type.bottomLeft);    
			initWall(vright , bottomRight, WallScript.Type.bottomRight);
		}
		if(type == WallScript.Type.empty)
		{
			emptyWall(vleft , null , WallScript.Type.topLeft);   
			emptyWall(vup   , null , WallScript.Type.topRight) ;   
			emptyWall(vdown , bottomLeft , WallScript.Type.bottomLeft) ;  
			emptyWall(vright ,bottomRight , WallScript.Type.bottomRight) ;
		}
	}
	
	public GameObject bottomLeft ;
	public GameObject bottomRight ;
}
