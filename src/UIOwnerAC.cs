/*
 * Drives the alliance castle panel. initSelfView finds out whether the player belongs to an
 * alliance, labels the tabs and triggers the first tab. Tab handlers switch between the create or
 * edit form, the search view and the detail view of one alliance, and record tagViewType so the
 * back button can restore the right view. Server replies reach handleNetwork by interface name and
 * a succ code, and they refresh or close the panel. The creation cost map is built in
 * initCreateACView and read again by the create button and by the creation reply, so that form
 * must have been opened first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/** 
    加入联盟、创建联盟；
    
    枚举只区分是否有联盟
**/

public class UIOwnerAC : UIPBase {

    public static UIOwnerAC self;

    public UIOwnerAC(){
        self = this;
    }

    //标志状态。 加入联盟还是创建联盟？ 有联盟时是什么情况？
    public enum ViewType{
        None = 0,
        MyClan,
        JoinClan,
        CreateClan,
        SearchClan
    }

    /// <summary>
    /// Built once when the class loads. A badge's position in this list is the icon index sent to
    /// the server and read back from alliance data.
    /// </summary>
    public static ArrayList icons = getACIcons();

    public static ArrayList getACIcons(){
        ArrayList list = new ArrayList();
        string preStr = "ACastle_lianmeng_0";
        string tmpStr = string.Empty;
        // Builds 27 names, suffixed 01 to 27. The ternary pads single digits, so j = 5 gives "05"
        // and j = 12 gives "12".
        for (int j = 1; j < 28; j++) {
            tmpStr = preStr + (j < 10 ? "0"+j : ""+j);
            list.Add(tmpStr);
        }
        return list;
    }


    //视图状态
    private ViewType tagViewType ;

    //是否是有联盟的状况
    private bool isHasAC ;

    //--单个obj
    public GameObject backBtnObj;
    public GameObject crACObj;
    //-------------------
    public GameObject tag3Obj;
    public GameObject chooseIconObj;
    public GameObject joinACViewObj;
    private GameObject oneClanObj;
    private GameObject searchACObj;

    //--------------自身标签
    public UILabel tag1Lab;
    public UILabel tag2Lab;
    public UILabel tag3Lab;
    public UILabel viewTitLab;

    //点击率高，固定一个对象，控制显隐不重新创建对象
    public GameObject prefableACObj;
    public UITable joinTable;

    public UILabel createACName;
    public UILabel createACDesc;
    public UILabel createACIcon;
    public UILabel btnChooseIconLab;
    public UILabel btnCreateACLab;
    public UILabel iconMSLab;

    public UISprite crACIconSpr;
    public UIInput crACNameInp;
    public UIInput crACDescInp;
    public UITable iconTable;
    public GameObject prefabelIconObj;

    //Icon索引
    private int iconIndex = 0;
    /// <summary>
    /// Cost map from UIDataUtil.getNeedMap, read through the keys "isEnough", "remain",
    /// "needResource" and "cost". It stays null until initCreateACView runs.
    /// </summary>
    private Hashtable crNeedMap;

    //---搜索联盟

    //点击率高，固定一个对象，控制显隐不重新创建对象
    public GameObject prefableUISAC;
    //点击率高，固定一个对象，控制显隐不重新创建对象
    public GameObject prefableUIOAC;


    private StAlliance oneClanEntity;


    private static Dictionary<string, int> iconsMap ;


