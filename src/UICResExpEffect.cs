/*
 * Shows a short reward popup with a resource amount and an experience amount. preInitView finds or
 * creates the panel, stores the values and calls initResExpView. initResExpView either builds the
 * view and starts a position tween with a sound, or hides the panel at once. When the tween ends
 * it calls exceFunWhenEffectFinished, which hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICResExpEffect : UIPBase
{
    public GameObject expObj;
    public GameObject resObj;
    public UILabel expLab;
    public UILabel resLab;
    public MovieClipBehaviour diaMCB;

    /// <summary>
    /// Must be "Diamonds", "Gold" or "Elixir" for the popup to show; any other string hides it.
    /// </summary>
    private string _resTypeStr = "Diamonds";
    private int _resVal = 0;
    private int _expVal = 0;

    private static Dictionary<string, int> cr;

    private static Dictionary<string, int> cu;

    private static Dictionary<string, int> cv;

    public string resTypeStr
    {
        set { _resTypeStr = value; }
        get { return _resTypeStr; }
    }

    public int resVal
    {
        set { _resVal = value; }
        get { return _resVal; }
    }

    public int expVal
    {
        set { _expVal = value; }
        get { return _expVal; }
    }

    public override bool isAddBoxCollider()
    {
        return false;
    }

    public override bool isAddScaleEffect()
    {
        return false;
    }

    public override void initSelfView()
    {
        base.initSelfView();
    }

    /// <summary>
    /// Same find-or-create pattern, keyed on the child name Panel_ResAndExpEffect. The values are
    /// set before initResExpView, which reads them.
    /// </summary>
    public static GameObject preInitView(GameObject parent, GameObject selfPre, Vector3 pos, string resStr, int resVal, int expVal = 0)
    {
        Transform mTr = parent.transform.FindChild("Panel_ResAndExpEffect");
        UICResExpEffect comInCurParent = null;
        if (mTr != null)
        {
            comInCurParent = mTr.GetComponent<UICResExpEffect>();
        }

        if (comInCurParent == null)
        {
            mTr = NGUITools.AddChild(parent, selfPre).transform;
            comInCurParent = mTr.GetComponent<UICResExpEffect>();
        }

        comInCurParent.resTypeStr = resStr;
        comInCurParent.resVal = resVal;
        comInCurParent.expVal = expVal;
        comInCurParent.initResExpView();
        mTr.localPosition = pos;
        mTr.name = "Panel_ResAndExpEffect";

        return mTr.gameObject;
    }

    public void refreshResExpView()
    {
        TweenPosition tp =null;
        // Each part is shown only when its value is positive. tp ends up as the tween of the last
        // part shown, so when both parts are shown, only the resource tween is reset, played and
        // tied to the hide callback.
        if (expVal <= 0)
        {
            expObj.SetActive(false);
        }
        else
        {
            tp = expObj.GetComponent<TweenPosition>();
            expLab.text = expVal + string.Empty;
            expObj.SetActive(true);
        }

        if (resVal <= 0)
        {
            resObj.SetActive(false);
        }
        else
        {
            resLab.text = resVal + string.Empty;
            // The diamond animation is turned off first and switched back on only for Diamonds;
            // the label colour follows the resource type.
            diaMCB.gameObject.SetActive(false);
            switch (resTypeStr)
            {
                case "Diamonds":
                    diaMCB.gameObject.SetActive(true);
                    resLab.color = Color.green;
                    break;
                case "Gold":
                    resLab.color = Color.yellow;
                    break;
                case "Elixir":
                    resLab.color = Color.blue;
                    break;
                default:
                    resLab.color = Color.white;
                    break;
            }
            tp = resObj.GetComponent<TweenPosition>();
            resObj.SetActive(true);
        }

        if (tp != null)
        {
            tp.Reset();
            tp.eventReceiver = gameObject;
            tp.callWhenFinished = "exceFunWhenEffectFinished";
            tp.Play(true);
            playEffectMusic();
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the popup only for a known type with at least one positive amount. For example, "Gold"
    /// with resVal 0 and expVal 0, or any unknown type string, hides the panel immediately.
    /// </summary>
    public void initResExpView()
    {
        bool canShow = false;

        switch (resTypeStr)
        {
            case "Diamonds":
            case "Gold":
            case "Elixir":
                canShow = true;
                break;
        }

        if (resVal <= 0 && expVal <= 0)
        {
            canShow = false;
        }

        if (canShow)
        {
            refreshResExpView();
        }
        else
        {
            exceFunWhenEffectFinished();
        }
    }

    void exceFunWhenEffectFinished()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 执行播放资源采集时的音效资料
    /// </summary>
    void playEffectMusic()
    {
        // The resource sound follows the type even when resVal is 0, and "Boost Start" plays in
        // addition whenever expVal is positive.
        string tarStr = string.Empty;
        switch (resTypeStr)
        {
            case "Diamonds":
                tarStr = "Collect Diamonds";
                break;
            case "Gold":
                tarStr = "Collect Gold";
                break;
            case "Elixir":
                tarStr = "Collect Elixir";
                break;
        }

        if (!string.Empty.Equals(tarStr))
        {
            UIDataUtil.playAudio(tarStr);
        }

        if (expVal > 0)
        {
            UIDataUtil.playAudio("Boost Start");
        }
    }
}
