/*
 * Shows one task row and, when its completion button is pressed, reports completion, replaces the
 * task with its follow-ups and plays a reward effect. initView must run after userTask is set,
 * because clickCompleteBtn relies on the daEntity it fills. Without a task, the row hides itself.
 */
using UnityEngine;
using System.Collections;
using CocService;
using Database;

public class CellTask : UIEventListener
{
	public UILabel nameLab;
	public UILabel jdLab;
	public UILabel rewardMSLab;
	
	public UILabel expValLab;
	public UILabel expMSLab;
	
	public UILabel diaValLab;
	
	public UILabel btnGetLab;
	public UISlider jdBar;
	
	public GameObject btnHaveObj;
	
	public GameObject prefableExpRes;

	public StUserTask userTask;
	Database.Achievement daEntity;
	

	public void initView()
	{
		btnGetLab.text = data.DTexts.getStrByTid("TID_BUTTON_DONE");
		// The done button appears only for completed tasks.
		btnHaveObj.SetActive(false);
		if (userTask != null) 
		{
			daEntity = userTask.task();
			
			rewardMSLab.text 	= data.DTexts.getStrByTid("TID_MISSION_REWARD");
			
			nameLab.text = data.DTexts.getStrByTid(daEntity.TID);
			
			expMSLab.text = "exp";
			expValLab.text = daEntity.ExpReward+"";
			
			diaValLab.text = daEntity.DiamondReward+"";
			
			jdLab.text = userTask.rateStr();

			jdBar.sliderValue = userTask.rateFl();
			
			if (userTask.isComplate())
			{
				btnHaveObj.SetActive(true);
			}
		}
		else
		{
			gameObject.SetActive(false);

		}
	}
	
	void clickCompleteBtn()
	{
		Net.Client().complateTask(userTask.taskId);
		TaklingData.self.OnCompletedTask("任务id："+userTask.taskId+"已完成");

		// Fetched before the task is removed, so its rewards can still be read for the effect at
		// the end.
		StUserTask rewardedSTUserTask =StorageStruct.my.getStUserTaskByTkid(daEntity.ID);

		StorageStruct.my.removeOneTaskByTkid(daEntity.ID);
		
		// Achievements that follow the completed one are added as new tracked tasks.
		ArrayList ary = data.DAchievements.getLstByIds(null,daEntity.ID,true);
		
		foreach (Database.Achievement da in ary) 
		{
			TaklingData.self.OnBeginTask(da.ID+"");
			//开始跟踪该任务
			StorageStruct.my.addNewTaskByTkid(da.ID);
		}
		
		UIPTask.self.refreshTaskView();
		
		UIPMyAnchor.self.initVisitSelfView();
		
		// The effect starts 100 units above the button, drawn in front at z -50.
		Vector3 effectv3 = new Vector3(this.btnHaveObj.transform.localPosition.x,
		                               this.btnHaveObj.transform.localPosition.y+100,-50);
		
		UICResExpEffect.preInitView(this.gameObject,this.prefableExpRes,
		                            effectv3,
		                            "Diamonds",
		                            rewardedSTUserTask.task().DiamondReward,
		                            rewardedSTUserTask.task().ExpReward);
	}
}
