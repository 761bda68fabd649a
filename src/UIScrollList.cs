/*
 * Static helpers that fill NGUI tables from a data list and scroll clipped panels or draggable
 * cameras so a chosen cell shows. reListForTable first restores or records the parent panel's
 * position and clip through resetTableParent. It then calls appendListForTable, which reuses or
 * adds child cells, passes each cell and its list item to a callback, toggles an optional
 * next-page row and hides leftover children. The GameObject overload of moveListShowSpecificCell
 * parses a cell's name back to its slot index, then shifts the panel and clip by whole rows. The
 * saved panel state is static and shared by all tables, so it only holds the last table seen.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIScrollList {

    /// <summary>
    /// Panel position, clip range and table from the last resetTableParent call on a soft-clipped
    /// panel. This is one shared slot, so a different table overwrites it.
    /// </summary>
    public static Vector3 oldParentPos = Vector3.zero;
    public static Vector4 oldParentClip = Vector4.zero;
    public static UITable oldTable = null;

    /// <summary>
    /// Calling this twice in a row with the same table restores the position and clip saved on the
    /// first call, which undoes any scrolling in between. A new table instead saves its panel's
    /// current values. Panels without soft clipping are left untouched.
    /// </summary>
    public static void resetTableParent( UITable t )
    {
        if( t == null )
        {
            return;
        }
        bool sameTable = false;
        Transform parent = t.transform.parent;
        UIPanel panel = parent.GetComponent<UIPanel>( );
        if( panel == null )
        {
            return;
        }
        if( panel.clipping == UIDrawCall.Clipping.SoftClip )
        {
            if( oldTable == null || oldTable != t )
            {
                oldTable = t;
            }
            else
            {
                sameTable = true;
            }
            if( sameTable )
            {
                panel.transform.localPosition = oldParentPos;
                panel.clipRange = oldParentClip;
            }
            else
            {
                oldParentPos = panel.transform.localPosition;
                oldParentClip = panel.clipRange;
            }
        }
    }

    public static void reListForTable( UITable t , GameObject prefabChild , ArrayList list , Type itype , InitCellCallDelegate initCallback )
    {
        reListForTable( t , prefabChild , list , itype , null , initCallback );
    }

    public static void reListForTable( UITable t , GameObject prefabChild , ArrayList list , Type itype , GameObject nextPage , InitCellCallDelegate initCallback )
    {
        resetTableParent( t );
        appendListForTable( t , prefabChild , list , itype , 0 , nextPage , initCallback );
    }

    public static void appendListForTable( UITable t , GameObject prefabChild , ArrayList list , Type itype , int index , InitCellCallDelegate initCallback )
    {
        appendListForTable( t , prefabChild , list , itype , index , null , initCallback );
    }

    /// <summary>
    /// Fills child slots from index on with one cell per list item, reusing existing children in
    /// order and adding prefab copies past the end. Example: with 3 items, a next-page row and
    /// index 0, slots 1 to 3 are filled and item 0 goes to slot 1.
    /// </summary>
    public static void appendListForTable( UITable t , GameObject prefabChild , ArrayList list , Type itype , int index , GameObject nextPage , InitCellCallDelegate initCallback )
    {
        int end = 0;
        bool hasNextPage = false;
        int childCount = t.transform.childCount;
        if( list != null )
        {
            end = list.Count;
        }
        if( nextPage != null )
        {
            // The slot at index belongs to the next-page row, so cells start one slot later.
            index++;
            hasNextPage = true;
        }
        end += index;
        int listIndex = 0;
        for( int i = index ; i < end ; i++ )
        {
            GameObject showItem = null;
            listIndex = i - index;
            string itemName = Toolkit.NumEx.nStrForLen( i , 5 );
            if( i < childCount )
            {
                // With a next-page row the first child is that row, so the shifted slot i already
                // skips it; if the picked child is the next-page row a fresh cell is added instead
                // of overwriting it.
                int childIndex = i;
                showItem = t.transform.GetChild( childIndex ).gameObject;
                if( showItem == nextPage )
                {
                    showItem = NGUITools.AddChild( t.gameObject , prefabChild );
                }
            }
            else
            {
                showItem = NGUITools.AddChild( t.gameObject , prefabChild );
            }
            showItem.name = itemName;
            // A cell without the itype component is renamed but is neither activated nor passed to
            // the callback.
            if( showItem.GetComponent( itype ) != null )
            {
                NGUITools.SetActive( showItem , true );
                initCallback.Invoke( showItem , list[ listIndex ] );
            }
        }
        if( nextPage != null )
        {
            // The row shows only when this batch holds at least 10 items. With 10 items and index
            // 0, index becomes 1 and end becomes 11, and 11 >= 11 holds.
            bool showNext = end >= 10 + index;
            nextPage.SetActive( showNext );
        }
        t.repositionNow = true;
        t.Reposition( );
        // Children past the last filled slot are left over from a longer earlier list. They are
        // renamed for their slot and hidden, except the next-page row.
        if( end < childCount )
        {
            for( int i = end ; i < childCount ; i++ )
            {
                Transform hideItem = t.transform.GetChild( i );
                string hideName = Toolkit.NumEx.nStrForLen( i , 5 );
                if( hideItem.gameObject != nextPage )
                {
                    hideItem.name = hideName;
                    hideItem.gameObject.SetActive( false );
                }
            }
        }
        // Repositioning again makes the layout drop the children that were just hidden.
        t.repositionNow = true;
        t.Reposition( );
    }

    public static void moveListShowSpecificCellCamera( UIDraggableCamera uCamera , UITable t , GameObject specificCell )
    {
        if( uCamera != null && t != null && specificCell != null )
        {
            int childCount = t.transform.childCount;
            bool found = false;
            int foundIndex = -1;
            for( int i = 0 ; i < childCount ; i++ )
            {
                Transform child = t.transform.GetChild( i );
                if( child.gameObject == specificCell )
                {
                    found = true;
                    foundIndex = i;
                    break;
                }
            }
            // Index 0 is the first cell and needs no move. The camera shifts by the cell's offset
            // from the first child: a first child at y 0 and a cell at y -240 lower the camera by
            // 240.
            if( found && foundIndex > 0 )
            {
                Vector3 cameraPos = uCamera.transform.localPosition;
                Vector3 firstPos = t.transform.GetChild( 0 ).localPosition;
                Vector3 cellPos = specificCell.transform.localPosition;
                cameraPos.x += cellPos.x - firstPos.x;
                cameraPos.y += cellPos.y - firstPos.y;
                uCamera.transform.localPosition = cameraPos;
            }
        }
    }

    public static void moveListShowSpecificCell( UIGrid parentOfCell , GameObject specificCell , int arrangeMent )
    {
        if( parentOfCell == null || parentOfCell.transform.parent == null || specificCell == null )
        {
            return;
        }
        UIPanel panel = parentOfCell.transform.parent.GetComponent<UIPanel>( );
        if( panel == null )
        {
            return;
        }
        int cellIndex = 0;
        try
        {
            // Cell names are expected to be their slot index, as appendListForTable sets them. Any
            // parse failure leaves the list unmoved.
            cellIndex = int.Parse( specificCell.name );
        }
        catch
        {
            return;
        }
        moveListShowSpecificCell( parentOfCell , cellIndex , arrangeMent );
    }

    public static void moveListShowSpecificCell( UIGrid parentOfCell , int index , int arrangeMent )
    {
        if( parentOfCell == null || parentOfCell.transform.parent == null || index < 0 )
        {
            return;
        }
        // Resetting first makes the offset below count from the list start instead of adding to an
        // earlier scroll.
        parentOfCell.resetPosition( );
        UIPanel panel = parentOfCell.transform.parent.GetComponent<UIPanel>( );
        if( panel == null )
        {
            return;
        }
        Vector4 clip = panel.clipRange;
        Vector3 panelPos = panel.transform.localPosition;
        float cellSize = 0f;
        int perLine = parentOfCell.maxPerLine;
        // A maxPerLine of 0 counts as one cell per line, which also avoids dividing by zero.
        perLine = perLine == 0 ? 1 : perLine;
        if( arrangeMent == 1 )
        {
            cellSize = parentOfCell.cellWidth;
            // Integer division gives the cell's row or column. Index 7 with 3 per line and width
            // 80 gives 2 * 80 = 160.
            float offset = index / perLine * cellSize;
            // When the content is smaller than the clip there is nothing to scroll, so the panel
            // stays put.
            if( parentOfCell.Count( ) / perLine * cellSize < clip.z )
            {
                return;
            }
            // Moving the panel one way and the clip center the other keeps the visible window
            // fixed while the content slides by offset.
            panelPos.x -= offset;
            clip.x += offset;
            panel.transform.localPosition = panelPos;
            panel.clipRange = clip;
        }
        else
        {
            cellSize = parentOfCell.cellHeight;
            float offset = index / perLine * cellSize;
            if( parentOfCell.Count( ) / perLine * cellSize < clip.w )
            {
                return;
            }
            // In the vertical case the panel goes up and the clip goes down, so lower rows scroll
            // into view.
            panelPos.y += offset;
            clip.y -= offset;
            panel.transform.localPosition = panelPos;
            panel.clipRange = clip;
        }
    }
}