    //-----------------
    ///<summary>
    ///初始化自身视图，按是否有联盟设置标签。
    ///</summary>
    public override void initSelfView(){

        base.initSelfView();

        //=================
        isHasAC = StorageStruct.my.alliance.id > 0 ;

        // The tab captions are loaded here because the tab labels below are set from them.
        searchACStr = data.DTexts.getStrByTid( "TID_ALLIANCE_TAB_NAME" );
        creatACStr = data.DTexts.getStrByTid( "TID_CREATE_ALLIANCE_TAB" );
        joinInACStr = data.DTexts.getStrByTid( "TID_JOIN_ALLIANCE_TAB" );
        myACStr = data.DTexts.getStrByTid( "TID_MY_ALLIANCE_TAB" );

        tag3Lab.text = searchACStr ;

        //--打开对应的  标签视图

        viewTitLab.text = data.DTexts.getStrByTid( "TID_BUILDING_ALLIANCE_CASTLE") ;    
            

        //--未选中第一个 checkbox ， 调用 idelegate --- isChecked 震动下。。 再选中第一个
        UITagBox applicationTagBox = UITagBox.getTagByName( tag3Obj.transform.parent.gameObject ,"Checkbox_00" );

        // The box is set unchecked first and then clicked, so its click handling runs from the
        // unchecked state and the first tab's view gets built.
        if( applicationTagBox != null ){
            //--依次选中第一个
            applicationTagBox.isChecked = false;

            //调用 checkbox内的自定义执行函数
            applicationTagBox.clickThisTagBox();
        }

        //--有联盟的情况： 

        if( isHasAC ){

            // The first tab opens the player's own alliance when one exists and the create form
            // otherwise. The second tab is search in both cases, and the third tab is hidden in
            // both.
            tag1Lab.text = myACStr;
            tag2Lab.text = searchACStr;
            tag3Obj.SetActive( false );
        }
        //没有联盟的情况
        else{
            tag1Lab.text = creatACStr;
            tag2Lab.text = searchACStr;
            tag3Obj.SetActive( false );
        }
    }


    public override void handleNetwork( NAbsPanel.OnNetWorkData netData ){

        base.handleNetwork(netData);

        switch (netData.interfaceName) {

            //成功创建
            //data{} --- allianceId 
        case "onCreateAlliance":

            //正在处理请求的
            switch( netData.succ ){

                    //包含敏感词
                case -2:
                    // A succ of -2 and a succ of 14 each show a red notice with their own text,
                    // and the form stays open.
                    UIDataUtil.noticeInfo( "TID_INVALID_NAME" , Color.red ); 
                    break;

                    //名称不合法
                case 14:
                    UIDataUtil.noticeInfo( "TID_mingchengbuhefa" , Color.red ); 
                    break;

                // On 0 or 1 the panel closes and the creation cost recorded in crNeedMap is
                // deducted as a negative change of that resource type. The anchor view is then
                // refreshed.
                case 0 :    //申请成功
                case 1 :    //没有返回def

                    //关闭自己 ， 创建联盟成功
                    clickCloseView();

                    string resType = (string)crNeedMap[ "needResource"];
                    int totalRes = (int)crNeedMap["cost"];

                    UIDataUtil.changeResAndResetAllocation( resType , -totalRes );

                    //刷新自己的显示
                    UIPMyAnchor.self.initVisitSelfView();
                    break;
            }
            break;

        case "onQuitAlliance":
        case "onDisbandAlliance":

            // Only a non-negative result clears the membership flag. The loading overlay and the
            // panel close whatever the result is.
            if( netData.succ >= 0 ){
                isHasAC = false ;
            }

            UIPRequestLoading.self.closeRLoadView();

            clickCloseView();
            break;

            //--搜索联盟成功
        case "onSearchAlliance":

            // Search results are drawn only if the search view has already been created by a tab.
            if( searchACObj != null ){

                UICSearchClan searchClanCom = searchACObj.GetComponent<UICSearchClan>();
                searchClanCom.refreshSearchResultView();
            }

            break;

        case "onViewAlliance":

            switch( netData.succ ){

            case 0:   
            case 1: 

                // The visited alliance becomes the detail entity. All sub-views are hidden before
                // its detail view is built.
                oneClanEntity = StorageStruct.my.visitAlliance;

                //刷新自己的显示
                initViewState();
                initOneClanView();
                break;

                //catch        cLanClosed
            case 10:
                // Code 10 shows a red notice and leaves the current view as it is.
                UIDataUtil.noticeInfo("TID_CLAN_JOIN_FAIL_CLOSED" , Color.red );
                break;
            }

            break;

        case "onRefreshAlliance":

            // A refresh matters only while the own-alliance tab is shown. If the player no longer
            // has an alliance (null or id not above 0), the panel closes.
            if( tagViewType == ViewType.MyClan){

                oneClanEntity = StorageStruct.my.alliance;

                if( oneClanEntity != null && oneClanEntity.id > 0 ){

                    //刷新自己的显示
                    initViewState();
                    initOneClanView();

                }else{
                    clickCloseView();
                }
            }

            break;

        case "onClanDisband":

            clickCloseView();

            break;

        case "onUpdateAlliance":
            // This reply needs no change to the panel.
            break;

        }
    }
    //--

