/*
 * Fills a score row with the level, the name and a localized age string built from the given
 * elapsed time.
 */
using UnityEngine;

public class CellFighedScore : UIEventListener {

	public UILabel lvlLab;
	public UILabel namLab;
	public UILabel timeLab;

	public void initView (int lvl,string namStr ,long timeAgo){
		lvlLab.text = lvl +"";
		namLab.text = namStr;

		string timeStr = data.DTexts.getStrByTid("TID_STREAM_ENTRY_AGE");
		string timeSTtr = UIDataUtil.getTimeStrMS(timeAgo ,false);
		
		timeStr = UIDataUtil.getRepleaseStr(timeStr ,timeSTtr);
		timeLab.text = timeStr;
	}

}
