/*
 * Drives the bottom action menu for a selected object. Each preShowBotView overload sets the
 * shared uide entity. The private overload then builds the title and the feature list in
 * botFeatures, and showBottomObj brings the panel to the top and rebuilds one button per feature
 * under Btn_Box. hideBottomObj and hideBotWhenRemoveFinish take the menu down again. Press, drag
 * and scroll events on the panel are passed to a drag handler on the screen panel.
 */
using System.Collections;
using UnityEngine;

public class UIMainBotAnchor : UIPBase
{

	private ArrayList botFeatures;
	public GameObject preBotBtn;
	public GameObject botOffsetObj;
	public UILabel botTitLab;

    /// <summary>
    /// Set by the constructor, so it refers to the most recently constructed instance;
    /// showBottomObj and hideBottomObj compare NPanelManager.topPanel against it.
    /// </summary>
    public static UIMainBotAnchor self;

    public UIMainBotAnchor()
    {
        self = this;
    }

    private void OnClick()
    {
	}

	/// <summary>
	/// Looked up by name on every access; null when botOffsetObj has no child called Btn_Box.
	/// </summary>
	public Transform BotWrapBox{
		get{
			return botOffsetObj.transform.FindChild("Btn_Box");
		}
	}

    override public bool isAddScaleEffect()
    {
        return false;
    }

    override public void initSelfView()
    {
        base.initSelfView();
        isReShowMainBot = false;
	}
	
	private void clearBotObj(){
		if(BotWrapBox != null){
			// The child count is read once before the loop; Unity's Destroy removes objects at the
			// end of the frame, so the indices stay valid while looping.
			int count =  BotWrapBox.GetChildCount();
			for(int i=0;i<count;i++){
				Transform st =  BotWrapBox.GetChild(i);
				GameObject go =st.gameObject;
				Destroy(go);
			}
		}
	}
	
	private void addChildToBotObj(){
		if(botFeatures == null){
            return;
		}
		int len = botFeatures.Count;
		float startX = 0;
		// Lays the buttons 120 units apart, centred on zero: with 3 features startX is -120, the
		// buttons get InitX -120, 0 and 120, and FmTm 3, 2 and 1.
		startX = -(len-1)*60;
		for(int i=0;i<len;i++){		
			GameObject childGo= NGUITools.AddChild(BotWrapBox.gameObject,preBotBtn);
			CellMainBotBtn childCMBB = childGo.GetComponent<CellMainBotBtn>();
			childCMBB.FmTm = len - i;
			childCMBB.InitX = startX+i*120;
			childCMBB.featType = (int)botFeatures[i];
			childCMBB.uide = uide;
		}
	}
	
	/// <summary>
	/// Returns the first button whose featType equals type, or null when none matches; every child
	/// is expected to carry a CellMainBotBtn.
	/// </summary>
	public GameObject getChildObject(int type){
		GameObject rt= null;
		int count = BotWrapBox.GetChildCount();
		for(int i=0;i<count;i++){
			Transform gs = BotWrapBox.GetChild(i);
			CellMainBotBtn cmbb = gs.GetComponent<CellMainBotBtn>();					
			if(cmbb.featType == type){
				 rt = gs.gameObject;
				 break;
			}
		}
		return rt;
	}

    private void preShowBotView()
    {
        if (uide == null)
        {
            hideBottomObj();
            return;
        }
        botFeatures = null;
        string tit = string.Empty;
        // Buildings other than SUN get a level title: the TID_ITEM_LEVEL text has the name
        // substituted first and then the level. A wall at level 0 instead shows its name followed
        // by the TID_sunhuai text in brackets. All other objects show the plain name.
        if (uide.curDT == UIDataUtil.DataType.Building && uide.bEntity.GID != (int)CEnum.BType.SUN)
        {
            tit = data.DTexts.getStrByTid("TID_ITEM_LEVEL");

            tit = UIDataUtil.getRepleaseStr(tit, uide.getNameByObject());
            if (uide.bEntity.GID == (int)CEnum.BType.WALL && uide.sfObject.lvl == 0)
            {
                string sunhuai = data.DTexts.getStrByTid("TID_sunhuai");
                tit = uide.getNameByObject() + " (" + sunhuai + ")";
            }else{
                tit = UIDataUtil.getRepleaseStr(tit, uide.bEntity.Lvl);
            }
        }else{
			tit = uide.getNameByObject();
		}
        botTitLab.text = tit;
        botFeatures = uide.getAllowOperateByObject();
        // showBottomObj reads botFeatures, so the list must be filled before this call.
        showBottomObj();
        UIPGuide.self.setNextArrow();
    }

    /// <summary>
    /// 有些特殊情况需要先前端直接点中物体后必须直接调用，这个函数更像是底部动态菜单
    /// 这个函数一般是值外部调用
    /// </summary>
    public void preShowBotView(UISubstanceDataEntity uide, bool isResetWallSel = true)
    {
		this.uide = uide;
		if (uide != null) { 
		    this.uide.sfObject = uide.sfObject;
            // Defaults to true, which clears the wall selection flag on the shown entity.
            if (isResetWallSel)
            {
                this.uide.isSelectedWall = false;
            }			
		}
		preShowBotView();
	}

    /// <summary>
    /// 清理设施时，调用此函数
    /// </summary>
    public void preShowBotView(SFUnit sf)
    {
        // A fresh entity holding only the unit, so the title and features come from sf alone.
        uide = new UISubstanceDataEntity();
        uide.sfObject = sf;
        preShowBotView();
	}

	public void showBottomObj(){
        if ((int)GLVar.currMode == (int)CEnum.ViewMode.Mode_World)
        {
            // In world mode a null or empty feature list leaves the menu unchanged. In other modes
            // the panel is still shown, just with no buttons, because addChildToBotObj then adds
            // none.
            if (this.botFeatures == null || this.botFeatures.Count == 0)
            {
                return;
            }
        }
        if (NPanelManager.topPanel != self)
        {
            NPanelManager.showTopPanel(self, true, true);
        }
        clearBotObj();
        addChildToBotObj();
        botOffsetObj.SetActive(true);
	}
	
	public void hideBottomObj(){
        // Does nothing unless this panel is the current top panel.
        if (NPanelManager.topPanel == self)
        {
            clearBotObj();
            NPanelManager.hideTopPanelImmed();
        }
	}

    public void hideBotWhenRemoveFinish(SFUnit sfu)
    {
        // Only reacts when the removed unit is an obstacle and is the object the menu currently
        // shows.
        if (sfu != null && sfu.isObstacle)
        {
            if (this.uide != null && this.uide.sfObject == sfu)
            {
                this.uide = null;
                this.hideBottomObj();
            }
        }
    }

    private MyUIDragObject _dragScreem;

    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            // Marks the scene as clickable before the press reaches the drag handler.
            GLVar.isCanClickScene = true;
        }
        dragScreem.OnPress(isPressed);
    }

    public void OnDrag(Vector2 delta)
    {
        dragScreem.OnDrag(delta);
    }

    public void OnScroll(float delta)
    {
        dragScreem.OnScroll(delta);
    }

    /// <summary>
    /// Fetched from SCfg.self.panelScreemProc on first use and cached afterwards.
    /// </summary>
    public MyUIDragObject dragScreem
    {
        get
        {
            if (_dragScreem == null)
            {
                _dragScreem = SCfg.self.panelScreemProc.GetComponent<MyUIDragObject>();
            }
            return _dragScreem;
        }
    }
}
