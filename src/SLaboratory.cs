/*
 * Shows a laboratory's research progress on its building. initData wires up the UI data entities
 * and the shared StLaboratoryfactory, and it has to run before initLaboratoryInvoke, which reads
 * _uade. initLaboratoryInvoke picks the researched character or spell and starts a one-second
 * repeating timer on laboratoryInvoke. Each tick works out the elapsed and remaining time from the
 * factory's upgradeDate. It then updates the icon, time label and slider through setBarrackState,
 * or finishes the upgrade once time has run out, and calls the optional UI callback.
 * cancelLaboratoryInvoke stops the timer and hides the display through hideBarrackState.
 */
using System;
public class SLaboratory : SBuilding
{
    /// <summary>
    /// The callback is run with paramUI on each tick while isShowUI is true.
    /// </summary>
    private CallbackWithParam _exceUIFun;

    public IconPanel icon;

    public UnityEngine.GameObject luminousEfficiency;

    private object _paramUI;

    public UISubstanceDataEntity _uide;


    public UIArmsDataEntity _uade;

    private bool _isShowUI;

    /// <summary>
    /// True while the laboratoryInvoke timer is running; it prevents a second repeating timer and
    /// makes cancelling a stopped timer a no-op.
    /// </summary>
    private bool _isHasTimer;
    
    public CallbackWithParam exceUIFun
    {
        get
        {
            return _exceUIFun;
        }
        set
        {
            _exceUIFun = value;
        }
    }

    public object paramUI
    {
        get
        {
            return _paramUI;
        }
        set
        {
            _paramUI = value;
        }
    }

    public bool isShowUI
    {
        get
        {
            return _isShowUI;
        }
        set
        {
            _isShowUI = value;
        }
    }

    public bool isHasTimer
    {
        get
        {
            return _isHasTimer;
        }
        set
        {
            _isHasTimer = value;
        }
    }

    public void initLocalPosition()
    {
        if (initXY == UnityEngine.Vector3.zero)
        {
            // Case with no initXY: e.g. a tiled._num of 5 gives y = 777 - 105 = 672.
            int num = 777 - tiled._num * 21;
            base.transform.localPosition = new UnityEngine.Vector3(0f, (float)num, 0f);
        }
        else
        {
            sfWorker = null;
            if (mainPanel != null)
            {
                NGUITools.SetActive(mainPanel.gameObject, true);
            }
            if (promptPanel != null)
            {
                NGUITools.SetActive(promptPanel.gameObject, false);
            }
            if (shadowSprite != null)
            {
                NGUITools.SetActive(shadowSprite.gameObject, true);
            }
            if (slider != null)
            {
                UnityEngine.GameObject obj = slider.gameObject;
                NGUITools.SetActive(obj, true);
            }
            UnityEngine.Transform transform = base.transform.Find("Fence_const");
            if (transform != null)
            {
                UnityEngine.Object.Destroy(transform.gameObject);
            }
            if (Obstacle != null)
            {
                NGUITools.SetActive(Obstacle, true);
            }
            if (ruinsSprite != null)
            {
                NGUITools.SetActive(ruinsSprite.gameObject, false);
            }
            base.transform.localPosition = initXY;
            isClick = true;
            isDrag = true;
        }
        NGUITools.SetActive(base.gameObject, true);
        mapXY = UnityEngine.Vector2.zero;
    }

    public void initData()
    {
        _uide = new UISubstanceDataEntity();
        _uide.sfObject = this;
        _uade = new UIArmsDataEntity();
        // The factory record is created only when missing and is shared through StorageStruct.my,
        // so later calls reuse the same object.
        if (StorageStruct.my.laboratoryfactory == null)
        {
            StorageStruct.my.laboratoryfactory = new StLaboratoryfactory();
        }
        _uade.StLF = StorageStruct.my.laboratoryfactory;
    }

    public void initLaboratoryInvoke(CallbackWithParam execFun = null, object param = null)
    {
        // Returns early when isEnoughOrderForLab reports true, leaving any running timer as it is.
        bool flag = UIDataUtil.isEnoughOrderForLab();
        if (flag)
        {
            return;
        }
        // An objectType of 2 loads Army; any other value loads SpellOne.
        if(_uade.StLF.objectType == 2)
        {
            _uade.Army = _uade.StLF.getResearchCharacter();
        }
        else
        {
            _uade.SpellOne = _uade.StLF.getResearchSpell();
        }
        if (!isHasTimer)
        {
            // The first tick runs at once with a delay of 0, and then once a second.
            InvokeRepeating("laboratoryInvoke", 0f, 1f);
            isHasTimer = true;
        }
    }

