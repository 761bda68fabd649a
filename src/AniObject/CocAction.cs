/*
 * Defines serializable animation and level records and a tag-based factory for them. Each record
 * class carries a constant _CID tag, a shared _G instance, and a writeObject/readObject pair that
 * moves its fields through the Toolkit.B2Serial helpers in one fixed order. When a record reads a
 * nested list, it names the element type through that type's _G. TObject holds a list of TAction,
 * each TAction holds a list of TFrame, and TLevel holds four lists of building, obstacle, trap and
 * deco placements. GBean maps a tag to a fresh instance with default field values, which the
 * caller then fills with readObject.
 */
using System;
using System.Collections;
using UnityEngine;
using Toolkit;

namespace AniObject
{
    /// <summary>
    /// CMD and the switch in newInstance list the same nine tags, and each tag equals the _CID of
    /// the class it creates, so adding a record type means updating CMD, the switch and the new
    /// class's _CID together.
    /// </summary>
    public class GBean
    {
		
		
        public GBean()
        {
        }
        public static Toolkit.NewSet CMD  = Toolkit.NewSet.create()
			    .Add(-803218518)
	    .Add(-1069680124)
	    .Add(-1821979271)
	    .Add(-1816805488)
	    .Add(848930404)
	    .Add(1019996253)
	    .Add(-1653455297)
	    .Add(1020485341)
	    .Add(-403636045)
			;
        /// <summary>
        /// Returns true only for tags added to CMD, so a caller can tell an unknown tag from a
        /// known one before asking newInstance for an object.
        /// </summary>
        public static bool withIn(int tag)
        {
		return CMD.Contains(tag);
		}
		/// <summary>
		/// Returns a new, unfilled instance for a registered tag, or null for any other tag, so
		/// callers must check for null before calling readObject on the result. Example: tag
		/// -1821979271, which is TFrame._CID, yields a TFrame whose four ints are still 0.
		/// </summary>
		public static Toolkit.B2Serial newInstance(int tag)
        {
		switch(tag){ 
			    
	    	    case -803218518: 
		    return new TAction();
	    	    case -1069680124: 
		    return new TActionType();
	    	    case -1821979271: 
		    return new TFrame();
	    	    case -1816805488: 
		    return new TLevel();
	    	    case 848930404: 
		    return new TLevelBuilding();
	    	    case 1019996253: 
		    return new TLevelDeco();
	    	    case -1653455297: 
		    return new TLevelObstacle();
	    	    case 1020485341: 
		    return new TLevelTrap();
	    	    case -403636045: 
		    return new TObject();
	    			default:
					return null;
		}
		}
    }

	
    public class TAction : Toolkit.B2Serial
    {
	public const int _CID = -803218518;
	
		/// <summary>
		/// _G is passed to readList by TObject.readObject to name TAction as the element type;
		/// nothing here fills it with data.
		/// </summary>
		public static TAction _G = new TAction();

	public int type = 0;
	public System.Collections.ArrayList frames = null;
	
    public TAction()
	{
	}	
	
		/// <summary>
		/// Field order here is the stream layout, type first and then frames, and readObject must
		/// consume them in exactly the same order or every later value is misread.
		/// </summary>
		public override void writeObject(Toolkit.B2Output _out)
		{
				writeInt(_out ,type);
				writeList(_out ,frames);
		}
		
		public override void readObject(Toolkit.B2Input _in)
		{
				type = readInt(_in);
				// The as cast leaves frames null instead of throwing if readList returns anything
				// other than an ArrayList.
				frames = readList(_in ,TFrame._G) as System.Collections.ArrayList;
		}
		
		
		/// <summary>
		/// Builds a TAction with default fields and lets readObject fill it; _in must be positioned
		/// at the start of a TAction record.
		/// </summary>
		public static TAction readInstance(Toolkit.B2Input _in)
		{
				TAction _item = new TAction();
				_item.readObject(_in);
				return _item;
		}
		public string ToString()
		{
				return "TAction" + "[" + "type=" + type + ", " + "frames=" + frames + "]"  ;
		}
    }

	
    public class TActionType : Toolkit.B2Serial
    {
	public const int _CID = -1069680124;
	
		public static TActionType _G = new TActionType();

	public int attack1 = 0;
	public int attack2 = 0;
	public int cheer1 = 0;
	public int death_1 = 0;
	public int idle1 = 0;
	public int run1 = 0;
	
    public TActionType()
	{
	}	
	
		/// <summary>
		/// Writes the six ints in declaration order and readObject reads them back in that order,
		/// so renaming a field changes nothing in the stream, while reordering or inserting one has
		/// to change both methods.
		/// </summary>
		public override void writeObject(Toolkit.B2Output _out)
		{
				writeInt(_out ,attack1);
				writeInt(_out ,attack2);
				writeInt(_out ,cheer1);
				writeInt(_out ,death_1);
				writeInt(_out ,idle1);
				writeInt(_out ,run1);
		}
		
