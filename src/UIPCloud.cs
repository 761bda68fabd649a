/*
 * Runs the cloud transition that covers the screen while the next scene loads. initView plays the
 * closing cloud, and on its last frame preSearchRequestServer sends the request for the current
 * GLVar.currMode. initPreAttTargetView then shows the matching panel and, two seconds later,
 * openCloudView plays the opening cloud and fades the white overlay. When the opening animation
 * ends, openCloundFinished re-enables scene clicks, resets oneId and isFirst, starts the mode's
 * timer and hides the overlay. Callers set oneId, isFirst and isFightPVE before initView, and
 * these decide which request is sent.
 */
using UnityEngine;
using System;
using pumpkin.display;
using pumpkin.swf;
using pumpkin.events;

public class UIPCloud : UIEventListener
{
    public static UIPCloud self = null;

    public MovieClipBehaviour clound;
    public MovieClipBehaviour search;
    public MovieClipBehaviour role;

    public UISlicedSprite whiteSSpr;

    public UILabel returnHomeLab;
    public GameObject retHomeObj;

    private bool _isFightPVE = false;
    public bool isFightPVE
    {
        get
        {
            return _isFightPVE;
        }
        set
        {
            _isFightPVE = value;
        }
    }

    /// <summary>
    /// Passed to findOthers; in the default mode true chooses a full login over rebuilding the
    /// town. Reset to true when the cloud opens.
    /// </summary>
    private bool _isFirst = true;
    public bool isFirst
    {
        get
        {
            return _isFirst;
        }
        set
        {
            _isFirst = value;
        }
    }

    /// <summary>
    /// Id of a chosen target, report or user; in fight mode 0 means a fresh random search. Reset to
    /// 0 when the cloud opens.
    /// </summary>
    private int _oneId = 0;
    public int oneId
    {
        get
        {
            return _oneId;
        }
        set
        {
            _oneId = value;
        }
    }

    /// <summary>
    /// One-shot callback run as the new panel is about to show, then cleared.
    /// </summary>
    private CallbackNoneParam _closedCloudFun = null;
    public CallbackNoneParam closedCloundFun
    {
        get
        {
            return _closedCloudFun;
        }
        set
        {
            _closedCloudFun = value;
        }
    }

    public UIPCloud() { self = this; }
    #region void

    void OnDisable()
    {
        CancelInvoke();
    }
    #endregion

    void setCloseCloud()
    {
       
        string symName = clound.movieClip.getSymbolName();
        // Restarts the close animation only if another symbol is loaded; the white overlay starts
        // at the same alpha the fade later begins from.
        if (!("close".Equals(symName)))
        {
            clound.movieClip.setSymbolName("close");
            clound.movieClip.setPlayState(1);
        }
        whiteSSpr.alpha = 0.60784316f;
        // everFarme watches for the last frame and removes itself afterwards.
        clound.movieClip.addEventListener(CEvent.ENTER_FRAME, everFarme);
    }

    void setOpenCloud()
    {
        search.gameObject.SetActive(false);
        role.gameObject.SetActive(false);
        retHomeObj.SetActive(false);

        clound.movieClip.setSymbolName("open");
        clound.movieClip.setPlayState(1);
        
        clound.movieClip.addEventListener(CEvent.ENTER_FRAME, everFarme);

        setWhiteSSprHide();
    }

    void setWhiteSSprHide()
    {
        TweenAlpha ta = whiteSSpr.GetComponent<TweenAlpha>();
        // The tween is created once with its callback; finishedTweenAlpha disables it, so later
        // fades re-enable and restart it.
        if (ta == null)
        {
            ta = whiteSSpr.gameObject.AddComponent<TweenAlpha>();
            ta.from = 0.60784316f;
            ta.to = 0f;
            ta.eventReceiver = this.gameObject;
            ta.callWhenFinished = "finishedTweenAlpha";
        }
        else
        {
            ta.enabled = true;
        }
        ta.Reset();
        ta.Play(true);
    }

    void finishedTweenAlpha()
    {

        TweenAlpha ta = whiteSSpr.GetComponent<TweenAlpha>();
        if (ta != null)
        {
            ta.enabled = false;
        }
        whiteSSpr.gameObject.SetActive(false);
    }

    public void initView()
    {
        hideOrShow(true);
        Vector3 scaleV = Vector3.one;

        // Scales the 960×640 cloud art to the zoomed screen and anchors it at the top-left.
        // Example: 1920×1080 with zoomValue 2 gives 960×540, scale (1, 0.84375) and position
        // (-480, 270, -1).
        float xval = Screen.width / NSetZoom.zoomValue;
        float yval = Screen.height / NSetZoom.zoomValue;

        scaleV.x = xval/ 960.0f;
        scaleV.y = yval / 640.0f;

        Vector3 posV = Vector3.zero;

        posV.x = -xval/2.0f;
        posV.y = yval/2.0f;
        posV.z = -1;

        clound.gameObject.transform.localPosition = posV;
        clound.gameObject.transform.localScale = scaleV;
        whiteSSpr.transform.localScale = new Vector3(xval, yval, 1);
        returnHomeLab.text = data.DTexts.getStrByTid("TID_BUTTON_HOME");
        retHomeObj.SetActive(false);

        setCloseCloud();
        // Scene clicks stay blocked until openCloundFinished.
        GLVar.isCanClickScene = false;
    }

    void everFarme(CEvent e)
    {
        // Acts only on the last frame; the symbol name tells whether the close or the open
        // animation just ended.
        if (clound.movieClip.currentFrame == clound.movieClip.totalFrames)
        {
            string symName = clound.movieClip.getSymbolName();
            if ("close".Equals(symName))
            {
                preSearchRequestServer();
                clound.movieClip.removeEventListener(CEvent.ENTER_FRAME, everFarme);
            }
            if ("open".Equals(symName))
            {
                openCloundFinished();
                clound.movieClip.removeEventListener(CEvent.ENTER_FRAME, everFarme);
            }
        }
    }

