/*
 * Holds a character's data record and, per action, tables of frame center points. cfgGravity
 * builds one table per action and fills it with getGravity for directions 4, 0, 2, 3 and 1. Each
 * entry maps a converted direction key to a table from frame id to that frame's (cx, cy). Nothing
 * is added while mTobj is null.
 */
using UnityEngine;
using System.Collections;
using pumpkin.swf;

public class SubCharacter {
	private Database.Character _data;
	public string pbFilePath = string.Empty;
	private AniObject.TObject mTobj;
	public Hashtable idleGravity=new Hashtable();
	public Hashtable runGravity=new Hashtable();
	public Hashtable fight1Gravity=new Hashtable();
	public Hashtable fight2Gravity=new Hashtable();
	public Hashtable cheerGravity=new Hashtable();
	public Hashtable deathGravity=new Hashtable();

	public Database.Character data { 
		get {
			return _data;
		}
		set {
			_data = value;
		}
	}
	private void cfgGravity(int act, out Hashtable map) {
		map = new Hashtable ();
		getGravity (act, 4, map);
		getGravity (act, 0, map);
		getGravity (act, 2, map);
		getGravity (act, 3, map);
		getGravity (act, 1, map);
	}
	private void getGravity(int act, int dir, Hashtable map) {
		if(mTobj == null){
			return;
		}
		// Actions are indexed by act; a null action still stores an empty frame table for this
		// direction.
		AniObject.TAction act1 = (AniObject.TAction)mTobj.actions [act];
		AniObject.TFrame frm;
		Hashtable fgrav = new Hashtable ();
		for (int i = 0; act1 != null && i < act1.frames.Count; i++) {
			frm = (AniObject.TFrame)act1.frames [i];
			if (frm != null && frm.direct == dir) {
				fgrav [frm.fid] = new Vector2 ((float)frm.cx, (float)frm.cy);
			}
		}
		// The key is the direction after Utl.chgDirect, not the raw value.
		map [Utl.chgDirect (dir)] = fgrav;
	}
}
