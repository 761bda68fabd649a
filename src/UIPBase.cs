/*
 * Base popup panel that the other panels build on. showPanel plays the show effect and then
 * refreshes, which resets the close flags, sizes the panel with its shade and optional collider,
 * adds the pop-in scale effect, and then runs the subclass hook initSelfView. Server replies come
 * in through procNetwork to handleNetwork, a switch on the reply name that updates the shared
 * StorageStruct data and drives other panels through their static self instances. Closing passes
 * the name "hideTHView" to UIDataUtil.closeScale. hideTHView acts only while this panel is on top:
 * it pops the panel, may reshow the main bottom bar, and then calls the operateWhenCloseView hook.
 * Helper methods lay a gray segment over a UISlider to preview an added amount.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 必须继承 NAbsPanel 接口
/// </summary>
public class UIPBase : NAbsPanel
{
    /// <summary>
    /// hideTHView reads this: when it is set and isAddNewSFUnit() returns true, the main bottom bar
    /// is not reshown on close. It is also passed to preShowBotView.
    /// </summary>
    public UISubstanceDataEntity uide;//立即引导 时用到
    public UIArmsDataEntity uade;

    UIInput _curInp = null;
    /// <summary>
    /// initBaseView sets this back to true on every refresh, before initSelfView runs. A subclass
    /// that must keep the bottom bar hidden after closing has to clear it in initSelfView or later.
    /// </summary>
    private bool _isReShowMainBot = true;
    public bool isReShowMainBot { get { return _isReShowMainBot; } set { _isReShowMainBot = value; } }
    public UIInput curInp { get { return _curInp; } set { _curInp = value; } }
    /// <summary>
    /// When set, only this wrapper gets the scale effect; otherwise the whole panel object gets it.
    /// </summary>
    public GameObject boxWrapObj = null;                         //需要加弹出效果的整体对象体
    public UISlicedSprite shaderSSpr = null;                        //增加遮蔽背景

    /// <summary>
    /// A click closes the panel only when the guide lets this object take the click.
    /// </summary>
    void OnClick()
    {
        if (UIPGuide.self.isOnClick(this.gameObject))
        {
            clickCloseView();
        }
    }

    public override void showPanel()
    {
        // The effect is started before the content is rebuilt by refreshPanel.
        showWithEffect();
        refreshPanel();
    }

    public override void hidePanel()
    {
        hideWithEffect(false);
    }

    public override void procNetwork(OnNetWorkData netData)
    {
        handleNetwork(netData);
    }

    public override void refreshPanel()
    {
        initBaseView();
    }

    /// <summary>
    /// Virtual, so subclasses can override it. The type of netData.obj depends on the reply: an int
    /// for onLogin, an int[] for onRefreshResource, and an ArrayList of Hashtable rows for the
    /// order and diamond replies.
    /// </summary>
    public virtual void handleNetwork(OnNetWorkData netData)
    {
        switch (netData.interfaceName)
        {
            case "onLogin":
                GLVar.currMode = GLVar.Mode.normal;
                // A value of zero or less loads the player's own town. A positive value is handed
                // to UIPBeFightedNote as bfiTimes, which that panel counts down by 1000 each
                // second, so it is in milliseconds.
                int bfiTimes = (int)netData.obj;
                if (bfiTimes <= 0)
                {
                    STown.self.init(StorageStruct.my, new CallbackNoneParam(UIPCloud.self.initPreAttTargetView));
                }
                else
                {
                    UIPBeFightedNote.self.bfiTimes = bfiTimes;
                    NPanelManager.showTopPanel(UIPBeFightedNote.self, true, true);
                }
                break;
            case "onSetNameBack":
                //-2	昵称非法
                switch (netData.succ)
                {
                    case -2:
                        UIDataUtil.noticeInfo("TID_INVALID_NAME", Color.red);
                        break;
                    case 13:
                        UIDataUtil.noticeInfo("TID_mingchengbuhefa", Color.red);
                        break;
                }
                break;

            case "mailsBack":
                UIPMyAnchor.self.emailBtnObj.SetActive(true);
                // Pending attack reports open the note panel in its "already attacked" mode.
                if (StorageStruct.my.beFigthed != null && StorageStruct.my.beFigthed.lst.Count > 0)
                {
                    UIPBeFightedNote.self.isFighted = true;
                    NPanelManager.showTopPanel(UIPBeFightedNote.self, true, true);
                }
                break;

            case "onPlayerTopsBack":
                UIPMyAnchor.self.topsBtnObj.SetActive(true);
                break;

            case "onGetActivity":
                if (StorageStruct.my.activitys != null && StorageStruct.my.activitys.Count > 0)
                {
                    UIPMyAnchor.self.activityBtnObj.SetActive(true);
                    UIPMyAnchor.self.preFreshTaskPrompt();
                }
                break;

            case "onFindOthers":
            case "onRevengeBack":
            case "onPveBack":
                // Codes -6 and -7 both return to normal mode, show their notice and reopen the
                // cloud view. Any other code starts the attack only while a target is loaded and
                // the cloud panel is active.
                switch (netData.succ)
                {
                    case -6:
                        GLVar.currMode = GLVar.Mode.normal;
                        UIDataUtil.noticeInfo("TID_ATTACK_FAIL_TARGET_ONLINE", Color.red);
                        UIPCloud.self.openCloudView();
                        break;
                    case -7:
                        GLVar.currMode = GLVar.Mode.normal;
                        UIDataUtil.noticeInfo("TID_ATTACK_FAIL_SHIELD", Color.red);
                        UIPCloud.self.openCloudView();
                        break;
                    default:
                        if (StorageStruct.targert != null && UIPCloud.self.gameObject.activeSelf)
                        {
                            // Order: attack objects are prepared, the target's town is built, and
                            // then the battle begins with the attacking army count.
                            UIDataUtil.initAttackObj();
                            STown.self.init(StorageStruct.targert, new CallbackNoneParam(UIPCloud.self.initPreAttTargetView));
                            SCfg.self.battle.begain(StorageStruct.attLoot.allArmyNum, StorageStruct.targert);
                        }
                        break;
                }
                break;

            case "replayTargetBack":
            case "visitTargetBack":
                if (StorageStruct.targert != null)
                {
                    STown.self.init(StorageStruct.targert, new CallbackNoneParam(UIPCloud.self.initPreAttTargetView));
                }
                break;
            case "fastFinishTrainArmy":
                UIPMyAnchor.self.initVisitSelfView();
                break;

            case "onGetNewEmail":
                UIPMyAnchor.self.refreshMailPrompt(true);
                break;
            case "onGetNewChatsBack":
            case "onGetNewPrivateChats":
            case "onGetNewJoinRequest":
            case "onGetNewAllianceChats":
            case "onNewAllianceEvent":
            case "onGetNewNeedHelps":
                UIPMyAnchor.self.refreshChatPrompt(true);
                UIPMyAnchor.self.initNoteInfoView();
                break;

            case "onJoinAlliance":
                switch (netData.succ)
                {
                    // 0 and 1 are both treated as success.
                    case 0:
                    case 1:
                        UIDataUtil.noticeInfo("TID_fasongchenggong", Color.green);
                        break;
                    case 10:
                        UIDataUtil.noticeInfo("TID_CLAN_JOIN_FAIL_CLOSED", Color.red);
                        break;
                    case 11:
                        UIDataUtil.noticeInfo("TID_CLAN_JOIN_FAIL_ALREADY_SENT", Color.red);
                        break;
                    case 12:
                        UIDataUtil.noticeInfo("TID_CLAN_JOIN_FAIL_FULL", Color.red);
                        break;
                }
                break;

            case "onGetNAllianceCharacters":
                break;

            case "onReinforceAlliance":
                switch (netData.succ)
                {
                    case 0:
                    case 1:
                        // clanCurTroopMap holds the rid and gid of the donation in flight. Both
                        // outcomes set it to null, so a repeated reply applies nothing.
                        if (StorageStruct.my.clanCurTroopMap != null)
                        {
                            int rid = (int)StorageStruct.my.clanCurTroopMap["rid"];
                            int gid = (int)StorageStruct.my.clanCurTroopMap["gid"];
                            StCharacter tchar = StorageStruct.my.getStChaByGid(gid);
                            if (tchar != null && tchar.num > 0)
                            {
                                // The count is reduced only while it is above zero, so it never
                                // goes negative.
                                tchar.num--;
                            }
                            StClanRequestTroop rt = StorageStruct.my.getClanRequestTroop(rid);
                            // The donated unit's housing space is added to the request's used
                            // space when the lookup found the unit.
                            if (tchar != null)
                            {
                                rt.usedSpace += tchar.character().HousingSpace;
                            }
                            StorageStruct.my.removeTroopArmy(rid, gid);
                            StorageStruct.my.clanCurTroopMap = null;
                        }
                        break;
                    case -2:
                        if (StorageStruct.my.clanCurTroopMap != null)
                        {
                            int rid2 = (int)StorageStruct.my.clanCurTroopMap["rid"];
                            StClanRequestTroop rt2 = StorageStruct.my.getClanRequestTroop(rid2);
                            // For -2 the request is marked full by setting usedSpace to maxSpace.
                            // The visit view closes even when no donation was in flight.
                            rt2.usedSpace = rt2.maxSpace;
                            StorageStruct.my.clanCurTroopMap = null;
                        }
                        UIPVisit.self.clickCloseUIPVisitView();
                        break;
                }
                break;

            case "onRefreshAlliance":
            case "onCreateAlliance":
            case "onQuitAlliance":
            case "onDisbandAlliance":

                // Only replies with succ of zero or more take effect. Disband and quit replace the
                // alliance with an empty one and clear clan chat before the castle is
                // re-initialised.
                if (netData.succ >= 0)
                {
                    if ("onDisbandAlliance".Equals(netData.interfaceName) || "onQuitAlliance".Equals(netData.interfaceName))
                    {
                        StorageStruct.my.alliance = new StAlliance();
                        StorageStruct.my.clearClanChat();
                    }

                    if (GLVar.allianceCastle != null)
                    {
                        GLVar.allianceCastle.init();
                    }
                }
                break;

            case "onRefreshResource"://刷新资源
                if (netData.succ >= 0)
                {
                    // The array is read as three values, so it must hold at least three entries.
                    int[] resArr = (int[])netData.obj;
                    UIDataUtil.changeResAndResetAllocation(resArr[0], resArr[1], resArr[2]);
                }
                break;

            case "onGetOrderNotifys":
                if (netData.succ >= 0)
                {
                    ArrayList tip = (ArrayList)netData.obj;
                    if (tip != null && tip.Count > 0)
                    {
                        foreach (Hashtable row in tip)
                        {
                            // The int id is turned into a string by concatenation, so 1234 becomes
                            // "1234".
                            string orderId = (int)row["orderId"] + string.Empty;
                            int shopId = (int)row["id"];
                            TaklingData.self.OnChargeSuccess(orderId, shopId);
                        }
                    }
                }
                break;

            case "onGetDiamondBack":
                UIPRequestLoading.self.closeRLoadView();
                // Unlike onGetOrderNotifys, this reply is not checked for succ or a null list.
                // Each row reports the charge and then adds its diamonds.
                ArrayList tipArray = (ArrayList)netData.obj;
                foreach (Hashtable row in tipArray)
                {
                    string orderId = (int)row["orderId"] + string.Empty;
                    int cZS = (int)row["diamond"];
                    int shopId = (int)row["id"];
                    TaklingData.self.OnChargeSuccess(orderId, shopId);
                    UIDataUtil.changeResAndResetAllocation("Diamonds", cZS);
                }
                UIPMyAnchor.self.initVisitSelfView();
                UIDataUtil.noticeInfo("TID_goumaichenggong", Color.green);
                // This panel closes only when the shop is the top panel.
                if (NPanelManager.topPanel == UIPShop.self)
                {
                    clickCloseView();
                }
                break;

        }
    }

    /// <summary>
    /// Hook that defaults to true. UIPBeFightedNote overrides it to false, so it opens without the
    /// scale effect.
    /// </summary>
    public virtual bool isAddScaleEffect()
    {
        return true;
    }

    public virtual bool isAddBoxCollider()
    {
        return true;
    }

    public virtual void initSelfView()
    {
    }

    public virtual void operateWhenCloseView()
    {
    }

    /// <summary>
    /// Order matters: the flags are reset, the panel is sized, the effect is added, the subclass
    /// builds its view, and then the building assets are loaded.
    /// </summary>
    void initBaseView()
    {
        isReShowMainBot = true;
        curInp = null;
        UIDataUtil.autoSize(this.gameObject, shaderSSpr, isAddBoxCollider());
        if (isAddScaleEffect())
        {
            if (boxWrapObj != null)
            {
                UIDataUtil.addScaleEffect(boxWrapObj, this.gameObject, string.Empty);
            }
            else
            {
                UIDataUtil.addScaleEffect(this.gameObject, string.Empty);
            }
        }
        initSelfView();
        if (!UIDataUtil.isLoadAllBuidingSwf)
        {
            UIDataUtil.initAllBuidingSwf();
            // The flag is set right after loading, so later refreshes skip the load while it stays
            // true.
            UIDataUtil.isLoadAllBuidingSwf = true;
        }
    }

    public void clickCloseView()
    {
        UIDataUtil.closeScale(this.gameObject, "hideTHView");
    }

    void hideTHView()
    {
        // A call for a panel that is no longer on top does nothing, including skipping
        // operateWhenCloseView.
        if (NPanelManager.topPanel == (NAbsPanel)this)
        {
            NPanelManager.hideTopPanelImmed();
            // When uide is null, the panel counts as having no new unit.
            bool isAddSNewF = uide != null ? uide.isAddNewSFUnit() : false;
            if (isReShowMainBot == true && isAddSNewF == false)
            {
                UIMainBotAnchor.self.preShowBotView(uide, true);
            }
            operateWhenCloseView();
        }
    }

    //每次 增加UIProgressBar只增一个值。
    //r2 是已经增加好的GameObject r2.transform 必须在parent 的 root 节点下
    public GameObject addUISliderNextView(GameObject r2, UISlider uis, string objName, float curRate, float addRate)
    {
        if (uis != null)
        {
            Vector2 fullSize = uis.fullSize;
            // The rates are turned into slider units. For fullSize.x 200, curRate 0.5 and addRate
            // 0.25: x is 100, pos is (101, 0, -1) and scale is (50, fullSize.y, 1). With the left
            // pivot, the overlay starts where the current fill ends.
            float x = fullSize.x * curRate;
            // The overlay sits 1 past x and at z -1, just in front of the slider.
            Vector3 pos = new Vector3(x + 1, 0, -1);
            float cX = fullSize.x * addRate;
            Vector3 sca = new Vector3(cX, fullSize.y, 1);
            r2 = addUISliderNextView(r2, uis, objName, pos, sca);
        }
        return r2;
    }

    //r2 是已经增加好的GameObject r2.transform 必须在parent 的 root 节点下
    public GameObject addUISliderNextView(GameObject r2, UISlider uis, string objName, Vector3 pos, Vector3 scale)
    {
        // With no slider or no foreground, r2 is returned unchanged, which can be null.
        if (uis == null)
        {
            return r2;
        }

        Transform fTran = uis.foreground;
        if (fTran == null)
        {
            return r2;
        }

        UISlicedSprite fUISS = fTran.GetComponent<UISlicedSprite>();

        // The overlay is built only once. Later calls reuse the passed r2 and only move and resize
        // it, so callers must keep the returned object and pass it back.
        if (r2 == null)
        {
            r2 = newGameObject(objName);
            UISlicedSprite r2UISS = r2.AddComponent<UISlicedSprite>();
            r2UISS.atlas = fUISS.atlas;
            r2UISS.spriteName = "icon_xueliangt";
            // Neutral gray: each color channel is 160/255.
            r2UISS.color = new Color(160 / 255f, 160 / 255f, 160 / 255f, 1);
            r2UISS.depth = 0;

            // Parenting to the slider puts the position and scale below in the slider's local
            // space.
            r2.transform.parent = uis.transform;
            r2.transform.localRotation = Quaternion.identity;
            r2UISS.pivot = UIWidget.Pivot.Left;
        }

        r2.transform.localScale = scale;
        r2.transform.localPosition = pos;
        r2.SetActive(true);
        return r2;
    }

    public GameObject newGameObject(string gname)
    {
        return new GameObject(gname);
    }
}