    private string searchACStr = string.Empty;
    private string creatACStr = string.Empty;
    private string joinInACStr = string.Empty;
    private string myACStr = string.Empty;


    //刷新视图
    private void initViewState(){

        //隐藏所有视图 ，公用对象不需要替换。
        crACObj.SetActive( false );
        chooseIconObj.SetActive( false );
        backBtnObj.SetActive( false );
        joinACViewObj.SetActive( false );

        // The search and detail views exist only after their tabs or requests have created them,
        // so they may still be null here.
        if( searchACObj != null ){
            searchACObj.SetActive( false );
        }

        if( oneClanObj != null ){
            oneClanObj.SetActive( false );
        }
    }

    //--返回按钮：

    private void clickBtnBack(){

        // Hides everything and then shows the view that tagViewType points to. The search view is
        // not null-checked because SearchClan is set right before initSearchACView assigns
        // searchACObj.
        initViewState();

        switch( tagViewType ){

        case ViewType.CreateClan :

            //回退到创建联盟的界面
            crACObj.SetActive( true );
            break;

        case ViewType.JoinClan :

            joinACViewObj.SetActive( true );
            break;

        case ViewType.MyClan :

            if( oneClanObj != null ){
                oneClanObj.SetActive( true );
            }
            break;
        case ViewType.SearchClan:

            searchACObj.SetActive( true );
            break;
        default : 
            break;
        }
    }


    //是否是创建联盟
    private bool isCreateNotEdit = true;

    //---标签点击
    private void OnActivateTag1( bool isChecked ){

        if( isChecked ){

            initViewState();

            //有联盟的情况
            if( isHasAC ){

                // MyClan also marks the form as edit mode when it is opened from the detail view.
                tagViewType = ViewType.MyClan ;

                //如果已经加入了联盟，直接显示联盟
                oneClanEntity = StorageStruct.my.alliance;

                initOneClanView();

            }else{

                // CreateClan makes initCreateACView open the form in create mode with empty
                // fields.
                tagViewType = ViewType.CreateClan ;

                initCreateACView();
            }
        }
    }

    //--搜索联盟
    private void OnActivateTag2( bool isChecked ){

        if( isChecked ){

            initViewState();

            //--搜索联盟作为默认联盟显示的根据
            tagViewType = ViewType.SearchClan ;
            initSearchACView();
        }
    }

    //--搜索联盟
    private void OnActivateTag3( bool isChecked ){

        if( isChecked ){

            // Does the same as the second tab; initSelfView hides the third tab in both membership
            // cases.
            tagViewType = ViewType.SearchClan;

            initViewState();
            initSearchACView();
        }
    }


    ///--加入联盟
    private void initJoinACView(){
    //初始化视图
        joinACViewObj.SetActive( true );

    }

