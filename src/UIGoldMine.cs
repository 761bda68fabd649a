/*
 * Drives the panel for a resource-producing building. In info mode it shows the stock held against
 * the building's capacity and the hourly rate against the top-level rate, and it raises the stock
 * figure once a second with a repeating Unity invoke until capacity is reached. In upgrade mode it
 * shows the current capacity and rate, each with the next level's increase and a preview overlay
 * on its bar. preInitView loads the text templates and hides old overlays before either view is
 * drawn, and specialOperateWhenCloseView stops the timer. The constructor stores the newest
 * instance in self.
 */
using UnityEngine;

/** 
    金矿、金山界面。 
**/
public class UIGoldMine : UIBuiding {

    //因要隔行管理一些状态数据，所以只写一个本类实例
    public static UIGoldMine self;

    //容量数量标签
    public UILabel capacityLab;
    //生产能力标签
    public UILabel productelab;
    public UISlider capacityBar;
    public UISlider producteBar;

    //生产量
    private long goldProductVal;

    //两次生产数据的时间间隔得到的生产量
    private double preS;
    //每次生产数据的累加量
    private double sumS;

    //升级进度条上的升级了多少进度条的框。                把上一级显示在当前级容器上，额外显示出升级的进度预览
    private GameObject capBarAdd;
    private GameObject prodBarAdd;


    //以下变量通过语言包读取
    private string  CapacityStr = string.Empty;
    private string  Ratestr = string.Empty ;


    public UIGoldMine(){
        self = this;
    }


    public override void preInitView( bool isUp ){

        base.preInitView( isUp );

        // Both templates are filled later with getRepleaseStr, so they must be loaded before
        // specialInfoView or specialUpgradeView runs.
        CapacityStr = data.DTexts.getStrByTid( "TID_RESOURCE_STORAGE_CAPACITY" ) ;
        Ratestr = data.DTexts.getStrByTid( "TID_PRODUCTION_RATE" );

        // Hides a preview overlay left over from an earlier upgrade view; it is re-created or
        // reused when the upgrade view is drawn again.
        if( capBarAdd != null ){
            capBarAdd.SetActive( false );
        }

        if( prodBarAdd != null ){
            prodBarAdd.SetActive( false );
        }
    }

    public override void specialInfoView(){
        base.specialInfoView();

        Database.Building maxStDB = data.DBuildings.maxLvl( uide.stbEnt.buildingId ) ;

        // A positive cooldown means the building is still under construction, so the stock is
        // shown as 0 and no timer is started.
        bool isBuilding = (uide.stbEnt.cooldown>0);

        if( isBuilding ){

            goldProductVal = 0;
            //建造中容量手动调0
            setCapacityVal();

        }else{
            SBuilding bend = (SBuilding)uide.sfObject;
            // The server yield seeds both the shown value and the running total, so the per-second
            // accumulation continues from it.
            goldProductVal = bend.getResourcesYield();
            //资源采集按固定速度增长，每1秒更新一次
            preS = uide.bEntity.ResourcePerHour/3600d;
            sumS = goldProductVal;

            // Draws the label and bar at once through the same step the timer uses, instead of
            // leaving them empty for the first second.
            invokeCapacityVal();

            //容量非满，调用函数，累加容量
            if( GLVar.currMode == GLVar.Mode.normal && goldProductVal < uide.bEntity.ResourceMax ){

                // Cancelling first keeps repeated calls to specialInfoView from stacking several
                // timers, each of which would add preS every second.
                CancelInvoke( "invokeCapacityVal" );

                // The timer starts after 1 second and repeats every 1 second, only in normal mode and
                // only while stock is below capacity.
                InvokeRepeating( "invokeCapacityVal" , 1,1);
            }
        }

        //--生产速度
        producteBar.sliderValue = uide.bEntity.ResourcePerHour / ( maxStDB.ResourcePerHour * 1f);
        // The bar set above is the current rate over the top-level rate, for example 1500 / 6000 =
        // 0.25. The label fills the rate template with the hourly figure.
        productelab.text = UIDataUtil.getRepleaseStr( Ratestr ,  uide.bEntity.ResourcePerHour );

    }

