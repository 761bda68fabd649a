// Stands in for NGUI 2.x (Tasharen Entertainment): UIGrid and UITable, which place their active
// children in rows and columns (by child name when `sorted`), at Start and when repositionNow is set.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	public bool repositionNow;

	bool mSaved;
	Vector3 mPanelPos;
	Vector4 mPanelClip;

	protected void Start()
	{
		SavePanel();
		Reposition();
	}

	protected void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>Cell i goes to column x, row y of the lines of maxPerLine (0: one line).</summary>
	public void Reposition()
	{
		List<Transform> list = UITable.ActiveChildren(transform, sorted);
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}

	/// <summary>The project's own addition: scrolls the list back to its start, i.e. puts the
	/// clipping panel above the grid back where and as it was when the grid started.</summary>
	public void resetPosition()
	{
		SavePanel();
		UIPanel panel = Panel();
		if (panel == null) return;
		panel.transform.localPosition = mPanelPos;
		panel.clipRange = mPanelClip;
	}

	/// <summary>The project's own addition: the number of cells shown (active children).</summary>
	public int Count()
	{
		return UITable.ActiveChildren(transform, false).Count;
	}

	UIPanel Panel()
	{
		return transform.parent != null ? transform.parent.GetComponent<UIPanel>() : null;
	}

	void SavePanel()
	{
		if (mSaved) return;
		UIPanel panel = Panel();
		if (panel == null) return;
		mSaved = true;
		mPanelPos = panel.transform.localPosition;
		mPanelClip = panel.clipRange;
	}
}

public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding = Vector2.zero;
	public bool sorted;
	public bool repositionNow;

	protected void Start() { Reposition(); }

	protected void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>Rows of `columns` cells (0: one row) going down; each column is as wide as its widest
	/// cell and each row as tall as its tallest, with `padding` around every cell.</summary>
	public void Reposition()
	{
		List<Transform> list = ActiveChildren(transform, sorted);
		int cols = columns > 0 ? columns : System.Math.Max(1, list.Count);
		int rows = (list.Count + cols - 1) / cols;
		float[] widths = new float[cols];
		float[] heights = new float[System.Math.Max(1, rows)];
		for (int i = 0; i < list.Count; ++i)
		{
			Vector2 size = CellSize(list[i]);
			widths[i % cols] = System.Math.Max(widths[i % cols], size.x);
			heights[i / cols] = System.Math.Max(heights[i / cols], size.y);
		}
		float y = 0f;
		for (int r = 0; r < rows; ++r)
		{
			float x = 0f;
			for (int c = 0; c < cols && r * cols + c < list.Count; ++c)
			{
				Transform t = list[r * cols + c];
				t.localPosition = new Vector3(x + padding.x, -(y + padding.y), t.localPosition.z);
				x += widths[c] + padding.x * 2f;
			}
			y += heights[r] + padding.y * 2f;
		}
	}

	/// <summary>The size of a cell: the largest widget in it, in pixels.</summary>
	static Vector2 CellSize(Transform cell)
	{
		float w = 0f, h = 0f;
		foreach (UIWidget widget in cell.gameObject.GetComponentsInChildren<UIWidget>())
		{
			Vector2 rs = widget.relativeSize;
			Vector3 s = widget.transform.localScale;
			w = System.Math.Max(w, System.Math.Abs(rs.x * s.x));
			h = System.Math.Max(h, System.Math.Abs(rs.y * s.y));
		}
		return new Vector2(w, h);
	}

	/// <summary>The active direct children, in child order or by name.</summary>
	internal static List<Transform> ActiveChildren(Transform parent, bool byName)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; ++i)
		{
			Transform t = parent.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		if (byName) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}
}