    //--创建联盟         ---  返回        --- 本视图
    private void initCreateACView(){

        // Create mode applies only when the CreateClan tab is active. Opened through
        // clickEditMyClan, tagViewType is MyClan, so the form is pre-filled with the alliance's
        // name, icon and description.
        isCreateNotEdit = tagViewType == ViewType.CreateClan;

        createACName.text =  data.DTexts.getStrByTid( "TID_ALLIANCE_CREATE_NAME" );
        createACDesc.text =  data.DTexts.getStrByTid( "TID_ALLIANCE_CREATE_DESCRIPTION" );
        createACIcon.text =  data.DTexts.getStrByTid( "TID_ALLIANCE_CREATE_BADGE" );
        btnChooseIconLab.text =  data.DTexts.getStrByTid( "TID_ALLIANCE_BADGE_BROWSE" );
        iconMSLab.text =  data.DTexts.getStrByTid( "TID_ALLIANCE_SELECT_BADGE" ); 

        string cName = string.Empty;
        string cDesc = string.Empty;
        iconIndex = 0;

        //来自编辑
        if( !isCreateNotEdit && oneClanEntity != null ){

            cName = oneClanEntity.name;

            iconIndex = oneClanEntity.icon;

            cDesc = oneClanEntity.desc;
        }

        //--输入
        crACNameInp.text  = cName;
        // The name can be typed only when creating; the edit request below sends only the icon and
        // the description.
        crACNameInp.enabled = isCreateNotEdit;
        
        crACDescInp.text = cDesc;


        //--创建条件
        Database.Global needVal = UIDataUtil.getGlobalById( 5 );
        // The cost requirement is built from global entries 5 and 6. The number from entry 6 is
        // also the figure shown on the create button.
        Database.Global needDia = UIDataUtil.getGlobalById( 6 );

        int dia  = needDia.NumberValue;

        crNeedMap = UIDataUtil.getNeedMap( needVal.TextValue , dia );

        bool bl = (bool)crNeedMap["isEnough"];

        //--创建按钮提示

        btnCreateACLab.text = dia + string.Empty;

        // The button figure is white when the requirement is met and red otherwise.
        if( bl ){
            btnCreateACLab.color = Color.white; 
        }else{
            btnCreateACLab.color = Color.red;        
        }


        refreshCreateACView();
    }


    //刷新
    private void refreshCreateACView(){

        // iconIndex indexes the 27-entry list directly, so an icon value from alliance data must
        // lie between 0 and 26.
        string     icnStr  = (string)icons[ iconIndex ];
        UIDataUtil.setUIImgAutoScale( crACIconSpr , icnStr , 0f , 0f );
        
        // Returns from the picker to the form and hides the back button, which belongs to the
        // picker and the detail views.
        chooseIconObj.SetActive( false );
        crACObj.SetActive( true );
        backBtnObj.SetActive( false );
    }

    //选择ICON按钮
    private void clickBtnChooseACIcon(){

        // Opens the badge picker and shows the back button. The table is rebuilt from the icon
        // list each time it opens.
        backBtnObj.SetActive( true );
        crACObj.SetActive( false );

        UIScrollList.reListForTable( iconTable , prefabelIconObj , icons, typeof(CellChooseACIcon) , chooseIconView );

        chooseIconObj.SetActive( true );
    }

    //初始化视图
    private void chooseIconView( GameObject obj , object o ){

        CellChooseACIcon cellChooseACIcon = obj.GetComponent<CellChooseACIcon>();

        string iconName = (string)o;

        // The badge names are distinct, so their list position is the index the cell reports when
        // it is picked.
        int icoIndex = icons.IndexOf( iconName );

        cellChooseACIcon.initIconView( icoIndex ,  iconName , exceFunClickIcon );
    }

    //点击单个icon事件
    private void exceFunClickIcon( object o ){

        CellChooseACIcon cellChooseACIcon = (CellChooseACIcon)o;

        // Stores the picked index and returns to the form, which redraws the badge sprite from it.
        iconIndex = cellChooseACIcon.icon ;

        refreshCreateACView();
    }

