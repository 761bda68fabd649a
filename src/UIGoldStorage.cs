/*
 * Drives the panel for a storage building. In info mode it shows the amount stored in the scene
 * object against the level's MaxStoredGold. In upgrade mode it shows the capacity with the next
 * level's increase and a preview overlay on the bar. preInitView loads the template and hides an
 * old overlay before either view runs.
 */
using UnityEngine;

/** 
    金库、圣水收集器界面。 
**/
public class UIGoldStorage : UIBuiding {

    //因要隔行管理一些状态数据，所以只写一个本类实例
    public static UIGoldStorage self;

    //容量数量标签
    public UILabel capacityLab;
    public UISlider capacityBar;

    //升级进度条上的升级了多少进度条的框。                把上一级显示在当前级容器上，额外显示出升级的进度预览
    private GameObject capBarAdd;

    //以下变量通过语言包读取
    private string   capStr = string.Empty ;

    public UIGoldStorage(){
        self = this;
    }


    public override void preInitView( bool isUp ){

        base.preInitView( isUp );

        capStr = data.DTexts.getStrByTid( "TID_RESOURCE_STORAGE_CAPACITY" ) ;

        if( capBarAdd != null ){
            capBarAdd.SetActive( false );
        }
    }

    public override void specialInfoView(){
        base.specialInfoView();

        // The scene object is cast to SGold_Storage, so this view expects a storage building
        // behind it.
        int totalIt = ((SGold_Storage)uide.sfObject).resources ;

        //--存储金币数量
        float ubilv = totalIt * 1f / uide.bEntity.MaxStoredGold ;
        // The fraction is stored over capacity, for example 2500 / 10000 = 0.25. The label shows
        // "2500/10000" inside the template.
        capacityBar.sliderValue = ubilv;
        capacityLab.text = UIDataUtil.getRepleaseStr( capStr, totalIt + "/" + uide.bEntity.MaxStoredGold );

    }


    public override void specialUpgradeView() {

        base.specialUpgradeView();

        Database.Building maxStDB = data.DBuildings.maxLvl( uide.stbEnt.buildingId ) ;

        float lastBilv = uide.bEntity.MaxStoredGold / (float)maxStDB.MaxStoredGold ;

        string cStpStr = string.Empty ;

        float perVal = 0;

        // Below the top level the label shows "current+increase". At the top level the increase
        // stays 0 and the overlay preview has zero width.
        if(maxStDB.ID != uide.bEntity.ID ){

            perVal = uide.nextLvlBent.MaxStoredGold - uide.bEntity.MaxStoredGold ;

            cStpStr =  UIDataUtil.getRepleaseStr( capStr , uide.bEntity.MaxStoredGold + "+" + perVal  );
        } else {

            cStpStr = UIDataUtil.getRepleaseStr( capStr , uide.bEntity.MaxStoredGold   );
        }

        capacityLab.text    = cStpStr;
        capacityBar.sliderValue   = lastBilv;
        //--
        addNextCapView( lastBilv , perVal / maxStDB.MaxStoredGold );
    }

    private void addNextCapView( float bl1 , float bl2 ){
        // Keeps the returned overlay so preInitView can hide it and the next upgrade view can
        // reuse it.
        capBarAdd = addUISliderNextView( capBarAdd , capacityBar, "capBarAddSpr", bl1 , bl2 );
    }
}
