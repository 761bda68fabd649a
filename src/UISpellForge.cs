/*
 * Drives the spell storage building panel. preInitView sets the header: the unlock title when
 * upgrading, otherwise the spell space used against the level's HousingSpace. In info mode it
 * fills the capacity bar and a grid of owned spells, padded with empty cells. In upgrade mode it
 * shows the capacity with the next level's increase, a preview overlay, and the spells the next
 * level unlocks.
 */
using UnityEngine;
using System.Collections;

/** 
    法术加工工厂界面。 
**/
public class UISpellForge : UIBuiding {

    //因要隔行管理一些状态数据，所以只写一个本类实例
    public static UISpellForge self;

    public GameObject prefableUnlock;

    public GameObject unlockGrid;

    public GameObject prefableOwn;

    public GameObject ownGrid;

    //--容量数量标签
    public UILabel capLab;
    public UILabel unLockLab;
    public UISlider capBar;

    //当前占用容量
    private float cf;

    //升级进度条上的升级了多少进度条的框。                把上一级显示在当前级容器上，额外显示出升级的进度预览
    private GameObject capBarAdd;

    //以下变量通过语言包读取
    private string   capStr   = string.Empty ;


    public UISpellForge(){
        self = this;
    }


    public override void preInitView( bool isUp ){

        base.preInitView( isUp );

        string tmpStr = string.Empty;

        //--升级时显示可解锁的法术
        if( isUp ){
            tmpStr = data.DTexts.getStrByTid( "TID_UNLOCK_SPELL_FORGE_SPELL" );
        }else{
            //--拥有的所有法术,剩余可用容量、

            tmpStr = data.DTexts.getStrByTid( "TID_SPELLS_INSIDE" );

            int allTotalSp = 0;
            // With no current user the used space counts as 0.
            if( UIDataUtil.currStUser != null ){
                allTotalSp = UIDataUtil.currStUser.getOwnSpellsSpaces();
            }

            int maxTotalPs = uide.bEntity.HousingSpace;

            // The template is filled twice, first with the used space and then with the capacity.
            tmpStr = UIDataUtil.getRepleaseStr( tmpStr , allTotalSp );
            tmpStr = UIDataUtil.getRepleaseStr( tmpStr , maxTotalPs );
        }

        unLockLab.text = tmpStr;

        unLockLab.gameObject.SetActive( true );


        //--容量
        capStr = data.DTexts.getStrByTid( "TID_SPELL_STORAGE_CAPACITY" ) ;

        // Hides an overlay left from an earlier upgrade view; addNextCapView reuses it later.
        if( capBarAdd != null ){
            capBarAdd.SetActive( false );
        }
    }


    public override void specialInfoView(){

        base.specialInfoView();

        //--从service中取个人信息     TID_SPELL_STORAGE_CAPACITY
        if( UIDataUtil.currStUser != null ){

            int lastTotalSp = UIDataUtil.currStUser.getOwnSpellsSpaces();

            int maxTotalPs = uide.bEntity.HousingSpace;

            // Fraction of space used, for example 6 / 10 = 0.6.
            cf = lastTotalSp * 1f / ( maxTotalPs ) ;

            capLab.text = UIDataUtil.getRepleaseStr( capStr , lastTotalSp + "/" + maxTotalPs );
            capBar.sliderValue = cf;

            // The grid is built only when a user is present, because initOwnSpellView reads that
            // user's spell list.
            initOwnSpellView();
        }

    }

    //--已拥有的法术
    private void initOwnSpellView(){

        //木有的，显示灰态，告知玩家可以拥有更多
        int maxRow = 6;

        //--拥有的     StSpell
        ArrayList ownLst = new ArrayList();
        // A null spell list is replaced by an empty one, so ownLen is 0 and the grid holds only
        // placeholder cells.
        if( UIDataUtil.currStUser.spells != null ){
            ownLst = UIDataUtil.currStUser.spells ;
        }

        int ownLen = ownLst.Count ; 

        //--拥有的法术列表
        UIGrid ownGid = ownGrid.GetComponent<UIGrid>();

        resetList( ownGid, prefableOwn , ownLst , typeof(CellOwnArmy) , ownSpellView );

        //---------------没有的兵种
        ArrayList nonLst = UIDataUtil.getNoneLstBy( maxRow , ownLen );

        // Placeholder cells are appended after the ownLen owned cells. Their count comes from
        // getNoneLstBy with a row size of 6.
        appendList( ownGid, prefableOwn , nonLst , typeof(CellOwnArmy) , ownLen , notOwnSpellView );
    }


    //初始化视图
    private void ownSpellView( GameObject obj , object o ){

        CellOwnArmy cellSpell = obj.GetComponent<CellOwnArmy>();


        //--兵种， 容器
        cellSpell.uade.StSp = (StSpell)o ;
        // Owned cells are given their spell before initView runs. The first argument, 0 here and 1
        // for placeholders, selects which kind of cell is drawn.
        cellSpell.initView( 0 ,null );
    }

    //--初始化未拥有的视图
    private void notOwnSpellView( GameObject obj , object o ){

        CellOwnArmy cellSpell = obj.GetComponent<CellOwnArmy>();
        cellSpell.initView( 1 ,null );
    }

    //--升级中
    public override void specialUpgradeView() {

        base.specialUpgradeView();

        Database.Building maxStDB = data.DBuildings.maxLvl( uide.bEntity.GID ) ;

        int bb = uide.bEntity.HousingSpace;

        // Fraction of the top level's space, for example 4 / 11 gives about 0.36.
        cf = (float)bb / (float)maxStDB.HousingSpace ;
        float perVal = 0;

        string cStpStr = string.Empty ;

        // The unlock list and the "+increase" text appear only below the top level. At the top
        // level the increase stays 0, so the overlay preview has zero width.
        if( maxStDB.ID != uide.bEntity.ID ){

            perVal = uide.nextLvlBent.HousingSpace - bb ;

            cStpStr =  UIDataUtil.getRepleaseStr( capStr , bb + "+" + perVal  );

            //--初始化将要拥有的法术
            initUnlockView();

        } else {

            cStpStr = UIDataUtil.getRepleaseStr( capStr , bb   );
        }

        capLab.text    = cStpStr;
        capBar.sliderValue   = cf;
        //--
        addNextCapView( cf , perVal / maxStDB.HousingSpace );
    }

    private void addNextCapView( float bl1 , float bl2 ){
        capBarAdd = addUISliderNextView( capBarAdd , capBar, "capBarAddSpr", bl1 , bl2 );
    }

    private void initUnlockView(){

        // StorageStruct supplies the spells that become available at the next level. Each entry is
        // a Database.Spell and is cast as one in unlockView.
        ArrayList list = StorageStruct.my.getSpellForgeNextLvlCan();

        UIGrid ownGid = unlockGrid.GetComponent<UIGrid>();

        //--用列表去初始化
        resetList( ownGid, prefableUnlock , list , typeof(CellUnLock) , unlockView );
    }

    ///<summary>
    ///初始化视图
    ///</summary>
    private void unlockView( GameObject obj , object o ){

        CellUnLock cellUnlock = obj.GetComponent<CellUnLock>();

        Database.Spell spell = (Database.Spell)o;

        // The icon sprite name comes from the spell's name through the same lookup used for army
        // images.
        string iconName = UIDataUtil.getArmyImgStr( spell.Name );

        cellUnlock.initView( true , 0  , iconName , string.Empty , string.Empty , false );
    }
}