		public override void readObject(Toolkit.B2Input _in)
		{
				attack1 = readInt(_in);
				attack2 = readInt(_in);
				cheer1 = readInt(_in);
				death_1 = readInt(_in);
				idle1 = readInt(_in);
				run1 = readInt(_in);
		}
		
		
		public static TActionType readInstance(Toolkit.B2Input _in)
		{
				TActionType _item = new TActionType();
				_item.readObject(_in);
				return _item;
		}
		public string ToString()
		{
				return "TActionType" + "[" + "attack1=" + attack1 + ", " + "attack2=" + attack2 + ", " + "cheer1=" + cheer1 + ", " + "death_1=" + death_1 + ", " + "idle1=" + idle1 + ", " + "run1=" + run1 + "]"  ;
		}
    }

	
    public class TFrame : Toolkit.B2Serial
    {
	public const int _CID = -1821979271;
	
		public static TFrame _G = new TFrame();

	public int direct = 0;
	public int fid = 0;
	public int cx = 0;
	public int cy = 0;
	
    public TFrame()
	{
	}	
	
		/// <summary>
		/// Four ints per frame, always in the order direct, fid, cx, cy; readObject mirrors this
		/// order exactly.
		/// </summary>
		public override void writeObject(Toolkit.B2Output _out)
		{
				writeInt(_out ,direct);
				writeInt(_out ,fid);
				writeInt(_out ,cx);
				writeInt(_out ,cy);
		}
		
		public override void readObject(Toolkit.B2Input _in)
		{
				direct = readInt(_in);
				fid = readInt(_in);
				cx = readInt(_in);
				cy = readInt(_in);
		}
		
		
		public static TFrame readInstance(Toolkit.B2Input _in)
		{
				TFrame _item = new TFrame();
				_item.readObject(_in);
				return _item;
		}
		public string ToString()
		{
				return "TFrame" + "[" + "direct=" + direct + ", " + "fid=" + fid + ", " + "cx=" + cx + ", " + "cy=" + cy + "]"  ;
		}
    }

	
    public class TLevel : Toolkit.B2Serial
    {
	public const int _CID = -1816805488;
	
		public static TLevel _G = new TLevel();

	/// <summary>
	/// Each list holds one kind of placement and starts null until readObject replaces all four.
	/// </summary>
	public System.Collections.ArrayList buildings = null;
	public System.Collections.ArrayList obstacles = null;
	public System.Collections.ArrayList traps = null;
	public System.Collections.ArrayList decos = null;
	
    public TLevel()
	{
	}	
	
		/// <summary>
		/// The lists go out as buildings, obstacles, traps, decos, and readObject reads them in
		/// that order with the matching element type; swapping two lines in only one method would
		/// read one list's data with another list's element type.
		/// </summary>
		public override void writeObject(Toolkit.B2Output _out)
		{
				writeList(_out ,buildings);
				writeList(_out ,obstacles);
				writeList(_out ,traps);
				writeList(_out ,decos);
		}
		
		public override void readObject(Toolkit.B2Input _in)
		{
				buildings = readList(_in ,TLevelBuilding._G) as System.Collections.ArrayList;
				obstacles = readList(_in ,TLevelObstacle._G) as System.Collections.ArrayList;
				traps = readList(_in ,TLevelTrap._G) as System.Collections.ArrayList;
				decos = readList(_in ,TLevelDeco._G) as System.Collections.ArrayList;
		}
		
		
		public static TLevel readInstance(Toolkit.B2Input _in)
		{
				TLevel _item = new TLevel();
				_item.readObject(_in);
				return _item;
		}
		public string ToString()
		{
				return "TLevel" + "[" + "buildings=" + buildings + ", " + "obstacles=" + obstacles + ", " + "traps=" + traps + ", " + "decos=" + decos + "]"  ;
		}
    }

	
    public class TLevelBuilding : Toolkit.B2Serial
    {
	public const int _CID = 848930404;
	
		public static TLevelBuilding _G = new TLevelBuilding();

	public int id = 0;
	public int lvl = 0;
	public int x = 0;
	public int y = 0;
	
    public TLevelBuilding()
	{
	}	
	
		/// <summary>
		/// Unlike the deco, obstacle and trap records, a building carries lvl between id and the
		/// coordinates, giving four ints instead of three.
		/// </summary>
		public override void writeObject(Toolkit.B2Output _out)
		{
				writeInt(_out ,id);
				writeInt(_out ,lvl);
				writeInt(_out ,x);
				writeInt(_out ,y);
		}
		