    void preSearchRequestServer()
    {
        whiteSSpr.gameObject.SetActive(true);
        // Both flags start false; initAttackTargetView sets them again for a fight.
        UIPAttackTarget.self.isRevenge = false;
        UIPAttackTarget.self.isPVE = false;

        // The return-home button shows in every mode except normal.
        retHomeObj.SetActive(GLVar.currMode != GLVar.Mode.normal);

        // The search animation plays only for a fresh random search.
        if ((GLVar.currMode == GLVar.Mode.fight) && (oneId == 0))
        {
            search.gameObject.SetActive(true);
            search.movieClip.setPlayState(1);
        }

        switch (GLVar.currMode)
        {
            case GLVar.Mode.fight:
                if (oneId == 0)
                {
                    sendSearchTargetRequestToServer(isFirst);
                }
                else
                {
                    if (isFightPVE)
                    {
                        sendPVERequest();
                    }
                    else
                    {
                        sendRevengeTargetRequst();
                    }
                }
                break;
            case GLVar.Mode.visit:
                sendVisitTargetRequest();
                break;

            case GLVar.Mode.playBack:
                sendReplayAttackRequest();
                break;

            default:
                sendRequestToGetSelf();
                break;

        }

        Resources.UnloadUnusedAssets();
    }
    void sendRevengeTargetRequst()
    {
        Net.Client().revenge(oneId);
    }

    void sendPVERequest()
    {
        Net.Client().pve(oneId);
    }

    void sendSearchTargetRequestToServer(bool isF)
    {
        int defCost = 0;
        int currNumber = 0;

        bool isSpecial = GLVar.isSpecialSearchPlayer;
        if (isSpecial)
        {
            defCost = UIDataUtil.getSpecialMatchCost();
            currNumber = StorageStruct.my.diamond;
        }
        else
        {
            defCost = UIDataUtil.getMatchCost();
            currNumber = StorageStruct.my.gold;
        }

        // Sends the balance after the match cost, which the caller has already taken from the
        // local balance (UIPAttackMap, UIPAttackTarget.clickNextPlayer).
        Net.Client().findOthers(isSpecial, currNumber, isF);
    }

    void sendRequestToGetSelf()
    {
        // The first entry logs in fully; later returns rebuild the town from stored data and call
        // initPreAttTargetView when done.
        if (isFirst)
        {
            UIPLoading.loginGame();
        }
        else
        {
            STown.self.init(StorageStruct.my,
                initPreAttTargetView);
        }
    }

    void sendVisitTargetRequest()
    {
        // An id of 0 or less sends no request.
        if (oneId <= 0)
        {
            return;
        }
        Net.Client().viewUser(oneId);
    }

    void sendReplayAttackRequest()
    {
        if (oneId <= 0)
        {
            return;
        }
        Net.Client().viewReport(oneId);
    }

    public void initPreAttTargetView()
    {

        // The callback runs at most once per cloud cycle, since it is cleared after the call.
        if (closedCloundFun != null)
        {
            closedCloundFun();
            closedCloundFun = null;
        }
        NPanelManager.hideTopPanelImmed();
        
        switch (GLVar.currMode)
        {
            case GLVar.Mode.visit:
                initVisitTargetView();
                break;
            case GLVar.Mode.fight:
                initAttackTargetView();
                break;
            case GLVar.Mode.playBack:
                initReplayAttackView();
                break;
            default:
                initSelfTownView();
                break;
        }

        // Only while the cloud is showing: centres the map and opens the cloud two seconds later.
        if (GLVar.isOpenCloud)
        {
           
            MyUIDragObject.self.midleScreem();
            Invoke("openCloudView",2.0f);
        }
    }

    void initVisitTargetView()
    {
        NPanelManager.showTopPanel(UIPVisitTarget.self);
    }

    void initAttackTargetView()
    {
        if (!isFightPVE)
        {
            // In fight mode a non-zero oneId means a revenge attack; for PVE, isRevenge keeps the
            // false set in preSearchRequestServer.
            UIPAttackTarget.self.isRevenge = (oneId == 0 ? false : true);
        }

        UIPAttackTarget.self.isPVE = isFightPVE;
        NPanelManager.showTopPanel(UIPAttackTarget.self);
    }

    void initReplayAttackView()
    {
        NPanelManager.showTopPanel(UIPReplayAttack.self);
    }

    void initSelfTownView()
    {
        NPanelManager.showTopPanel(UIPMyAnchor.self);
    }

    public void openCloudView()
    {
        setOpenCloud();
    }

    void openCloundFinished()
    {
        GLVar.isCanClickScene = true;
        // Resets the per-transition target so the next cloud defaults to a fresh search.
        oneId = 0;
        isFirst = true;
       
        switch (GLVar.currMode)
        {
            case GLVar.Mode.visit:
                break;
            case GLVar.Mode.fight:
                // The pre-attack countdown starts only now, after the cloud has cleared.
                UIPAttackTarget.self.firstReduceTime();
                break;
            case GLVar.Mode.playBack:
                UIPReplayAttack.self.goStateTimer();
                break;
            default:
                break;
        }
        hideOrShow(false);
    }

    public void hideOrShow(bool bo)
    {
        GLVar.isOpenCloud = bo;
        // Cancelling invokes drops a pending openCloudView whenever the overlay is hidden or shown
        // again.
        CancelInvoke();
        gameObject.SetActive(bo);
    }

    void clickGotoHome()
    {
        UIDataUtil.goToSelfView(null);
    }
}
