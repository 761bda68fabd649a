/*
 * Shows the task panel: on open it sets the title, rebuilds a grid of CellTask rows from the
 * player's task list, and ends the guide.
 */
using System.Collections;
using UnityEngine;
using CocService;
using Database;

public class UIPTask : UIPBase
{
	
	public static UIPTask self;
	
	public UILabel titleLab;
	public GameObject taskGrid;
	public GameObject taskPrefable;
	
	public UIPTask ()
	{
		self = this;
	}
	
	public override void initSelfView ()
	{
		base.initSelfView ();
		titleLab.text = data.DTexts.getStrByTid ("TID_MISSION_SCREEN_TITLE");
		refreshTaskView ();
		UIPGuide.self.endGuide ();
	}
	
	public void refreshTaskView ()
	{
		// Called before StorageStruct.my.tasks is read, so the grid is built after any update it
		// makes.
		UserTask.init ();
		ArrayList tasks = StorageStruct.my.tasks;
		UIGrid component = this.taskGrid.GetComponent<UIGrid> ();
		this.resetList (component, this.taskPrefable, tasks, typeof(CellTask), new InitCellDelegate (this.cellTaskView));
	}
	
	private void cellTaskView (GameObject obj, object o)
	{
		CellTask component = obj.GetComponent<CellTask> ();
		component.userTask = (StUserTask)o;
		component.initView ();
	}
}