		public override void readObject(Toolkit.B2Input _in)
		{
				id = readInt(_in);
				lvl = readInt(_in);
				x = readInt(_in);
				y = readInt(_in);
		}
		
		
		public static TLevelBuilding readInstance(Toolkit.B2Input _in)
		{
				TLevelBuilding _item = new TLevelBuilding();
				_item.readObject(_in);
				return _item;
		}
		public string ToString()
		{
				return "TLevelBuilding" + "[" + "id=" + id + ", " + "lvl=" + lvl + ", " + "x=" + x + ", " + "y=" + y + "]"  ;
		}
    }

	
    public class TLevelDeco : Toolkit.B2Serial
    {
	public const int _CID = 1019996253;
	
		public static TLevelDeco _G = new TLevelDeco();

	public int id = 0;
	public int x = 0;
	public int y = 0;
	
    public TLevelDeco()
	{
	}	
	
		/// <summary>
		/// Same three-int layout as TLevelObstacle and TLevelTrap; the three types differ only in
		/// their _CID and in which TLevel list they are read into.
		/// </summary>
		public override void writeObject(Toolkit.B2Output _out)
		{
				writeInt(_out ,id);
				writeInt(_out ,x);
				writeInt(_out ,y);
		}
		
		public override void readObject(Toolkit.B2Input _in)
		{
				id = readInt(_in);
				x = readInt(_in);
				y = readInt(_in);
		}
		
		
		public static TLevelDeco readInstance(Toolkit.B2Input _in)
		{
				TLevelDeco _item = new TLevelDeco();
				_item.readObject(_in);
				return _item;
		}
		public string ToString()
		{
				return "TLevelDeco" + "[" + "id=" + id + ", " + "x=" + x + ", " + "y=" + y + "]"  ;
		}
    }

	
    public class TLevelObstacle : Toolkit.B2Serial
    {
	public const int _CID = -1653455297;
	
		public static TLevelObstacle _G = new TLevelObstacle();

	public int id = 0;
	public int x = 0;
	public int y = 0;
	
    public TLevelObstacle()
	{
	}	
	
		public override void writeObject(Toolkit.B2Output _out)
		{
				writeInt(_out ,id);
				writeInt(_out ,x);
				writeInt(_out ,y);
		}
		
		public override void readObject(Toolkit.B2Input _in)
		{
				id = readInt(_in);
				x = readInt(_in);
				y = readInt(_in);
		}
		
		
		public static TLevelObstacle readInstance(Toolkit.B2Input _in)
		{
				TLevelObstacle _item = new TLevelObstacle();
				_item.readObject(_in);
				return _item;
		}
		public string ToString()
		{
				return "TLevelObstacle" + "[" + "id=" + id + ", " + "x=" + x + ", " + "y=" + y + "]"  ;
		}
    }

	
    public class TLevelTrap : Toolkit.B2Serial
    {
	public const int _CID = 1020485341;
	
		public static TLevelTrap _G = new TLevelTrap();

	public int id = 0;
	public int x = 0;
	public int y = 0;
	
    public TLevelTrap()
	{
	}	
	
		public override void writeObject(Toolkit.B2Output _out)
		{
				writeInt(_out ,id);
				writeInt(_out ,x);
				writeInt(_out ,y);
		}
		
		public override void readObject(Toolkit.B2Input _in)
		{
				id = readInt(_in);
				x = readInt(_in);
				y = readInt(_in);
		}
		
		
		public static TLevelTrap readInstance(Toolkit.B2Input _in)
		{
				TLevelTrap _item = new TLevelTrap();
				_item.readObject(_in);
				return _item;
		}
		public string ToString()
		{
				return "TLevelTrap" + "[" + "id=" + id + ", " + "x=" + x + ", " + "y=" + y + "]"  ;
		}
    }

	
    public class TObject : Toolkit.B2Serial
    {
	public const int _CID = -403636045;
	
		public static TObject _G = new TObject();

	public string name = String.Empty;
	public System.Collections.ArrayList actions = null;
	
    public TObject()
	{
	}	
	
		/// <summary>
		/// Writes name and then the action list; readObject reads name first to stay aligned with
		/// this layout.
		/// </summary>
		public override void writeObject(Toolkit.B2Output _out)
		{
				writeString(_out ,name);
				writeList(_out ,actions);
		}
		
		public override void readObject(Toolkit.B2Input _in)
		{
				name = readString(_in);
				// TAction._G names the element type, so each entry is a TAction with its own
				// nested frames list.
				actions = readList(_in ,TAction._G) as System.Collections.ArrayList;
		}
		
		
		/// <summary>
		/// Reads a whole object tree in one call: the name, then each action, and within each
		/// action its frames.
		/// </summary>
		public static TObject readInstance(Toolkit.B2Input _in)
		{
				TObject _item = new TObject();
				_item.readObject(_in);
				return _item;
		}
		public string ToString()
		{
				return "TObject" + "[" + "name=" + name + ", " + "actions=" + actions + "]"  ;
		}
    }

}