    ///<summary>
    ///每增长1秒，加当前生产量。在timer中调用
    ///</summary>
    void invokeCapacityVal(){

        // Clamps the total at capacity and stops the timer. For example, with a capacity of 5000,
        // a total of 4999.4 plus 1.2 becomes 5000 and no more ticks follow.
        sumS += preS;
        if( sumS >= uide.bEntity.ResourceMax ){
            sumS = uide.bEntity.ResourceMax;
            CancelInvoke( "invokeCapacityVal" );
        }
        goldProductVal = (int)sumS;

        setCapacityVal();
    }

    void setCapacityVal(){

        // Label reads "stock/capacity" inside the template. The bar is the same ratio as a float,
        // for example 1200 / 5000 = 0.24.
        capacityLab.text = UIDataUtil.getRepleaseStr( CapacityStr , goldProductVal + "/" + uide.bEntity.ResourceMax  );

        float percent = goldProductVal / (uide.bEntity.ResourceMax * 1f);
        capacityBar.sliderValue = percent ;
    }


    public override void specialUpgradeView() {

        base.specialUpgradeView();

        Database.Building maxStDB = data.DBuildings.maxLvl( uide.stbEnt.buildingId ) ;
        string tmpStr = string.Empty;
        string tmpStr1 = string.Empty;
        float lastBilv = 0;
        float backBilv = 0;
        float lastPerVal = 0;
        float backPerVal = 0;

        // Both fractions are measured against the top level of this building type, for example a
        // capacity of 20000 against a top capacity of 100000 gives 0.2.
        lastBilv = uide.bEntity.ResourceMax / (float)maxStDB.ResourceMax ;
        backBilv = uide.bEntity.ResourcePerHour / (float)maxStDB.ResourcePerHour ;

        // Below the top level, the labels read "current+increase" using the next level's values.
        // At the top level the plain values are shown and both increases stay 0, so the overlays
        // get a zero-width preview.
        if(maxStDB.ID != uide.bEntity.ID ){
            lastPerVal = uide.nextLvlBent.ResourceMax - uide.bEntity.ResourceMax ;
            backPerVal = uide.nextLvlBent.ResourcePerHour - uide.bEntity.ResourcePerHour ;

            tmpStr =  UIDataUtil.getRepleaseStr( CapacityStr , uide.bEntity.ResourceMax + "+" + lastPerVal  );
            tmpStr1 = UIDataUtil.getRepleaseStr(Ratestr , uide.bEntity.ResourcePerHour + "+" + backPerVal );
        } else {
            tmpStr = UIDataUtil.getRepleaseStr( CapacityStr , uide.bEntity.ResourceMax   );
            tmpStr1 = UIDataUtil.getRepleaseStr(Ratestr , uide.bEntity.ResourcePerHour  );
        }

        capacityLab.text = tmpStr;
        capacityBar.sliderValue = lastBilv;
        // The second fraction is the increase over the top-level value, so the overlay extends the
        // bar by the share the upgrade would add.
        addNextCapView( lastBilv , lastPerVal / maxStDB.ResourceMax );

        productelab.text = tmpStr1;
        producteBar.sliderValue = backBilv;
        addNextProdView( backBilv , backPerVal / maxStDB.ResourcePerHour );
    }

    private void addNextCapView( float bl1 , float bl2 ){
        // The returned object is kept so preInitView can hide it and a later upgrade view can pass
        // it back in for reuse.
        capBarAdd = addUISliderNextView( capBarAdd , capacityBar, "capBarAddSpr", bl1 , bl2 );
    }

    private void addNextProdView( float bl1 , float bl2 ){
        prodBarAdd = addUISliderNextView( prodBarAdd , producteBar, "prodBarAddSpr", bl1 , bl2 );
    }


    public override void specialOperateWhenCloseView(){
        // Stops the stock timer so it does not keep updating labels after the panel is closed.
        CancelInvoke( "invokeCapacityVal" );
    }
}
