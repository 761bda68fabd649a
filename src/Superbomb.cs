/*
 * Shows a bomb trap on its first attack, plays its trap idle animation, and fires doAttack one
 * second later through Unity's Invoke.
 */
using Toolkit;
using data;
using UnityEngine;

	public class Superbomb : STrap
	{

		private bool isShow;
		
		public void palyDial(){	
			sRole.trapldle();
		}


		public void palyAttack()
		{
		    	if (!isShow) 
		        {
				show();
		        }
			else
			{
				palyDial();
			}
			// Runs in both branches, so each palyAttack() schedules another doAttack.
			Invoke("doAttack", 1.0f);
		}

		public void show()
		{
		    if (!isShow) 
		    {
		        NGUITools.SetActive(mainPanel.gameObject, true);
		        isShow = true;
				palyDial();
		    }
		}
		
		public void hide()
		{
		    isShow = false;
		    NGUITools.SetActive(mainPanel.gameObject, false);
		}
		

	}
