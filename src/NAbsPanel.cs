/*
 * Base class for UI panels: it shows and hides a panel with an optional tween while keeping
 * NPanelManager's showing and cached panel tables in step, queues network replies and hands them
 * to procNetwork one per frame from Update, and fills UIGrid lists by naming each cell after its
 * row index. Grid repositioning and reply handling are both deferred by setting a flag that Update
 * later clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Toolkit;

public abstract class NAbsPanel : UIEventListener {
	public UITweener moveInOutTW;
	
	/// <summary>
	/// Set by Reposition; Update then repositions currGrid, so RepositionGrid must have stored a
	/// grid first.
	/// </summary>
	private bool isReposition = false;
	private UIGrid currGrid;
	
	private bool isResetPos = false;
	
	[HideInInspector]
	public bool isActive;

	public bool destroyWhenHide = false; 


	/// <summary>
	/// Raised by onNetwork and cleared by Update; Update raises it again while replies remain
	/// queued.
	/// </summary>
	private bool isOnNetWork = false;
	
	/// <summary>
	/// Each panel keeps its own queue, so a reply is handled by the panel it was sent to.
	/// </summary>
	[HideInInspector]
	public Queue<OnNetWorkData> networkQueue = new Queue<OnNetWorkData>();
	
	
	public abstract void showPanel();
    	
	public abstract void hidePanel();

	public abstract void procNetwork(OnNetWorkData data);
	
	public abstract void refreshPanel();
	
	public void Update()
	{
		if (isReposition)
		{
			isReposition = false;
			
			if (isResetPos)
			{
				currGrid.resetPosition();
			}
			
			currGrid.repositionNow = true;
		}
		
		if (isOnNetWork)
		{
			isOnNetWork = false;
			
			// Only one reply is dequeued per frame, so three replies that arrive together reach
			// procNetwork over three frames.
			if (networkQueue.Count > 0)
			{
				OnNetWorkData data = networkQueue.Dequeue();
				
				if (data != null)
				{
					procNetwork(data);
				}
				
				if (networkQueue.Count >0 )
				{
					isOnNetWork = true;
				}
				
			}
		}
	}
	
	public class OnNetWorkData{
		public string interfaceName;
		public int succ;
		public object obj;
	}
	
	/// <summary>
	/// Replies are only queued here, so procNetwork runs later inside Update.
	/// </summary>
	public void onNetwork(string fname, int succ, object obj){
			OnNetWorkData data = new OnNetWorkData();
			data.interfaceName = fname;
			data.succ = succ;
			data.obj = obj;
			
			networkQueue.Enqueue(data);
			isOnNetWork = true;
	}
	
	public void showWithEffect(){
		// Stops a destroySelf still pending from an earlier hide, so a panel shown again right
		// after hiding is kept.
		CancelInvoke("destroySelf");
		
			
		if (!base.gameObject.active)
		{
			NGUITools.SetActive(base.gameObject, true);
		}
		
		isActive = true;
		// Entries are keyed by GameObject name, so two panels with the same name share one entry.
		NPanelManager.showingPanels[gameObject.name]=this;
		
		float zIndex = transform.localPosition.z;
		
		if (moveInOutTW == null)
		{
			moveInOutTW = gameObject.GetComponent<UITweener>();
		}
		
		if (moveInOutTW != null)
		{
			// Resetting before playing forward restarts the move-in from its start; finishMoveIn
			// is called when it ends.
			moveInOutTW.Reset();
			moveInOutTW.eventReceiver = base.gameObject;
			moveInOutTW.callWhenFinished = "finishMoveIn";
			moveInOutTW.Play(true);
		}
	}
	
	public void hideWithEffect(bool moveOut = true){
		if (moveOut && moveInOutTW == null)
		{
			moveInOutTW = gameObject.GetComponent<UITweener>();
		}
		
		isActive = false;
		
		NPanelManager.showingPanels.Remove(gameObject.name);
		
		// With a tween the panel is deactivated only when the reverse play finishes; without one
		// it is deactivated at once.
		if (moveOut && moveInOutTW != null)
		{
			moveInOutTW.eventReceiver = base.gameObject;
			moveInOutTW.callWhenFinished = "finishMoveOut";
			moveInOutTW.Play(false);
		}else{
			finishMoveOut();
		}
		
		if (destroyWhenHide)
		{
			// A zero-delay Invoke defers destruction, and destroySelf still returns early if the
			// panel has been shown again by then.
			Invoke("destroySelf", 0f);
		}
	}
	
	
	private void finishMoveOut() {
        NGUITools.SetActive(gameObject, false);
    }
	
	private void finishMoveIn(){
		// Only the top panel is moved to z = -200 once its move-in ends.
		if (NPanelManager.topPanel == this)
		{
			Vector3 t1 = this.transform.localPosition;
			t1.z = -200;
			this.transform.localPosition = t1;
		}
	}
	
	private void destroySelf(){
		if (isActive)
		{
			return;
		}
		
		// Clears the cache entry before destroying, so the panel is not looked up in the cache
		// after it is gone.
		NPanelManager.panelBuff[base.name] = null;
		NGUITools.Destroy(base.gameObject);
	}
	
	
	/// <summary>
	/// Repositions now and also records the grid and the reset flag for a later deferred reposition
	/// in Update.
	/// </summary>
	public void RepositionGrid(UIGrid grid, bool resetPos){
		currGrid = grid;
		isResetPos = resetPos;
		grid.repositionNow = true;
		if (isResetPos)
		{
			grid.resetPosition();
		}
	}
	
	private void Reposition(object obj)
	{
		isReposition = true;
	}
	
	public void resetTabButton(Transform panelTab, int oldIndex, int currIndex)
	{
		resetTabButton(panelTab, oldIndex, currIndex, false);
	}
	
	public void resetTabButton(Transform panelTab, int oldIndex, int currIndex, bool isMark)
	{
		Debug.Log("oldIndex===="+oldIndex+"           "+currIndex);
		Transform markOldT = null;
		UISprite backOldSpt = null;
		UILabel markOldL = null;
		// Tabs are children named by their index, so an oldIndex of 0 or below skips restyling the
		// previous tab.
		if (oldIndex > 0)
		{
			markOldT = panelTab.FindChild(oldIndex.ToString());
			backOldSpt = markOldT.FindChild("Background").GetComponent<UISprite>();
			markOldL = markOldT.GetComponentInChildren<UILabel>();
			
			if (markOldL != null)
			{
				// The previous tab's label gets the color (241,165,41) and its background depth 5;
				// the current tab gets white and depth 15, so it draws above.
				markOldL.color = Utl.newColor(241,165,41);
			}
			
			if (backOldSpt != null)
			{
				// isMark picks which of two sprite-name pairs is used for the tab background.
				if (isMark)
				{
					backOldSpt.spriteName = "标签页暗";
				}else
				{
					backOldSpt.spriteName = "分类框暗";
				}
				
				Rect nr = backOldSpt.sprite.outer;
				// Scaling to the sprite's outer rect draws the background at the sprite's own
				// pixel size.
				backOldSpt.transform.localScale = new Vector3( nr.width, nr.height, 1);
				backOldSpt.depth = 5;
			}
		}
		
		
		Transform markCurrT = panelTab.FindChild(currIndex.ToString());
		UISprite backCurrSpt = markCurrT.FindChild("Background").GetComponent<UISprite>();
		UILabel markCurrL = markCurrT.GetComponentInChildren<UILabel>();
		if (markCurrL != null)
		{
			markCurrL.color = Color.white;
		}
		
		if (backCurrSpt != null)
		{
			
			if (isMark)
			{
				backCurrSpt.spriteName = "标签页亮";
			}else
			{
				backCurrSpt.spriteName = "分类框亮";
			}
			
			Rect nr = backCurrSpt.sprite.outer;
			backCurrSpt.transform.localScale = new Vector3( nr.width, nr.height, 1);
			backCurrSpt.depth = 15;
		}
	}
	
	public void appendList(UIGrid parent, GameObject prefabChild, ArrayList list, System.Type itype, int beforCount, InitCellDelegate initCallback){
		appendList(parent, prefabChild, list, itype, beforCount, null, initCallback);
	}
	
	public void appendList(UIGrid parent, GameObject prefabChild, ArrayList list, System.Type itype, int beforCount,GameObject nextPage, InitCellDelegate initCallback){
		if (list == null)
		{
			return;
		}
		
		parent.sorted = true;
		
		Transform lastChild = null;
		string keyName = string.Empty;
		
		for(int a = 0; a < list.Count; a++){
			// Cell names come from the absolute row, so appended rows continue after the
			// beforCount rows already present and existing cells are reused by name.
			keyName = NumEx.nStrForLen(beforCount + a, 5);
			lastChild = parent.transform.FindChild(keyName);
			
			if (lastChild == null)
			{
				lastChild = NGUITools.AddChild(parent.gameObject, prefabChild).transform;

				lastChild.name = keyName;	
			}

			// With beforCount 20, a 0 and cellHeight 80, the cell is placed at y = -1600.
			lastChild.transform.localPosition = new Vector3(0f, -(beforCount + a) * parent.cellHeight,0f);
			NGUITools.SetActive(lastChild.gameObject, true);
			initCallback(lastChild.gameObject, list[a]);
		}
		
		// The next-page object is parented under the last cell, one cell height below it.
		if (nextPage != null && lastChild != null)
		{
			nextPage.transform.localPosition = Vector3.zero;
			nextPage.transform.parent = lastChild;
			nextPage.transform.localPosition = new Vector3(0f, -parent.cellHeight,0f);;
		}
	}
	
	

	public void resetList(UIGrid parent, GameObject prefabChild, ArrayList list, System.Type itype, InitCellDelegate initCallback){
		resetList(parent, prefabChild, list, itype, null, true, initCallback);
	}
	
	public void resetList(UIGrid parent, GameObject prefabChild, ArrayList list, System.Type itype, GameObject nextPage, bool isShowNoneContent, InitCellDelegate initCallback){
		parent.sorted = true;
		

		Transform targetTf;
		int index = 0;
		int nonIndex = 0;
		bool reposition = false;
		string keyName = string.Empty;
		
		// First pass refills existing cells in name order; only cells holding an itype component
		// take an item, and nonIndex counts items placed.
		for (index = 0; index < parent.transform.childCount && list != null && nonIndex < list.Count; index ++)
		{
			keyName = Toolkit.NumEx.nStrForLen(index, 5);
			targetTf = parent.transform.FindChild(keyName);
			
			if (targetTf !=null && targetTf.GetComponent(itype) != null)
			{
				
				NGUITools.SetActive(targetTf.gameObject, true);
				initCallback(targetTf.gameObject, list[nonIndex]);
				
				if (nonIndex + 1 == list.Count && nextPage != null)
				{
					nextPage.transform.localPosition = Vector3.zero;
					nextPage.transform.parent = targetTf;
					nextPage.transform.localPosition = new Vector3(0f, -parent.cellHeight,0f);;
				}
				
				
				nonIndex ++;
			}
		}
		
		
		// Second pass hides leftover cells; with a null list every matching cell is hidden.
		for (; index < parent.transform.childCount; index++)
		{
			keyName = Toolkit.NumEx.nStrForLen(index, 5);
			targetTf = parent.transform.FindChild(keyName);
			
			if (targetTf != null && targetTf.gameObject.active && targetTf.GetComponent(itype) != null)
			{
				NGUITools.SetActive(targetTf.gameObject, false);
				reposition = true;
			}
		}
		
		// Third pass creates cells for remaining items: 3 cells and 5 items fill 0 to 2 here and
		// add 3 and 4.
		for (; list != null && nonIndex < list.Count; nonIndex++)
		{
			targetTf = NGUITools.AddChild(parent.gameObject, prefabChild).transform;
			reposition = true;
			
			keyName = Toolkit.NumEx.nStrForLen(nonIndex, 5);
			
			targetTf.name = keyName;
			initCallback(targetTf.gameObject, list[nonIndex]);
			
			if (nonIndex + 1 == list.Count && nextPage != null)
			{
				nextPage.transform.localPosition = Vector3.zero;
				nextPage.transform.parent = targetTf;
				nextPage.transform.localPosition = new Vector3(0f, -parent.cellHeight,0f);;
			}
		}
		
		// The grid position is reset only when cells were hidden or added.
		if (reposition)
		{
			RepositionGrid(parent, true);
		}else{
			RepositionGrid(parent, false);
		}
	
		
	}
}