    private void laboratoryInvoke()
    {
        bool flag = UIDataUtil.isEnoughOrderForLab();
        // The timer also stops when the data entity shows neither Army nor Magic.
        if (flag || (_uade.curDT != UIDataUtil.DataType.Army && _uade.curDT != UIDataUtil.DataType.Magic))
        {
            cancelLaboratoryInvoke();
            return;
        }
        
        long num = Toolkit.DateEx.newDateLong(false);
        long upgradeDate = _uade.StLF.upgradeDate;
        // This is the time elapsed since upgradeDate, in the same units as newDateLong.
        long num2 = num - upgradeDate;
        long num3 = 0L;
        long num4 = 0L;
        string name = string.Empty;
        string time = string.Empty;
        double num5 = 0.0;
        switch (_uade.curDT)
        {
            case UIDataUtil.DataType.Army:
                // Hours are converted to milliseconds: an UpgradeTimeH of 2 gives 7,200,000.
                num3 = _uade.Army.UpgradeTimeH * 3600000L;
                name = UIDataUtil.getArmyImgStr(_uade.Army.Name);
                break;
            case UIDataUtil.DataType.Magic:
                num3 = _uade.SpellOne.UpgradeTimeH * 3600000L;
                name = UIDataUtil.getArmyImgStr(_uade.SpellOne.Name);
                break;
        }
        // For example, 1,800,000 elapsed of 7,200,000 leaves 5,400,000 remaining and a progress
        // fraction of 0.25.
        num4 = num3 - num2;
        if (num4 >= 0L)
        {
            time = UIDataUtil.getTimeStrMS(num4, false);
            num5 = (double)num2 / (double)num3;
            setBarrackState(name, time, (float)num5);
        }
        else
        {
            // Once the remaining time is negative the upgrade is finished; the timer is not
            // cancelled here, so the next tick checks the state again.
            _uade.finishedUpgradeArmy(null);
        }
        // The UI callback fires on every tick, including the one that finished the upgrade.
        if (isShowUI && exceUIFun != null)
        {
            exceUIFun(paramUI);
        }
    }

    public void cancelLaboratoryInvoke()
    {
        if (isHasTimer)
        {
            CancelInvoke("laboratoryInvoke");
            hideBarrackState();
            isHasTimer = false;
        }
    }

    public void setBarrackState(string name, string time, float f)
    {
        // The labels go back to lvlXY and nameXY, while hideBarrackState offsets them by -30 on y.
        lvlLabel.transform.localPosition = lvlXY;
        nameLabel.transform.localPosition = nameXY;
        if (icon != null)
        {
            icon.show(name);
        }
        if (timeLabel != null)
        {
            timeLabel.text = time;
            NGUITools.SetActive(timeLabel.gameObject, true);
        }
        if (luminousEfficiency != null)
        {
            NGUITools.SetActive(luminousEfficiency, true); 
        }
        if (slider != null)
        {
            NGUITools.SetActive(slider.gameObject, true);
            _setSchedule(f);
        }
        if (promptPanel != null)
        {
        }
    }

    public void hideBarrackState()
    {
        if (icon != null)
        {
            icon.hide();
        }
        if (timeLabel != null)
        {
            NGUITools.SetActive(timeLabel.gameObject, false);
        }
        if (slider != null)
        {
            NGUITools.SetActive(slider.gameObject, false);
        }
        if (luminousEfficiency != null)
        {
            NGUITools.SetActive(luminousEfficiency, false);
        }
        if (promptPanel != null)
        {
        }
        // The cast makes this Unity's object comparison, which also treats a destroyed sRole as
        // null.
        if ((UnityEngine.Object)sRole != (UnityEngine.Object)null)
        {
            sRole.ldle();
        }
        // The labels are shifted by -30 on y while no progress is shown; setBarrackState moves
        // them back.
        lvlLabel.transform.localPosition = lvlXY - new UnityEngine.Vector3(0f, 30f, 0f);
        nameLabel.transform.localPosition = nameXY - new UnityEngine.Vector3(0f, 30f, 0f);
    }
}
