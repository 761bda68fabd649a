/*
 * Drives a list that is shown through a separate scroll camera, dragged with UIDraggableCamera and
 * clipped to a viewport. initCScrollView, or its X and Y wrappers, stores the configuration, then
 * initListView finds or creates a UITable under listOffsetObj, fills it through UIScrollList and
 * links each cell to the draggable camera. initCameraView then points the anchor and viewport at
 * the view camera and schedules resetCamerPos to place the scroll camera. isShow records whether
 * both stages succeeded and decides whether the GameObject is left active. moveToCellView sets
 * _isMoveToCell, which blocks later camera resets until the next initCScrollView.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIRootCameraScroll : MonoBehaviour
{
	
	/// <summary>
	/// Assigned in the constructor, so it refers to the most recently constructed instance.
	/// </summary>
	public static UIRootCameraScroll	self;
	
	public UICamera 	scrollCamera	= null; 
	
	public UIAnchor 	viewAnchor		= null;
	public GameObject   listOffsetObj   = null;
	
	UIDraggableCamera 	_scrollDCamera	= null;
	
	UITable     		_curListTable	= null;
	
	UICamera 			_viewCamera		= null;
	GameObject 			_viewportTpLtObj= null;
	GameObject 			_viewportBtRtObj= null;
	GameObject 			_prefableObj	= null;
	GameObject 			_moveSpellCell	= null;
	
	ArrayList 			_aList			= null;
	Type 				_iType			= null;
	Vector4				size;
	Vector2 			scrollPosXY; 
	Vector2 			tablePadding;
	
	InitCellCallDelegate initCallBack;
	
	
	string tableNamePre			= "UITableView";
	string tableName			= string.Empty;
	
	int 				tableColumns= 0;

	bool				isShow		= false;

	public UIRootCameraScroll(){
		self = this;
	}
	
	public UIDraggableCamera scrollDCamera {
		get{ return _scrollDCamera; }
		set{ _scrollDCamera = value; }
	}
	
	public UITable curListTable {
		get{ return _curListTable; }
		set{ _curListTable = value; }
	}
	
	public UICamera viewCamera {
		get{ return _viewCamera; }
		set{ _viewCamera = value; }
	}
	
	public GameObject viewportTpLtObj {
		get{ return _viewportTpLtObj; }
		set{ _viewportTpLtObj = value; }
	}
	
	public GameObject viewportBtRtObj {
		get{ return _viewportBtRtObj; }
		set{ _viewportBtRtObj = value; }
	}
	
	public GameObject prefableObj {
		get{ return _prefableObj; }
		set{ _prefableObj = value; }
	}
	
	public ArrayList aList {
		get{ return _aList; }
		set{ _aList = value; }
	}
	
	public Type iType {
		get{ return _iType; }
		set{ _iType = value; }
	}
	
	
	
	bool _isMoveToCell = false;
	
	/// <summary>
	/// Horizontal list: drag scale (1,0) keeps dragging to the x axis, padding is (10,2), and
	/// columns is 0.
	/// </summary>
	public void initCScrollXView(Vector4 wrapSize, ArrayList list, GameObject preObj, Type typ, 
	                       GameObject topLt, GameObject botRt, UICamera vc, 
	                       InitCellCallDelegate callBackWhenInit, string tableOrder = ""){
		
		Vector2 scrollXY =Vector2.one;
		Vector2 tabPadding =new Vector2(10,2);
		scrollXY.y = 0;
		initCScrollView(wrapSize, scrollXY, tabPadding, 0, list, preObj, typ, topLt, botRt, vc, callBackWhenInit, tableOrder );
		
	}
	
	/// <summary>
	/// Vertical list: drag scale (0,1) keeps dragging to the y axis, padding is (2,10), and columns
	/// is 0.
	/// </summary>
	public void initCScrollYView(Vector4 wrapSize, ArrayList list, GameObject preObj, Type typ, 
	                       GameObject topLt, GameObject botRt, UICamera vc, 
	                       InitCellCallDelegate callBackWhenInit, string tableOrder = ""){
		Vector2 scrollXY =Vector2.one;
		Vector2 tabPadding =new Vector2(2,10);
		scrollXY.x = 0;
		initCScrollView(wrapSize, scrollXY, tabPadding, 0, list, preObj, typ, topLt, botRt, vc, callBackWhenInit, tableOrder );
		
	}
	
	public void initCScrollView(Vector4 wrapSize, Vector2 scrollXY, Vector2 tabPadding,int tableColumns, ArrayList list, GameObject preObj, Type typ, 
	                            GameObject topLt, GameObject botRt, UICamera vc, 
	                            InitCellCallDelegate callBackWhenInit, string tableOrder = ""){
		// Clears any pending move-to-cell lock so initCameraView can reposition the camera again.
		_isMoveToCell = false;
		// The suffix lets several lists keep separate tables under listOffsetObj. An order of "2"
		// gives "UITableView2", and the default gives "UITableView".
		tableName = tableNamePre + tableOrder;
		
		this.tableColumns = tableColumns;
		this.scrollPosXY = scrollXY;
		this.tablePadding = tabPadding;
		size = wrapSize;
		aList = list;
		prefableObj = preObj;
		iType = typ;
		viewportTpLtObj = topLt;
		viewportBtRtObj = botRt;
		viewCamera = vc;
		
		initCallBack = callBackWhenInit;
		
		// Depth 2 also re-enables the scroll UICamera, since resetScrollCameraDepth disables it
		// below depth 2.
		resetScrollCameraDepth( 2 );
		
		scrollDCamera = scrollCamera.GetComponent<UIDraggableCamera>();
		initCurTableView();
		// If either init stage failed, the whole scroll object is hidden.
		gameObject.SetActive(isShow);
	}
	
	void initCurTableView(){
		initListView();
		initCameraView();
	}
	
	void initListView(){
		
		// Returns with isShow false, and initCameraView then treats a false isShow as a
		// failure.
		isShow = false;
		if( aList == null || prefableObj == null || iType == null || this.initCallBack == null ) return;
		isShow = true;
		
		curListTable = getUITableInOffset();
		// Cells are relinked to the draggable camera only after the table is filled, so new cells
		// are covered.
		UIScrollList.reListForTable( curListTable, prefableObj, aList, iType, this.initCallBack );
		
		refreshCurTableCell();
		
		curListTable.gameObject.SetActive( true );
	}
	
	void initCameraView(){
		
		if( !isShow || viewportTpLtObj == null || viewportBtRtObj == null || viewCamera == null ){
			
			isShow = false;
			return;
		}
		isShow = true;
		
		float timeF = 0;
		
		// Disables any running spring so it does not pull the camera away from the position set
		// later.
		SpringPosition sp = scrollCamera.GetComponent<SpringPosition>();
		if( sp != null ){
			sp.enabled = false;
		}
		
		// viewportBtRtObj must have a parent, because its UIDragCamera is looked up there.
		UIDragCamera uiDgC = viewportBtRtObj.transform.parent.GetComponent<UIDragCamera>();
		if(uiDgC != null){
		  uiDgC.draggableCamera = scrollDCamera;
		}
		scrollDCamera.scale = scrollPosXY;
		
		Camera cam = viewCamera.camera;
		
		// timeF becomes 0.2 s only when the anchor's or viewport's camera was switched. Otherwise
		// the reset is invoked with no delay.
		if( cam != viewAnchor.uiCamera ){
			viewAnchor.uiCamera = cam;
			timeF = 0.2f;
		}
		
		UIViewport uv = scrollCamera.GetComponent<UIViewport>();
		if( uv != null ){
			if(cam != uv.sourceCamera ){
				uv.sourceCamera = cam;
				timeF = 0.2f;
			}
			uv.topLeft = viewportTpLtObj.transform;
			uv.bottomRight = viewportBtRtObj.transform;
			// Inverse of the zoom: a zoom value of 2 gives a fullSize of 0.5.
			uv.fullSize =1f/ NSetZoom.zoomValue;
		}
		
		
		resetCamerPosInvoke(timeF);
	}
	
	public void resetCamerPosInvoke(float timeF = 0.2f ){
		// Skipped while a move-to-cell is pending, so the reset does not override that scroll.
		if( _isMoveToCell ) return;
		Invoke("resetCamerPos", timeF);
	}
	
	/// <summary>
	/// Offsets the anchor position by the list origin, half the width to the right, half the height
	/// down, then by -size.z and +size.w. With anchor (0,0), base (100,50) and size
	/// (400,300,20,10), the camera goes to x 280, y -90.
	/// </summary>
	public void resetCamerPos(){
		
		Vector3 vTarget = viewAnchor.transform.localPosition;
		Vector3 vBase = listOffsetObj.transform.localPosition;
		
		Vector3 vMove = vTarget;
		vMove.x += (vBase.x + size.x / 2 - size.z);
		vMove.y += (vBase.y - size.y / 2 + size.w);
		
		scrollCamera.transform.localPosition = vMove;
	}
	
	/// <summary>
	/// The table is only deactivated, not destroyed, so getUITableInOffset can find and reuse it
	/// later.
	/// </summary>
	public void hideCurView(){
		if( curListTable != null ){
			curListTable.gameObject.SetActive(false);
			curListTable = null;
		}
	}
	
	public void hideOffsetChildrensView(){
		curListTable = null;
		int len = listOffsetObj.transform.childCount;
		for( int i=0;i<len;i++ ){
			Transform tb = listOffsetObj.transform.GetChild(i);
			if( tb.gameObject.activeSelf ){
				tb.gameObject.SetActive(false);
			}
		}
	}
	
	
	/// <summary>
	/// A child matches only if it has a UITable, its name equals tableNameStr and its first child
	/// carries iSType. An empty table never matches. With duplicate names, the first in child order
	/// wins.
	/// </summary>
	public UITable getUITableInOffset(string tableNameStr, Type iSType){
		
		UITable oneTable = null;
		
		int len = listOffsetObj.transform.GetChildCount();
		for( int i=0; i<len; i++ ){
			Transform tbp = listOffsetObj.transform.GetChild(i);
			UITable tb = tbp.GetComponent<UITable>();
			if( tb != null ){
				Transform prefTb = tbp.childCount > 0 ? tbp.GetChild(0) : null;
				if( prefTb != null && prefTb.GetComponent(iSType) != null 
				   && tbp.name.Equals( tableNameStr ) ){
					oneTable = tb;
					break;
				}
				
			}
			
		}
		
		return oneTable;
		
	}
	
	
	/// <summary>
	/// Falls back to a new table at local zero under listOffsetObj, named so the lookup above can
	/// find it next time.
	/// </summary>
	UITable getUITableInOffset(){
		
		UITable oneTable = getUITableInOffset(tableName, iType);
		
		if( oneTable == null ){
			GameObject one = new GameObject();
			oneTable = one.AddComponent<UITable>();
			
			oneTable.columns = this.tableColumns;
			oneTable.padding = this.tablePadding;
			oneTable.sorted = true;

			one.transform.parent = listOffsetObj.transform;
			one.transform.localScale = Vector3.one;
			
			Vector3 vm = Vector3.zero;
			one.transform.localPosition = vm;
			
			one.name = tableName;
		}
		
		return oneTable;
	}

	
	void refreshCurTableCell(){
		
		if( curListTable != null ){
			int len = curListTable.transform.GetChildCount();
			for( int i = 0; i < len; i++ ){
				Transform cellTr = curListTable.transform.GetChild(i);
				
				UIDragCamera idc = cellTr.GetComponent<UIDragCamera>();
				if( idc != null ){
					idc.draggableCamera = this.scrollDCamera;
				}
				
			}
		}
		
	}
	
	/// <summary>
	/// Appends using the stored prefab, type and callback.
	/// </summary>
	public void appendListToCurTableCell( ArrayList appendList, int index ){
		
		appendListToCurTableCell( prefableObj, appendList, iType, index, initCallBack );
	}
	
	public void appendListToCurTableCell( ArrayList appendList, int index, InitCellCallDelegate appendICBack ){
		
		appendListToCurTableCell( prefableObj, appendList, iType, index, appendICBack );
	}
	
	/// <summary>
	/// Does nothing when no table is current, for example after hideCurView or before a successful
	/// init.
	/// </summary>
	public void appendListToCurTableCell(GameObject appendPrefable, ArrayList appendList, 
	                                     Type appendType, int index, InitCellCallDelegate appendICBack){
		
		if( curListTable != null && appendList != null && appendICBack != null && appendType != null ){
			
			UIScrollList.appendListForTable( curListTable, appendPrefable, appendList, appendType, 
			                            index, appendICBack );
			
			refreshCurTableCell();
		}
		
	}
	
	/// <summary>
	/// The scroll runs 0.5 s later. _isMoveToCell stays true until the next initCScrollView.
	/// </summary>
	public void moveToCellView( GameObject obj ){
		_isMoveToCell = true;
		_moveSpellCell = obj;
		
		Invoke("invokeMoveToCellView", 0.5f);
	}
	
	void invokeMoveToCellView(){
		UIScrollList.moveListShowSpecificCellCamera(scrollDCamera, curListTable, _moveSpellCell );
	}
	
	/// <summary>
	/// Below depth 2 the scroll UICamera is disabled. The Camera depth is set only when a Camera
	/// exists.
	/// </summary>
	public void resetScrollCameraDepth( int depth = 2 ){
		
		if( scrollCamera.camera != null ){
			scrollCamera.camera.depth = depth;
		}
		scrollCamera.enabled = depth >= 2;
		
	}
}