    //---创建联盟按钮。
    private void clickBtnCreateAC(){

        //---提交创建  提交时需要 判断当前域是否名称域
        string crName = crACNameInp.text.Trim();

        //---描述
        string crDesc = crACDescInp.text.Trim();

        string resType = string.Empty;

        //---客户端先进行判断
        if( crName.Length < 2 ){

            // The name is trimmed before this check, so " A " counts as one character and is
            // rejected without asking the server.
            UIDataUtil.noticeInfo("TID_TOO_SHORT_ALLIANCE_NAME",Color.red );
            return;
        }

        //--隔行处理的数据是每次判断时都要先取值。

        bool bl = (bool)crNeedMap["isEnough"];
        int remainNum = (int)crNeedMap["remain"];

        remainNum = Mathf.Abs( remainNum );

        int stoneNums = (int)UIDataUtil.getDiamondsCostByRes( remainNum );

        //--false也有可能是 （只要没满足最后必须是所需数量 = 应该为 NeedNums - currentNums）

        resType = (string)crNeedMap["needResource"] ;

        // The request is sent only when the requirement is met; otherwise the button does nothing.
        if( bl ){
            sendRequestToCreateAC( null );
        }
    }

    ///<summary>
    ///去请求 - 创建联盟   刷新= 创建联盟 
    ///</summary>
    private void sendRequestToCreateAC( object o){
        //---提交创建  提交时需要 判断当前域是否名称域
        string crName = crACNameInp.text.Trim();

        //---描述
        string crDesc = crACDescInp.text.Trim();

        //编辑或者修改
        if( isCreateNotEdit ){
            // Create sends the name, description and icon. Edit sends only the icon and
            // description, which is why the name input is locked when editing.
            Net.Client().createAlliance( crName , crDesc , iconIndex );
        }else{
            Net.Client().updateAlliance( iconIndex , crDesc );
        }
    }

    //--------------------------搜索联盟

    ///<summary>
    ///初始化 搜索联盟页面。
    ///</summary>
    private void initSearchACView(){

        Vector3 lPos = new Vector3(0f,-50f,-3f);
        
        // The search view is placed at lPos inside boxWrapObj. Its object is kept so an
        // onSearchAlliance reply can refresh its results.
        searchACObj = UICSearchClan.preInitSearchClanView( boxWrapObj , prefableUISAC , lPos );

        //--元素将继续交由函数管理 搜索框中的 事件     类实例中的函数执行回调    --- 保持代码结构统一
        UICSearchClan uisacCom = searchACObj.GetComponent<UICSearchClan>();
        // Clicks on search results come back to clickOneClan, so every view switch stays in this
        // class.
        uisacCom.exceFunWhenClickOneClan = clickOneClan ;
    }


    //--发送事件。点击搜索出来的联盟
    private void clickOneClan( object o ){
        StAlliance sa = (StAlliance)o;

        StAlliance scEn = StorageStruct.my.alliance;

        // Clicking the player's own alliance sends nothing. Any other alliance is requested, and
        // the onViewAlliance reply shows its details.
        if( scEn.id != sa.id ){
            Net.Client().viewAlliance( sa.id );
        }
    }



    //--------------------------一个联盟的详细详细页
    private void initOneClanView(){

        if( oneClanEntity == null  ){
            return;
        }

        //--我的联盟只显示这里
        bool bl = StorageStruct.my.alliance != null && StorageStruct.my.alliance.id == oneClanEntity.id ;

        // The back button is hidden for the player's own alliance, because that detail is the
        // tab's root view. It is shown for others so the player can return to the search view.
        if( bl ){
            backBtnObj.SetActive( false );
        }else{
            backBtnObj.SetActive( true );
        }

        Vector3 lPos = new Vector3(0f,-50f,-3f);
        // clickEditMyClan is passed in as the callback for editing.
        oneClanObj = UICOneClan.preInitOneClanView( boxWrapObj , prefableUIOAC , oneClanEntity , lPos , clickEditMyClan );

    }


    //--点击了编辑联盟事件
    private void clickEditMyClan( object o ){

        if( oneClanEntity != null ){

            // Hides the detail view and opens the form. tagViewType is still MyClan, so the form
            // opens in edit mode, and the back button returns to the detail view.
            oneClanObj.SetActive( false );
            initCreateACView();
            backBtnObj.SetActive( true );
        }
    }
}
