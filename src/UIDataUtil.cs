/*
 * Static helpers for the game's UI layer. They read and change the player's stored state in
 * StorageStruct.my (experience, resources, attack loot), turn data.DTexts and data.DGlobals rows
 * into display strings and diamond prices, and size, tint and tween UI objects. Building,
 * upgrading and clearing start at addNewSFUnit, isCanUpgrade or isCanRemove and check a needMap.
 * When it is enough, a send method calls Net.Client() and then debits local resources; when it is
 * not, a UIPAlert dialog opens whose confirm callback calls the same send method with isCostDia
 * true. Shared state sits in static singletons such as StorageStruct, GLVar, UIPAlert.self and
 * UIPCloud.self, and in the static swfMap cache of movie clips.
 */
using System;
using System.Collections;
using UnityEngine;
using Toolkit;
using pumpkin.display;
using System.Text.RegularExpressions;
using Database;
using JsonFx.Json;

public class UIDataUtil
{
    /// <summary>
    /// Kind of object a UI entity stands for; the switches below pick Global rows, cost fields and
    /// network calls by this value.
    /// </summary>
    public enum DataType
    {
        None,
        Building,
        Deco,
        Obstacle,
        Trap,
        Army,
        Hero,
        Magic,
        UnionTroop
    }

    /// <summary>
    /// Which timed job is running on an object; getStopTitleStr and getStopConStr return an empty
    /// string for Normal.
    /// </summary>
    public enum DataState
    {
        Normal,
        Construction,
        Upgrade,
        Remove
    }

    /// <summary>
    /// Chooses the Global rows read by getSpeedUpTimeL and getSpeedUpMultiple; None matches no row,
    /// so those methods return 0 and 1.
    /// </summary>
    public enum SpeedUpType
    {
        None,
        Resource,
        Army,
        Magic
    }

    /// <summary>
    /// Returns the visited player's data only while GLVar.currMode is visit; every other mode,
    /// including fight and playBack, gets the player's own StorageStruct.my.
    /// </summary>
    public static StUser currStUser
    {
        get
        {
            StUser stu = StorageStruct.my;
            if (GLVar.currMode == GLVar.Mode.visit)
            {
                stu = StorageStruct.targert;
            }

            return stu;
        }
    }

    public static bool isLoadAllBuidingSwf = false;

    /// <summary>
    /// Movie clips cached by name. addMovieClip fills it and keeps the first clip stored under a
    /// key; getMovieByKey reads it and returns null for an absent key.
    /// </summary>
    public static Hashtable swfMap = new Hashtable();

    public static Database.NewbieGuide getNewGuid()
    {
        // The stored newbie value is used as a guide row id; a null result means no row matches,
        // which isInNewGuid reads as "not in the guide".
        Database.NewbieGuide newe = data.DNewbieGuides.getById(StorageStruct.my.newbie);
        return newe;
    }

    public static bool isInNewGuid()
    {
        Database.NewbieGuide newe = UIDataUtil.getNewGuid();
        if (newe != null)
        {
            return true;
        }
        return false;
    }

    public static bool isNeedNewGuidOpen()
    {
        // True only while the guide panel is open and a guide row still matches the stored step.
        if (UIPGuide.self.open)
        {
            return UIDataUtil.isInNewGuid();
        }
        return false;
    }

    public static void addUserExp(int addExp)
    {
        // Experience is added only while the current level is below the top row's ID, so at the
        // top level the gained amount is dropped; setExpLvl then turns the new total into as many
        // level-ups as it covers.
        Database.ExperienceLevel eLvl = data.DExperienceLevels.getMaxLvl();
        int curlvl = StorageStruct.my.lvl;

        if (curlvl < eLvl.ID)
        {
            StorageStruct.my.exp = StorageStruct.my.exp + addExp;
            UIDataUtil.setExpLvl(curlvl);
            UIPMyAnchor.self.initVisitSelfView();
        }
    }

    private static void setExpLvl(int curlvl)
    {
        // A level with no table row falls back to row 1, so the threshold compare below always has
        // a row to read.
        Database.ExperienceLevel eLvl = data.DExperienceLevels.getById(curlvl);
        if (eLvl == null)
        {
            eLvl = data.DExperienceLevels.getById(1);
            curlvl = 1;
        }

        // Recursion stops here once the remaining experience is below the current level's
        // threshold.
        if (StorageStruct.my.exp < eLvl.ExpPoints)
        {
            return;
        }

        // With no next row the player keeps the level and the experience stays above the
        // threshold.
        Database.ExperienceLevel nlvl = data.DExperienceLevels.getNextLvl(curlvl);
        if (nlvl == null)
        {
            return;
        }

        // Example: level 3 with a threshold of 100 and 250 experience becomes level 4 with 150,
        // and the recursive call then checks 150 against level 4's threshold.
        StorageStruct.my.lvl = nlvl.ID;
        StorageStruct.my.exp = StorageStruct.my.exp - eLvl.ExpPoints;

        // The level change is reported before recursing, so each level passed in one call is
        // reported once.
        TaklingData.self.refreshUsrLev(nlvl.ID);

        setExpLvl(curlvl + 1);
    }

    public static void playAudio(string efName)
    {
        // An unknown effect name plays nothing; a found one plays its Sound at volume 1.
        Database.Effect eff = data.DEffects.getByName(efName);
        if (eff != null)
        {
            Utl.playAudio(eff.Sound, 1f);
        }
    }

    public static void autoSize(GameObject gObj, UISlicedSprite sharder, bool isCanAddBC = true)
    {
        // The collider is sized to at least the object's own scale. When a shading sprite is
        // passed, that sprite is first stretched to 3000 by 2000 and the collider grows to cover
        // it.
        if (gObj == null)
        {
            return;
        }
        Vector3 resVec3 = gObj.transform.localScale;
        if (sharder != null)
        {
            Vector3 sharderVec3 = sharder.transform.localScale;
            sharderVec3.x = 3000f;
            sharderVec3.y = 2000f;
            sharder.transform.localScale = sharderVec3;
            if (resVec3.x < sharderVec3.x)
            {
                resVec3.x = sharderVec3.x;
            }
            if (resVec3.y < sharderVec3.y)
            {
                resVec3.y = sharderVec3.y;
            }
        }

        // isCanAddBC is passed on as isAddBC, so false leaves the collider untouched; with the
        // default isNAbsP the 2000 by 1000 minimum still applies afterwards.
        UIDataUtil.resetBoxCollider(gObj, resVec3.x, resVec3.y, isCanAddBC);
    }

    public static void setNotNAbsPBoxCollider(GameObject gObj, float sizeX, float sizeY)
    {
        // Same as resetBoxCollider but without the minimum clamp, so the collider takes exactly
        // sizeX by sizeY.
        UIDataUtil.resetBoxCollider(gObj, sizeX, sizeY, true, false);
    }

    public static void resetBoxCollider(GameObject gObj, float sizeX, float sizeY, bool isAddBC = true, bool isNAbsP = true)
    {
        // A BoxCollider is added when missing. Its size uses depth 1, and with isNAbsP the width
        // is raised to at least 2000 and the height to at least 1000; for example a 500 by 300
        // request becomes 2000 by 1000 by 1.
        if (isAddBC)
        {
            Vector3 avec = new Vector3(sizeX, sizeY, 1f);
            BoxCollider bc = gObj.GetComponent<BoxCollider>();
            if (bc == null)
            {
                bc = gObj.AddComponent<BoxCollider>();
            }

            if (isNAbsP)
            {
                if (avec.x < 2000f)
                {
                    avec.x = 2000f;
                }

                if (avec.y < 1000f)
                {
                    avec.y = 1000f;
                }
            }

            Vector3 bcvec = Vector3.zero;
            // Only the main bottom anchor gets its collider centre moved 200 along z; every other
            // object is centred at the origin.
            if (gObj == UIMainBotAnchor.self.gameObject)
            {
                bcvec.z = 200f;
            }
            bc.center = bcvec;

            bc.size = avec;
        }
    }

    public static void setArmyImgView(UISprite imgSpr, string name, float w, float h)
    {
        // The unit name is mapped to a sprite name first, so unknown names still show the fallback
        // icon.
        string imgName = UIDataUtil.getArmyImgStr(name);
        UIDataUtil.setUIImgAutoScale(imgSpr, imgName, w, h);
    }

    public static string getArmyImgStr(string name)
    {
        Hashtable imgMap = UIDataUtil.getArmyImgMap();

        // An unknown name falls back to the Archer icon, so callers always receive a name from the
        // map.
        string imgName = (string)imgMap[name];
        if (imgName == null)
        {
            imgName = (string)imgMap["Archer"];
        }

        return imgName;
    }

    private static Hashtable getArmyImgMap()
    {
        // The map is rebuilt on every call. Keys are unit and spell names, and "_M" keys map to
        // "_x" icon variants; Hashtable.Add throws on a repeated key, so each key may appear only
        // once.
        Hashtable imgMap = new Hashtable();
        imgMap.Add("Archer", "armys_icon_archer");
        imgMap.Add("Archer_M", "armys_icon_archer_x");
        imgMap.Add("Barbarian", "armys_icon_barbarian");
        imgMap.Add("Barbarian_M", "armys_icon_barbarian_x");

        imgMap.Add("Goblin", "armys_icon_goblin");
        imgMap.Add("Goblin_M", "armys_icon_goblin_x");
        imgMap.Add("Giant", "armys_icon_giant");
        imgMap.Add("Giant_M", "armys_icon_giant_x");
        imgMap.Add("Healer", "armys_icon_healer");
        imgMap.Add("Healer_M", "armys_icon_healer_x");

        imgMap.Add("WallBreaker", "armys_icon_wallbreaker");
        imgMap.Add("WallBreaker_M", "armys_icon_wallbreaker_x");
        imgMap.Add("Balloon", "armys_icon_balloon");
        imgMap.Add("Balloon_M", "armys_icon_balloon_x");
        imgMap.Add("Wizard", "armys_icon_wizard");
        
        imgMap.Add("Wizard_M", "armys_icon_wizard_x");
        imgMap.Add("Dragon", "armys_icon_dragon");
        imgMap.Add("Dragon_M", "armys_icon_dragon_x");
        imgMap.Add("PEKKA", "armys_icon_pekka");
        imgMap.Add("PEKKA_M", "armys_icon_pekka_x");

        //法术
        imgMap.Add("Haste", "icon_haste_100x100");
        imgMap.Add("HealingWave", "icon_healingWave_100x100");
        imgMap.Add("Jump", "icon_jump_100x100");
        imgMap.Add("LighningStorm", "icon_lighningStorm_100x100");

        //其他
        imgMap.Add("xmas", "armys_icon_archer");
        
        return imgMap;
    }

    public static void setUIImgAutoScale(UISprite spr, string imgName, float w = 0, float h = 0)
    {
        // setSpriteFit sets the image at its fitted size; rescaling happens only when both w and h
        // are positive, so the zero defaults keep that size.
        Utl.setSpriteFit(spr, imgName);

        if (w > 0 && h > 0)
        {
            UIDataUtil.setSpriteScaleAuto(spr, w, h);
        }
    }

    public static void setUIImgLessenBy(UISprite spr, string imgName, float w = 0, float h = 0)
    {
        // Same as setUIImgAutoScale, but the optional rescale can only shrink the sprite.
        Utl.setSpriteFit(spr, imgName);

        if (w > 0 && h > 0)
        {
            UIDataUtil.lessenSpriteScale(spr, w, h);
        }
    }

    /// <summary>
    /// 缩小sprite的大小，当需要的大小大于当前大小时不做改动；匹配时按照等比
    /// </summary>
    /// <param name="spr"></param>
    /// <param name="w"></param>
    /// <param name="h"></param>
    public static void lessenSpriteScale(UISprite spr, float w, float h)
    {
        // The side to fit is chosen by shape: wide or square sprites are fitted to width w, tall
        // ones to height h, and the other axis is scaled by the same ratio to keep the aspect. The
        // sprite changes only when the ratio is at most 0.99; for example a 200 by 100 sprite with
        // w 100 has ratio 0.5 and becomes 100 by 50.
        Vector3 sprv = spr.transform.localScale;
        float wihb = sprv.x / sprv.y;//sprite宽与高的比值
        if (wihb >= 1)
        {
            float bl = w / sprv.x;
            if (bl <= 0.99f)
            {
                sprv.y = bl * sprv.y;
                sprv.x = w;
            }
        }
        else
        {
            float bl = h / sprv.y;
            if (bl <= 0.99f)
            {
                sprv.x = bl * sprv.x;
                sprv.y = h;
            }
        }
        spr.transform.localScale = sprv;
    }
    
    /// <summary>
    /// 放大sprite的大小，当需要的大小小于当前大小时不做改动；匹配时按照等比
    /// </summary>
    /// <param name="spr"></param>
    /// <param name="w"></param>
    /// <param name="h"></param>    
    public static void zoomSpriteScale(UISprite spr, float w, float h)
    {
        // Mirror of lessenSpriteScale that grows the sprite only when the ratio is at least 1.01;
        // for example a tall 50 by 100 sprite with h 200 has ratio 2 and becomes 100 by 200.
        Vector3 sprv = spr.transform.localScale;
        float wihb = sprv.x / sprv.y;//sprite宽与高的比值
        if (wihb >= 1)
        {
            float bl = w / sprv.x;
            if (bl >= 1.01f)
            {
                sprv.y = bl * sprv.y;
                sprv.x = w;
            }
        }
        else
        {
            float bl = h / sprv.y;
            if (bl >= 1.01f)
            {
                sprv.x = bl * sprv.x;
                sprv.y = h;
            }
        }
        spr.transform.localScale = sprv;
    }

    public static void setSpriteScaleAuto(UISprite spr, float w, float h)
    {
        // The ratio is computed the same way as in the two helpers and decides which one runs.
        // Ratios of 1.01 or more grow the sprite; anything lower goes to lessenSpriteScale, which
        // leaves ratios between 0.99 and 1.01 unchanged.
        Vector3 sprv = spr.transform.localScale;
        bool isNed = false;
        float wihb = sprv.x / sprv.y;//sprite宽与高的比值
        float numBl = 1f;
        if (wihb >= 1)
        {
            numBl = w / sprv.x;
        }
        else
        {
            numBl = h / sprv.y;
        }

        isNed = numBl >= 1.01f;

        if (isNed)
        {
            UIDataUtil.zoomSpriteScale(spr, w, h);
        }
        else
        {
            UIDataUtil.lessenSpriteScale(spr, w, h);
        }
    }

    public static void lessenMCBScale(MovieClipBehaviour mcb, float w, float h)
    {
        // When the clip reports zero width and height, the first child of the stage is scaled
        // uniformly by w / h instead of the GameObject. Otherwise the GameObject's transform is
        // shrunk only when the fitted side's ratio is at most 0.99.
        float wid = mcb.movieClip.width;
        float hei = mcb.movieClip.height;
        Vector3 gameObjectVec3 = mcb.gameObject.transform.localScale;
        float wihb = 0;//movieclip宽与高的比值
        if (hei == 0 && wid == 0)
        {
            // The cast requires child 0 of the stage to be a MovieClip; any other display object
            // throws InvalidCastException.
            MovieClip mccl = (MovieClip)mcb.stage.getChildAt(0);
            mccl.scaleX = w / h;
            mccl.scaleY = w / h;
        }
        else
        {
            wihb = wid / hei;
            if (wihb >= 1)
            {
                float bl = w / wid;
                if (bl <= 0.99f)
                {
                    gameObjectVec3.y = bl * gameObjectVec3.y;
                    gameObjectVec3.x = bl;
                }
            }
            else
            {
                float bl = h / hei;
                if (bl <= 0.99f)
                {
                    gameObjectVec3.x = bl * gameObjectVec3.x;
                    gameObjectVec3.y = bl;
                }
            }
            mcb.gameObject.transform.localScale = gameObjectVec3;
        }
    }

    public static void setGameObjectGrayOrNomor( GameObject obj, bool isSpr = true, bool isGray = false)
    {
        // isSpr chooses which component is tinted: the UISprite when true, the MovieClipBehaviour
        // when false. If the chosen component is missing, nothing changes.
        if (obj == null)
        {
            return;
        }

        MovieClipBehaviour mcb = obj.GetComponent<MovieClipBehaviour>();
        UISprite spr = obj.GetComponent<UISprite>();

        if (isSpr)
        {
            if (spr != null)
            {
                UIDataUtil.setImgGrayOrNomor(spr, isGray);
            }
        }
        else
        {
            if (mcb != null)
            {
                UIDataUtil.setMCBGrayOrNomor(mcb, isGray);
            }
        }
    }

    public static void setMCBGrayOrNomor(MovieClipBehaviour mcb, bool isGray = false)
    {
        if (mcb == null)
        {
            return;
        }
        // Gray and normal are two fixed tints built by Utl.newColor; passing false always restores
        // the full-value tint, whatever tint was set before.
        if (isGray)
        {
            mcb.colorTransform = Utl.newColor(104, 104, 104, 100);
        }
        else
        {
            mcb.colorTransform = Utl.newColor(255, 255, 255, 255);
        }
    }

    public static void setImgGrayOrNomor(UISprite imgSpr, bool isGray = false)
    {
        if (imgSpr == null)
        {
            return;
        }
        // Same fixed gray and normal tints as setMCBGrayOrNomor, applied to the sprite's color.
        if (isGray)
        {
            imgSpr.color = Utl.newColor(104, 104, 104, 100);
        }
        else
        {
            imgSpr.color = Utl.newColor(255, 255, 255, 255);
        }
    }

    public static void addScaleEffect(GameObject obj, string callFun)
    {
        // The tween's finish callback is sent to the animated object itself.
        UIDataUtil.addScaleEffect(obj, obj, callFun);
    }

    public static void addScaleEffect(GameObject obj, GameObject targetObj, string callFun)
    {
        // The first call creates a TweenScale that runs over 0.8 s with BounceIn from a uniform
        // 1.1 down to the object's current scale. Later calls reuse that tween with its old from,
        // to and receiver and change only the callback name.
        Vector3 vect = obj.transform.localScale;
        TweenScale scale = obj.GetComponent<TweenScale>();
        if (scale == null)
        {
            scale = obj.AddComponent<TweenScale>();
            scale.eventReceiver = targetObj;
            scale.duration = 0.8f;
            // "to" is captured before vect is overwritten with 1.1, so the tween ends at the scale
            // the object had on that first call.
            scale.to = vect;

            vect.x = 1.1f;
            vect.y = 1.1f;
            vect.z = 1.1f;

            scale.from = vect;
            scale.method = UITweener.Method.BounceIn;
            scale.callWhenFinished = callFun;
        }
        else
        {
            scale.callWhenFinished = callFun;
        }
        // Reset before Play makes each call restart the tween from "from" instead of resuming it.
        scale.Reset();
        scale.Play(true);
    }

    public static void playScaleEffect(GameObject obj, string callFun)
    {
        // With a tween, the object plays it in reverse back toward 1.1 and the callback fires when
        // it ends. Without one, the callback is sent at once through SendMessageUpwards, so close
        // flows still reach it; DontRequireReceiver means no error when nothing handles it.
        TweenScale scale = obj.GetComponent<TweenScale>();
        if (scale != null)
        {
            scale.callWhenFinished = callFun;
            scale.Play(false);
        }
        else
        {
            obj.SendMessageUpwards(callFun, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static void closeScale(GameObject obj, string callFun)
    {
        // Skips any animation and sends the callback name straight up the hierarchy.
        obj.SendMessageUpwards(callFun, SendMessageOptions.DontRequireReceiver);
    }

    public static string getGoldStr()
    {
        return data.DTexts.getStrByTid("TID_GOLD");
    }

    public static string getElixirStr()
    {
        return data.DTexts.getStrByTid("TID_ELIXIR");
    }
    
    public static string getDiamondesStr()
    {
        return data.DTexts.getStrByTid("TID_DIAMONDS");
    }

    public static string getDarkElixirStr()
    {
        return data.DTexts.getStrByTid("TID_DARK_ELIXIR");
    }

    public static string getResName(string nt)
    {
        string resName = string.Empty;
        // Gold and Diamonds have their own strings; every other key, unknown keys included,
        // returns the elixir string.
        switch (nt)
        {
            case "Gold":
                resName = UIDataUtil.getGoldStr();
                break;
            case "Diamonds":
                resName = UIDataUtil.getDiamondesStr();
                break;
            case "DarkElixir":
                resName = UIDataUtil.getElixirStr();
                break;
            default:
                resName = UIDataUtil.getElixirStr();
                break;
        }
        return resName;
    }

    public static string getNeedTownHallStr(int lvl)
    {
        string origin = data.DTexts.getStrByTid("TID_REQUIRED_TOWN_HALL_LEVEL");
        // The level is turned into a string and put in place of the text's placeholder by
        // getRepleaseStr.
        return UIDataUtil.getRepleaseStr(origin, string.Concat(lvl, string.Empty));
    }

    public static string getNeedUserLvlStr(int lvl)
    {
        string origin = data.DTexts.getStrByTid("TID_REQUIRED_EXP_LEVEL");
        return UIDataUtil.getRepleaseStr(origin, lvl);
    }

    public static string getRepleaseStr(string origin, int rep)
    {
        // Turns the number into text with string.Concat, then uses the string overload.
        return UIDataUtil.getRepleaseStr(origin, string.Concat(rep, string.Empty));
    }

    public static string getRepleaseStr(string origin, string rep, string rep2)
    {
        string reStr = string.Empty;
        // Fills two placeholders in order: the first call replaces the first <...> segment, and
        // the second call replaces the next one in that result.
        reStr = UIDataUtil.getRepleaseStr(origin, rep); 
        reStr = UIDataUtil.getRepleaseStr(reStr, rep2);

        return reStr;
    }

    public static string getRepleaseStr(string origin, string rep)
    {
        string reStr = string.Empty;
        string str0 = string.Empty;
        string str2 = string.Empty;
        // Null or empty input returns an empty string, before any lookup runs.
        if (origin == null || string.Empty.Equals(origin))
        {
            return reStr;
        }

        // Input that starts with "TID_" is treated as a text id and localized before the
        // placeholder is searched.
        if (origin.IndexOf("TID_") == 0)
        {
            origin = data.DTexts.getStrByTid(origin);
        }

        // The text from the first '<' through the first '>' is replaced by rep. For example "Needs
        // level <n>" with "5" becomes "Needs level 5".
        int ind0 = origin.IndexOf("<");

        if (ind0 == -1)
        {
            str0 = origin;
        }
        else
        {
            str0 = origin.Substring(0, ind0);
        }

        int ind2 = origin.IndexOf(">");

        if (ind2 == -1)
        {
            str2 = origin;
        }
        else
        {
            str2 = origin.Substring(ind2 + 1);
        }

        // Without both markers, rep is appended to the end of the text instead.
        if (ind0 != -1 && ind2 != -1)
        {
            reStr = str0 + rep + str2;
        }
        else
        {
            reStr = origin + rep;
        }

        return reStr;
    }

    public static string getNoneStr()
    {
        return data.DTexts.getStrByTid("TID_BUILD_TIME_INSTANT");
    }

    public static string getCancelStr()
    {
        return data.DTexts.getStrByTid("TID_BUTTON_CANCEL");
    }

    public static string getOkayStr()
    {
        return data.DTexts.getStrByTid("TID_BUTTON_CONFIRM");
    }

    public static string getStopTitleStr(DataState ds)
    {
        // All three titles are looked up on every call and the one matching ds is returned; Normal
        // returns an empty string.
        string buildStr = data.DTexts.getStrByTid("TID_POPUP_CANCEL_CONSTRUCTION_TITLE");
        string updateStr = data.DTexts.getStrByTid("TID_POPUP_CANCEL_UPGRADE_TITLE");
        string removeStr = data.DTexts.getStrByTid("TID_POPUP_CANCEL_CLEAR_TITLE");

        string reStr = string.Empty;
        switch (ds)
        {
            case DataState.Construction:
                reStr = buildStr;
                break;
            case DataState.Upgrade:
                reStr = updateStr;
                break;
            case DataState.Remove:
                reStr = removeStr;
                break;
            default:
                break;
        }

        return reStr;
    }

    public static string getStopConStr(DataState ds)
    {
        // Same selection as getStopTitleStr, but for the body text of the cancel prompt.
        string buildStr = data.DTexts.getStrByTid("TID_POPUP_CANCEL_CONSTRUCTION");
        string updateStr = data.DTexts.getStrByTid("TID_POPUP_CANCEL_UPGRADE");
        string removeStr = data.DTexts.getStrByTid("TID_POPUP_CANCEL_CLEAR");

        string reStr = string.Empty;
        switch (ds)
        {
            case DataState.Construction:
                reStr = buildStr;
                break;
            case DataState.Upgrade:
                reStr = updateStr;
                break;
            case DataState.Remove:
                reStr = removeStr;
                break;
            default:
                break;
        }

        return reStr;
    }

    public static string getResUIImgString(string res)
    {
        // Unknown resource types keep the elixir bar icon set as the default.
        string imgStr = "icon_elixir_bar";
        switch (res)
        {
            case "Gold":
                imgStr = "icon_gold_bar";
                break;
            case "Diamonds":
                imgStr = "icon_diamond_bar";
                break;
            case "DarkElixir":
                imgStr = "icon_elixir_bar";
                break;
            default:
                break;
        }
        return imgStr;
    }

    public static string getTimeStrMS(long ms, bool isShowAll = false)
    {
        string timeStr = string.Empty;
        // Matches a run of digits plus the one word character after it; short mode keeps these
        // matches.
        const string pattern = "\\d+\\w";
        string str2 = string.Empty;

        // Whole days, hours and minutes (86400000, 3600000 and 60000 ms) are taken off in turn,
        // each followed by its localized unit and kept only when at least one unit fits. For
        // example 90061000 ms gives 1 day, 1 hour, 1 minute and 1 second.
        if (ms >= 86400000L)
        {
            str2 = timeStr;
            timeStr = (str2 + ms / 86400000L + data.DTexts.getStrByTid("TID_TIME_DAYS") + string.Empty);
            ms = ms % 86400000L;
        }

        if (ms >= 3600000L)
        {
            str2 = timeStr;
            timeStr = (str2 + ms / 3600000L + data.DTexts.getStrByTid("TID_TIME_HOURS") + string.Empty);
            ms = ms % 3600000L;
        }

        if (ms >= 60000L)
        {
            str2 = timeStr;
            timeStr = (str2 + ms / 60000L + data.DTexts.getStrByTid("TID_TIME_MINS") + string.Empty);
            ms = ms % 60000L;
        }

        // The remainder becomes whole seconds and any milliseconds below a second are dropped.
        ms = ms / 1000L;

        // Seconds are shown alone even when zero, so 0 ms still yields "0" plus the seconds unit.
        // After a larger unit, seconds appear only when positive.
        if (string.Empty.Equals(timeStr))
        {
            if (ms >= 0)
            {
                str2 = timeStr;
                timeStr = (str2 + ms + data.DTexts.getStrByTid("TID_TIME_SECS") + string.Empty);
            }
        }
        else
        {
            if (ms > 0)
            {
                str2 = timeStr;
                timeStr = (str2 + ms + data.DTexts.getStrByTid("TID_TIME_SECS") + string.Empty);
            }
        }

        if (!isShowAll)
        {
            // When there are more than two matches, only the first two are kept, joined by a
            // space. Each match holds the digits and only the first character of their unit text,
            // and strings with two or fewer parts are returned unchanged.
            MatchCollection mc = Regex.Matches(timeStr, pattern);

            if (mc.Count > 2)
            {
                timeStr = mc[0].Value + " " + mc[1].Value;
            }
        }
        return timeStr;
    }

    public static string getTimeStrDHM(long ms)
    {
        // Always the full form, with every nonzero part kept.
        return UIDataUtil.getTimeStrMS(ms, true);
    }
    
    public static string getTimeStrDHM(int d, int h, int m)
    {
        string timeStr = string.Empty;
        string str2 = string.Empty;
        
        // Only positive parts are appended, so all zeros or negatives give an empty string.
        if (d > 0)
        {
            str2 = timeStr;
            timeStr = (str2 + d + data.DTexts.getStrByTid("TID_TIME_DAYS") + string.Empty);
        }

        if (h > 0)
        {
            str2 = timeStr;
            timeStr = (str2 + h + data.DTexts.getStrByTid("TID_TIME_HOURS") + string.Empty);
        }

        if (m > 0)
        {
            str2 = timeStr;
            timeStr = (str2 + m + data.DTexts.getStrByTid("TID_TIME_MINS") + string.Empty);
        }
        
        return timeStr;
    }

    public static string getAttackFaTarget(string s)
    {
        string re = string.Empty;
        // Only the listed target names have their own text; any other value shows the "any target"
        // text.
        switch (s)
        {
            case "Resource":
                re = data.DTexts.getStrByTid("TID_BUILDING_CLASS_RESOURCE");
                break;
            case "Wall":
                re = data.DTexts.getStrByTid("TID_BUILDING_CLASS_WALL");
                break;
            case "Defense":
                re = data.DTexts.getStrByTid("TID_BUILDING_CLASS_DEFENSE");
                break;
            case "PEKKA":
                re = data.DTexts.getStrByTid("TID_PEKKA");
                break;
            default:
                re = data.DTexts.getStrByTid("TID_PREFERRED_TARGET_ANY");
                break;
        }
        return re;
    }

    public static string getAttackDamageHealType(int around)
    {
        string re = string.Empty;

        // A positive radius selects the area-damage text; zero or negative selects the
        // single-target text.
        if (around > 0)
        {
            re = data.DTexts.getStrByTid("TID_INFO_DAMAGE_TYPE_AOE");
        }
        else
        {
            re = data.DTexts.getStrByTid("TID_INFO_DAMAGE_TYPE_SINGLE");
        }
        return re;
    }

    public static string getAttackTarget(bool isGround, bool isAir)
    {
        string re = string.Empty;
        // When neither flag is set, an empty string is returned.
        if (isGround && isAir)
        {
            re += data.DTexts.getStrByTid("TID_INFO_TARGET_TYPE_GROUND_AND_AIR");
        }
        else if (isGround)
        {
            re += data.DTexts.getStrByTid("TID_INFO_TARGET_TYPE_GROUND");
        }
        else if (isAir)
        {
            re += data.DTexts.getStrByTid("TID_INFO_TARGET_TYPE_AIR");
        }
        return re;
    }

    public static void noteNotEnoughGold()
    {
        // The header's placeholder gets the gold name, and a comma plus a second localized text is
        // appended before the text is shown in red.
        string notesL = data.DTexts.getStrByTid("TID_BUY_MISSING_RESOURCES_HEADER");
        notesL = UIDataUtil.getRepleaseStr(notesL, UIDataUtil.getGoldStr());
        notesL = notesL + "," + data.DTexts.getStrByTid("TID_qingqushangcheng");
        UIDataUtil.noticeInfo(notesL, Color.red);
    }

    public static void noticeInfo(string txtStr, Color col)
    {

        string tempts = txtStr;
        // Only text that starts with "TID_" is localized; other text is shown as given, on the
        // shared HUD text list.
        if (txtStr.IndexOf("TID_") == 0)
        {
            tempts = data.DTexts.getStrByTid(txtStr);
        }
        SCfg.self.hudtxt.Add(tempts, col, 1.0f);
        
    }

    #region 各种数据检查方法

    public static ArrayList getNoneLstBy(int allVal, int haveCont)
    {
        ArrayList arl = new ArrayList();

        // Returns the indexes 0 to dif - 1; a zero or negative difference gives an empty list. For
        // example 5 and 3 give [0, 1].
        int dif = allVal - haveCont;

        for (int i = 0; i < dif; i++)
        {
            arl.Add(i);
        }

        return arl;
    }

    public static bool isEnoughOrder()
    {
        // Each entry in GLVar.buildUnits holds one builder, so this is true only while some
        // builder is idle.
        int bsum = StorageStruct.my.builder();
        int bexsum = GLVar.buildUnits.Count;

        return (bsum > bexsum);
    }

    public static bool isEnoughOrderForLab()
    {
        bool reVal1 = false;

        // The lab counts as busy only when the record exists with a nonzero objectId and
        // objectType, which sendRequstToUpgrateArmy sets; the method returns true when the lab is
        // idle.
        if (StorageStruct.my.laboratoryfactory != null && StorageStruct.my.laboratoryfactory.objectId != 0 && StorageStruct.my.laboratoryfactory.objectType != 0)
        {
            reVal1 = true;
        }

        return !reVal1;
    }

    public static bool isEnoughResourse(string nt, int val)
    {
        bool isE = true;

        // Reads the balance through getResAfterReCount with 0. For gold and elixir this also
        // clamps the stored amount to capacity as a side effect.
        int res = UIDataUtil.getResAfterReCount(nt, 0);

        // The absolute value is compared, so a cost passed as negative is checked the same way;
        // for example 500 gold against -600 gives false.
        int valAbs = Math.Abs(val);

        isE = (valAbs <= res);

        return isE;
    }

    public static void changeResAndResetAllocation(int goldVal, int elixrVal, int diaVal)
    {
        // Gold and elixir are replaced by the given totals, and their allocation is redone only
        // when the value actually changed. Diamonds are always overwritten, and the own-base view
        // refreshes only in normal mode.
        if (goldVal != StorageStruct.my.gold)
        {
            StorageStruct.my.gold = goldVal;
            UIDataUtil.resetAllocationResBox("Gold");
        }

        if (elixrVal != StorageStruct.my.elixir)
        {
            StorageStruct.my.elixir = elixrVal;
            UIDataUtil.resetAllocationResBox("Elixir");
        }

        StorageStruct.my.diamond = diaVal;

        if (GLVar.currMode == GLVar.Mode.normal)
        {
            UIPMyAnchor.self.initVisitSelfView();
        }
    }

    public static void changeResAndResetAllocation(string nt, int val)
    {
        // The delta is applied first, then allocation is redone only for a nonzero delta;
        // resetAllocationResBox acts only on the "Gold" and "Elixir" keys.
        bool isRe = (val != 0);
        UIDataUtil.getResAfterReCount(nt, val);

        UIDataUtil.resetAllocationResBox(nt, isRe);
    }

    public static void resetAllocationResBox(string typeStr, bool isReset = true)
    {
        // Only these two keys start a reallocation of stored amounts; Diamonds, DarkElixir and
        // other keys do nothing here.
        switch (typeStr)
        {
            case "Gold":
                if (isReset)
                {
                    STown.initAllocationGold();
                }
                break;
            case "Elixir":
                if (isReset)
                {
                    STown.initAllocationElixir();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 通过需要计算的消耗资源量，计算计算后资源量，reVal为计算后的资源量，ns为计算前的资源量，val为计算量；改动该资源量
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    public static int getResAfterReCount(string nt, int val)
    {
        // Adds val to the named resource and returns the new amount, so val 0 is a plain read.
        // Gold and the default elixir branch ignore a delta that would go below zero and clamp to
        // capacity; Diamonds and DarkElixir take the delta with no bound. Example: gold 300 with
        // capacity 1000 ignores -500 and returns 300, while +900 gives 1200, clamped to 1000.
        int redVal = 0;

        switch (nt)
        {
            case "Gold":
                if (val >= -StorageStruct.my.gold)
                {
                    StorageStruct.my.gold = StorageStruct.my.gold + val;
                }

                if (StorageStruct.my.gold > StorageStruct.my.getMaxGold())
                {
                    StorageStruct.my.gold = StorageStruct.my.getMaxGold();
                }
                redVal = StorageStruct.my.gold;
                break;
            case "Diamonds":
                StorageStruct.my.diamond = StorageStruct.my.diamond + val;
                redVal = StorageStruct.my.diamond;
                break;
            case "DarkElixir":
                StorageStruct.my.darkElixir = StorageStruct.my.darkElixir + val;
                redVal = StorageStruct.my.darkElixir;
                break;
            default:
                // The default branch covers "Elixir" and every unknown key.
                if (val >= -StorageStruct.my.elixir)
                {
                    StorageStruct.my.elixir = StorageStruct.my.elixir + val;
                }

                if (StorageStruct.my.elixir > StorageStruct.my.getMaxElixir())
                {
                    StorageStruct.my.elixir = StorageStruct.my.getMaxElixir();
                }
                redVal = StorageStruct.my.elixir;
                break;
        }

        return redVal;
    }

    public static Hashtable getNeedMap(string nedType, int nedVal)
    {
        // Builds the result table: imgName, isEnough, remain (balance after cost, negative when
        // short), needType (0 for gold and elixir, 1 dark elixir, 2 diamonds), needResource and
        // cost. For example elixir 300 with cost 500 gives remain -200 and isEnough false.
        Hashtable needMap = new Hashtable();

        int cost = nedVal;
        int allResOfThis = 0;
        int needTypeInt = 0;
        // The icon is chosen before nedType is rewritten, so unknown types still get the elixir
        // icon.
        string needImgName = UIDataUtil.getResUIImgString(nedType);

        bool isEnough = false;//是否足够

        switch (nedType)
        {
            case "Gold":
                allResOfThis = StorageStruct.my.gold - cost;
                isEnough = (allResOfThis >= 0);
                break;
            case "Diamonds":
                allResOfThis = StorageStruct.my.diamond - cost;
                isEnough = (allResOfThis >= 0);
                needTypeInt = 2;
                break;
            case "DarkElixir":
                allResOfThis = StorageStruct.my.darkElixir - cost;
                isEnough = (allResOfThis >= 0);
                needTypeInt = 1;
                break;
            default:
                // Unknown types are reported as "Elixir" in needResource, matching
                // getResAfterReCount's default branch.
                nedType = "Elixir";
                allResOfThis = StorageStruct.my.elixir - cost;
                isEnough = (allResOfThis >= 0);
                break;
        }

        needMap.Add("imgName", needImgName);
        needMap.Add("isEnough", isEnough);
        needMap.Add("remain", allResOfThis);
        needMap.Add("needType", needTypeInt);//1为darkelix

        needMap.Add("needResource", nedType);
        needMap.Add("cost", cost);

        return needMap;
    }

    public static bool isCanAddNewObject(Database.Building b)
    {
        // Allowed when the town hall level meets the building's requirement and that level's row
        // for this name allows more than the owned count, looked up by GID.
        bool isC = false;
        if (b != null)
        {
            int lvl = StorageStruct.my.getTownHallLvl();
            bool isCanG = (lvl >= b.TownHallLevel);

            if (isCanG)
            {
                int allnum = data.DTownhallLevels.getNumByLvlAndName(lvl, b.Name);
                int curnum = StorageStruct.my.buildingNum(b.GID);

                isC = allnum > curnum;
            }
        }
        return isC;
    }

    public static bool isCanAddNewObject(Database.Trap t)
    {
        // Same rule as the building overload, with the owned count looked up by trap ID.
        bool isC = false;
        if (t != null)
        {
            int lvl = StorageStruct.my.getTownHallLvl();
            bool isCanG = (lvl >= t.TownHallLevel);

            if (isCanG)
            {
                int allnum = data.DTownhallLevels.getNumByLvlAndName(lvl, t.Name);
                int curnum = StorageStruct.my.trapNum(t.ID);

                isC = allnum > curnum;
            }
        }
        return isC;
    }

    public static int getWorkerHousePrice(int num)
    {
        // The price comes from Global row 15 + num; for example num 2 reads row 17. With num below
        // 1 or no such row, the price is 200.
        int vnum = 200;

        if (num < 1)
        {
            return vnum;
        }
        int gid = 15 + num;

        Global gb = UIDataUtil.getGlobalById(gid);

        if (gb != null)
        {
            vnum = (int)gb.NumberValue;
        }

        return vnum;
    }

    //得到当前最短完成时间的建筑
    public static Hashtable getWokingMinMap()
    {
        // Looks only when every builder is busy, that is when the unit count equals the builder
        // count. It then keeps the obstacle or building with the smallest cooldown. Otherwise
        // remainTime stays 0 and sfUnit null, which callers take as nothing to finish.
        Hashtable htb = new Hashtable();
        long curMinTime = 0;
        SFUnit curMinUnit = null;

        int a = GLVar.buildUnits.Count;

        int curNullSum = StorageStruct.my.builder();

        if (a == curNullSum)
        {
            foreach (SFUnit sfu in GLVar.buildUnits)
            {
                long ct = 0;

                if (sfu is SObstacle)
                {
                    ct = ((SObstacle)sfu).stObstacle.cooldown;
                    // A stored minimum of 0 counts as "not set yet", so a unit with cooldown 0 is
                    // replaced by the next one checked.
                    if (curMinTime == 0)
                    {
                        curMinTime = ct;
                        curMinUnit = sfu;
                    }
                    else if (curMinTime > ct)
                    {
                        curMinTime = ct;
                        curMinUnit = sfu;
                    }
                }

                if (sfu is SBuilding)
                {
                    ct = ((SBuilding)sfu).stBuilding.cooldown;
                    if (curMinTime == 0)
                    {
                        curMinTime = ct;
                        curMinUnit = sfu;
                    }
                    else if (curMinTime > ct)
                    {
                        curMinTime = ct;
                        curMinUnit = sfu;
                    }
                }
            }
        }
        htb.Add("remainTime", curMinTime);
        htb.Add("sfUnit", curMinUnit);

        return htb;
    }

    public static int getRateByCancel(DataType dtype)
    {
        // Row 81 is the default for buildings, obstacles and other types. A missing row gives a
        // rate of 0, so nothing is refunded.
        int rate = 0;
        int cllId = 81;
        switch (dtype)
        {
            case DataType.Army:
                cllId = 82;
                break;
            case DataType.Hero:
                cllId = 84;
                break;
            case DataType.Magic:
                cllId = 83;
                break;
            case DataType.Trap:
                cllId = 92;
                break;
            case DataType.Deco:
                cllId = 85;
                break;
            default:
                break;
        }

        Global gb = UIDataUtil.getGlobalById(cllId);

        if (gb != null)
        {
            rate = (int)gb.NumberValue;
        }

        return rate;
    }

    public static float getPercentageByCancel(DataType dtype)
    {
        int rate = UIDataUtil.getRateByCancel(dtype);

        // The rate is a percentage, so 50 becomes 0.5.
        return rate / 100f;
    }

    public static float getDiamondsCostByRes(float resVal)
    {
        // Piecewise linear pricing over bands of ten. An amount in (10^k, 10^(k+1)] is
        // interpolated from the lower band edge between two Global rows. Amounts up to 100 use row
        // 20 flat, amounts above 100000000 use row 100 flat, and zero or negative amounts cost 0.
        double reVal = 0;

        int minGlobal = 20;
        int maxGlobal = 20;

        int minGlobal1 = 20;
        int minGlobal2 = 21;
        int minGlobal3 = 22;
        int minGlobal4 = 23;
        int minGlobal5 = 24;
        int minGlobal6 = 25;

        int maxGlobal1 = 100;

        int startVl = 0;
        int endVl = 0;

        double val = resVal;

        bool isMin = true;

        if (val > 0)
        {
            if (val <= 100)
            {
                minGlobal = minGlobal1;
                isMin = false;
            }
            else if (val > 100 && val <= 1000)
            {
                minGlobal = minGlobal2;
                maxGlobal = minGlobal1;
                startVl = 100;
                endVl = 1000 - startVl;
            }
            else if (val > 1000 && val <= 10000)
            {
                minGlobal = minGlobal3;
                maxGlobal = minGlobal2;
                startVl = 1000;
                endVl = 10000 - startVl;
            }
            else if (val > 10000 && val <= 100000)
            {
                minGlobal = minGlobal4;
                maxGlobal = minGlobal3;
                startVl = 10000;
                endVl = 100000 - startVl;
            }
            else if (val > 100000 && val <= 1000000)
            {
                minGlobal = minGlobal5;
                maxGlobal = minGlobal4;
                startVl = 100000;
                endVl = 1000000 - startVl;
            }
            else if (val > 1000000 && val <= 10000000)
            {
                minGlobal = minGlobal6;
                maxGlobal = minGlobal5;
                startVl = 1000000;
                endVl = 10000000 - startVl;
            }
            else if (val > 10000000 && val <= 100000000)
            {
                minGlobal = maxGlobal1;
                maxGlobal = minGlobal6;
                startVl = 10000000;
                endVl = 100000000 - startVl;
            }
            else
            {
                minGlobal = maxGlobal1;
                isMin = false;
            }

            Global mingl = UIDataUtil.getGlobalById(minGlobal);
            if (mingl != null)
            {
                reVal = mingl.NumberValue;
                if (isMin)
                {
                    Global maxgl = UIDataUtil.getGlobalById(maxGlobal);
                    // Example: 550 lies in the 100 to 1000 band with width 900. If row 20 held 1
                    // and row 21 held 10, the result is (10 - 1) / 900 * (550 - 100) + 1 = 5.5,
                    // rounded up to 6.
                    reVal = ((double)(mingl.NumberValue - maxgl.NumberValue) / endVl) * (resVal - startVl) + maxgl.NumberValue;
                }
            }
        }
        // Rounded up, so any fraction of a diamond costs a whole one; the float return always
        // holds a whole number.
        reVal = Math.Ceiling(reVal);

        return (int)reVal;
    }

    public static float getDiamondsCostByTime(long MilliSecondT)
    {
        // Same banded interpolation over time: up to 1 minute uses row 1 flat; then 1 minute to 1
        // hour uses rows 1 to 2, 1 hour to 1 day rows 2 to 3, 1 day to 1 week rows 3 to 4, 1 to 2
        // weeks rows 4 to 98, and 2 to 4 weeks rows 98 to 99. Beyond that row 99 is used flat.
        double reVal = 0;

        int minGlobal = 1;
        int maxGlobal = 1;

        int minGlobal1 = 1;
        int minGlobal2 = 2;
        int minGlobal3 = 3;
        int minGlobal4 = 4;

        int maxGlobal1 = 98;
        int maxGlobal2 = 99;

        long tm = MilliSecondT;

        long endVl = 0;

        long startVl = 0;

        bool isMin = true;

        // Zero or negative durations fall in this first band as well.
        if (tm <= 60000L)
        {
            minGlobal = minGlobal1;
            isMin = false;
        }
        else if (tm > 60000L && tm <= 3600000L)
        {
            minGlobal = minGlobal2;
            maxGlobal = minGlobal1;
            startVl = 60000L;
            endVl = 3600000L - startVl;
        }
        else if (tm > 3600000L && tm <= 86400000L)
        {
            minGlobal = minGlobal3;
            maxGlobal = minGlobal2;
            startVl = 3600000L;
            endVl = 86400000L - startVl;
        }
        else if (tm > 86400000L && tm <= 604800000L)
        {
            minGlobal = minGlobal4;
            maxGlobal = minGlobal3;
            startVl = 86400000L;
            endVl = 604800000L - startVl;
        }
        else if (tm > 604800000L && tm <= 1209600000L)
        {
            minGlobal = maxGlobal1;
            maxGlobal = minGlobal4;
            startVl = 604800000L;
            // In the week bands the width equals the band length, for example 2 weeks minus 1
            // week.
            endVl = 604800000L;
        }
        else if (tm > 1209600000L && tm <= 2419200000L)
        {
            minGlobal = maxGlobal2;
            maxGlobal = maxGlobal1;
            startVl = 1209600000L;
            endVl = 1209600000L;
        }
        else 
        {
            minGlobal = maxGlobal2;
            isMin = false;
        }

        Global mingl = UIDataUtil.getGlobalById(minGlobal);
        if (mingl != null)
        {
            reVal = mingl.NumberValue;
            if (isMin)
            {
                Global maxgl = UIDataUtil.getGlobalById(maxGlobal);
                // With no lower row or a zero width, the flat value of the upper row is kept.
                if (maxgl != null && endVl > 0)
                {
                    // Example: 30 minutes is 1800000 ms in the 60000 to 3600000 band, so the price
                    // is row1 + (row2 - row1) * 1740000 / 3540000, then rounded up.
                    reVal = ((double)(mingl.NumberValue - maxgl.NumberValue) / endVl) * (tm - startVl) + maxgl.NumberValue;
                }
            }
        }

        reVal = Math.Ceiling(reVal);

        return (int)reVal;
    }

    public static Database.Global getGlobalById(int gid)
    {
        return data.DGlobals.getById(gid); ;
    }

    public static float getFinishNowNeedVal(StBuilding stb)
    {
        float reVal = 0f;
        if (stb != null)
        {
            // The building's remaining cooldown is priced as time; a null building costs 0.
            reVal = UIDataUtil.getDiamondsCostByTime(stb.cooldown);
        }
        return reVal;
    }

    public static void requestFinishNow(int id, long times, int costD, int surplusD)
    {
        // The remaining milliseconds are narrowed to int for the call.
        Net.Client().finishNow(id
            , (int)times
            , costD
            , surplusD
            );
    }

    public static void requestFinshRemoveNow(int id, int costD, int surplusD)
    {
        Net.Client().removeObstacleFinishNow(id
                                , costD
                                , surplusD
                                );
    }

    /// <summary>
    /// 传入当前加速的类型，返回需要减少的毫秒数
    /// </summary>
    /// <param name="sut"></param>
    /// <returns></returns>
    public static long getSpeedUpTimeL(SpeedUpType sut)
    {
        // The Global value is in minutes and is multiplied by 60000 into milliseconds, so 10 gives
        // 600000. None or a missing row gives 0.
        long re = 0;
        int id = 0;

        switch (sut)
        {
            case SpeedUpType.Army:
                id = 73;
                break;
            case SpeedUpType.Magic:
                id = 74;
                break;
            case SpeedUpType.Resource:
                id = 72;
                break;
            default:
                break;
        }

        if (id > 0)
        {
            Global gal = UIDataUtil.getGlobalById(id);
            if (gal != null)
            {
                re = gal.NumberValue * 60000L;//将值转换成覆，在转为毫秒
            }
        }

        return re;
    }

    public static int getSpeedUpMultiple(SpeedUpType sut)
    {
        // The multiplier comes from Global rows 69 to 71 and is raised to at least 1, so None, a
        // missing row or a zero value all give 1.
        int re = 1;//返回加速的倍数 

        int id = 0;
        switch (sut)
        {
            case SpeedUpType.Army:
                id = 70;
                break;
            case SpeedUpType.Magic:
                id = 71;
                break;
            case SpeedUpType.Resource:
                id = 69;
                break;
            default:
                break;
        }

        if (id > 0)
        {
            Global gal = UIDataUtil.getGlobalById(id);
            if (gal != null)
            {
                re = gal.NumberValue;
            }
        }

        if (re < 1)
        {
            re = 1;
        }

        return re;
    }
    #endregion

    #region 攻击相关
    public static void initAttackObj()
    {
        // Replaces attLoot with a fresh snapshot of resources, capacities and one StAttackArmy per
        // troop or spell the player has. It must run before an attack, because
        // addLostArmyForAttack appends to this object.
        StorageStruct.attLoot = new StAttack();
        StorageStruct.attLoot.diam = StorageStruct.my.diamond;
        StorageStruct.attLoot.elixir = StorageStruct.my.elixir;
        StorageStruct.attLoot.gold = StorageStruct.my.gold;

        StorageStruct.attLoot.maxElixir = StorageStruct.my.getMaxElixir();
        StorageStruct.attLoot.maxGold = StorageStruct.my.getMaxGold();

        foreach (StCharacter stc in StorageStruct.my.characters)
        {
            // Only troops with a positive count are listed, and only troops add to allArmyNum;
            // spells are listed below but not counted there.
            if (stc.num > 0)
            {
                StAttackArmy sta = new StAttackArmy();
                sta.dataType = UIDataUtil.DataType.Army;
                sta.gid = stc.characterId;
                sta.lvl = stc.getLvl();
                sta.num = stc.num;
                sta.dc = stc.character();
                sta.lazyTimeMs = 0;
                StorageStruct.attLoot.ownArmys.Add(sta);
                StorageStruct.attLoot.allArmyNum = StorageStruct.attLoot.allArmyNum + sta.num;
            }
        }

        foreach (StSpell ss in StorageStruct.my.spells)
        {
            if (ss.num > 0)
            {
                StAttackArmy sta = new StAttackArmy();
                sta.dataType = UIDataUtil.DataType.Magic;
                sta.gid = ss.spellGid;
                sta.lvl = ss.getLvl();
                sta.num = ss.num;
                sta.ds = ss.spell();
                sta.lazyTimeMs = 0;
                StorageStruct.attLoot.ownArmys.Add(sta);
            }
        }

        // Clan troops are loaded only when the alliance id is positive and the clan troop list is
        // non-empty. allArmySpellKind then rises once for the clan slot, however many clan troop
        // kinds there are.
        StorageStruct.attLoot.isHasClan = (StorageStruct.my.alliance != null && StorageStruct.my.alliance.id > 0 && StorageStruct.my.allianceCharacters != null && StorageStruct.my.allianceCharacters.Count > 0);
        if (StorageStruct.attLoot.isHasClan)
        {
            StorageStruct.attLoot.clanIcon = StorageStruct.my.alliance.icon;
            
            StorageStruct.attLoot.allArmySpellKind++;//添加一个部落兵种
            
            foreach (StCharacter stc in StorageStruct.my.allianceCharacters)
            {
                if (stc.num > 0)
                {
                    StAttackArmy sta = new StAttackArmy();
                    sta.dataType = UIDataUtil.DataType.Army;
                    sta.gid = stc.characterId;
                    sta.lvl = stc.getLvl();
                    sta.num = stc.num;
                    sta.dc = stc.character();
                    sta.lazyTimeMs = 0;
                    StorageStruct.attLoot.clanArmys.Add(sta);
                }
            }
        }
    }

    //当放下一个兵时
    public static void addLostArmyForAttack(StAttackArmy staa, int lazeTimeMs)
    {
        // The deploy time is stamped before sending, because the spell path passes lazyTimeMs on
        // to the server call.
        staa.lazyTimeMs = lazeTimeMs;
        UIDataUtil.sendRequstWhenPutDownOneArmyToAttack(staa);

        StAttackArmy staaLost = null;

        // Deployed units are counted per gid and dataType: the first deploy of a kind adds an
        // entry with num 1, and later deploys only raise num.
        foreach (StAttackArmy inSta in StorageStruct.attLoot.lostKindArmys)
        {
            if (inSta.gid == staa.gid && inSta.dataType == staa.dataType)
            {
                staaLost = inSta;
                break;
            }
        }

        if (staaLost == null)
        {
            staaLost = new StAttackArmy();
            staaLost.dataType = staa.dataType;
            staaLost.lvl = staa.lvl;
            staaLost.num = 1;
            staaLost.gid = staa.gid;
            staaLost.uid = staa.uid;
            staaLost.dc = staa.dc;
            staaLost.ds = staa.ds;
            StorageStruct.attLoot.lostKindArmys.Add(staaLost);
        }
        else
        {
            staaLost.num++;
        }
    }

    public static void sendRequstWhenPutDownOneArmyToAttack(StAttackArmy onePutDownArmy)
    {
        // Troops go to addDropCharacter as the whole object. Spells send the last attack report
        // id, gid, deploy time and position. Other types send nothing.
        if (onePutDownArmy == null)
        {
            return;
        }
        if (onePutDownArmy.dataType == UIDataUtil.DataType.Army)
        {
            FData.addDropCharacter(onePutDownArmy);
        }
        else if (onePutDownArmy.dataType == UIDataUtil.DataType.Magic)
        {
            FData.sendFireSpell(StorageStruct.my.lastAttackReportId
                    , onePutDownArmy.gid
                    , onePutDownArmy.lazyTimeMs
                    , onePutDownArmy.x
                    , onePutDownArmy.y
                    );
        }
    }

    public static void oneAttackArmyDead(int gid, float deadX, float deadY)
    {
        // A gid of 0 is ignored; the coordinates are cut to whole numbers for FData.
        if (gid == 0)
        {
            return;
        }
        FData.addDead((int)deadX, (int)deadY);
    }
    #endregion
    /// <summary>
    /// 得到寻找匹配需要的消耗
    /// </summary>
    /// <returns></returns>
    public static int getMatchCost()
    {
        // The cost is the "AttackCost" entry of the town hall table at the current town hall
        // level.
        int hallLvl = StorageStruct.my.getTownHallLvl();
        int reCost = data.DTownhallLevels.getNumByLvlAndName(hallLvl, "AttackCost");
        return reCost;
    }

    /// <summary>
    /// 是否能够进行特殊攻击
    /// </summary>
    /// <returns></returns>
    public static bool isCanSpecialMatch()
    {
        // The town hall level must reach Global row 113; with no such row, special matching is
        // off.
        bool isCan = false;
        Global gb = UIDataUtil.getGlobalById(113);

        if (gb != null)
        {
            isCan = (StorageStruct.my.getTownHallLvl() >= gb.NumberValue);
        }

        return isCan;
    }

    public static int getSpecialMatchCost()
    {
        int cost = 0;

        // A missing Global row 112 gives a cost of 0.
        Global gb = UIDataUtil.getGlobalById(112);

        if (gb != null)
        {
            cost = gb.NumberValue;
        }

        return cost;
    }

    #region 场景转换
    /// <summary>
    /// 进入攻击状态
    /// </summary>
    public static void goToFightView(bool isF, int oneId = 0, bool isFightPVE = false)
    {
        // The cloud's fields and GLVar.currMode are set before UIPCloud.self.initView runs, so
        // that call sees them.
        UIPCloud.self.isFirst = isF;
        UIPCloud.self.oneId = oneId;
        UIPCloud.self.isFightPVE = isFightPVE;

        GLVar.currMode = GLVar.Mode.fight;
        UIPCloud.self.initView();
    }

    /// <summary>
    /// 回到自己的大本营
    /// </summary>
    public static void goToSelfView(CallbackNoneParam backFun = null, bool isSendRequst = true)
    {
        // The isSendRequst flag is stored in the cloud's isFirst field.
        UIPCloud.self.isFirst = isSendRequst;
        GLVar.currMode = GLVar.Mode.normal;
        UIPCloud.self.closedCloundFun = backFun;
        UIPCloud.self.initView();
    }

    /// <summary>
    /// 进入他人的大本营
    /// </summary>
    public static void goToVisitTargetView(int oneId, CallbackNoneParam backFun = null)
    {
        // A non-positive id returns before anything changes, so the mode stays as it was.
        if (oneId <= 0)
        {
            return;
        }
        UIPCloud.self.oneId = oneId;
        GLVar.currMode = GLVar.Mode.visit;
        UIPCloud.self.closedCloundFun = backFun;
        UIPCloud.self.initView();
    }

    public static void goToReplayAttackView(int oneId, CallbackNoneParam backFun = null)
    {
        // Same guard and order as goToVisitTargetView, but with the playBack mode.
        if (oneId <= 0)
        {
            return;
        }
        UIPCloud.self.oneId = oneId;
        GLVar.currMode = GLVar.Mode.playBack;
        UIPCloud.self.closedCloundFun = backFun;
        UIPCloud.self.initView();
    }

    public static long getBefAttackTime()
    {
        long re = 0;
        // Global row 38 holds seconds and is converted to milliseconds; a missing row gives 0.
        Database.Global gb = UIDataUtil.getGlobalById(38);

        if (gb != null)
        {
            re = gb.NumberValue * 1000L;
        }
        return re;
    }

    public static long getBeginAttackTime()
    {
        long re = 0;

        // Global row 37 holds seconds and is converted to milliseconds; a missing row gives 0.
        Database.Global gb = UIDataUtil.getGlobalById(37);

        if (gb != null)
        {
            re = gb.NumberValue * 1000L;
        }

        return re;
    }

    #endregion

    #region 建筑物操作
    public static void addNewSFUnit(SFUnit sf)
    {
        if (sf == null)
        {
            return;
        }

        // The unit is wrapped in a UISubstanceDataEntity. For buildings, decorations and traps,
        // needMap is built from the build cost and resource.
        UISubstanceDataEntity use = new UISubstanceDataEntity();

        use.sfObject = sf;

        switch (use.curDT)
        {
            case DataType.Building:
                use.needMap = UIDataUtil.getNeedMap(use.bEntity.BuildResource, use.bEntity.BuildCost);
                break;
            case DataType.Deco:
                use.needMap = UIDataUtil.getNeedMap(use.dEntity.BuildResource, use.dEntity.BuildCost);
                break;
            case DataType.Trap:
                use.needMap = UIDataUtil.getNeedMap(use.tEntity.BuildResource, use.tEntity.BuildCost);
                break;
            default:
                break;
        }

        // Every building except buildingId 16 needs an idle builder; without one, the builder
        // speed-up dialog opens and nothing is placed.
        if(use.curDT == DataType.Building && (use.stbEnt.buildingId != 16 && !UIDataUtil.isEnoughOrder()))
        {
            UIDataUtil.costDiaBuyBuilderView(use);
            return;
        }

        bool isEnough = (bool)use.needMap["isEnough"];//是否足够

        // When the resource is short, a diamond cost (needType 2) opens the diamond-shortage
        // alert; any other resource opens the dialog that buys the shortfall with diamonds.
        if (isEnough)
        {
            UIDataUtil.sendRequestForAddNewSFUnit(use);
        }
        else
        {
            int type = (int)use.needMap["needType"];

           
            if (type != 2)//不是用钻石购买
            {
                //购买资源
                UIDataUtil.costDiaBuyResView(use);
            }
            else
            {
                UIDataUtil.costMoneyBuyDiaAlertView(use);
            }
        }
    }

    public static void sendRequestForAddNewSFUnit(UISubstanceDataEntity us, bool isCostDia = false)
    {
        if (us == null)
        {
            return;
        }
        // Only buildings, decorations and traps are sent; obstacles go through
        // sendRequestForRemove.
        switch (us.curDT)
        {
            case DataType.Building:
                sendRequestForAddNewBuild(us, isCostDia);
                break;
            case DataType.Deco:
                sendRequestForAddNewDeco(us, isCostDia);
                break;
            case DataType.Trap:
                sendRequestForAddNewTrap(us, isCostDia);
                break;
            default:
                break;
        }
    }

    private static void sendRequestForAddNewBuild(UISubstanceDataEntity us, bool isCostDia = false)
    {
        SBuilding sb = (SBuilding)us.sfObject;
        StBuilding stb = sb.stBuilding;
        Database.Building build = us.bEntity;
        int needResVal = 0;

        int cost = build.BuildCost;
        // Paying with diamonds sets the resource cost to the whole current balance, so the debit
        // below empties it and diamonds cover the rest. Otherwise needResVal is the balance left
        // after cost. Example: gold 300 against cost 500 sends cost 300 and leaves gold at 0.
        if (isCostDia)
        {
            cost = UIDataUtil.getResAfterReCount(build.BuildResource, 0);
        }
        else if (us.needMap != null)
        {
            needResVal = (int)us.needMap["remain"];     
        }

        // GID 16 is priced by getWorkerHousePrice at the current builder count and reported
        // through OnPurchase; every other building calls setLoadCurBuilder(1, false) on
        // STown.stUser.
        if (build.GID == 16)
        {
            cost = UIDataUtil.getWorkerHousePrice(StorageStruct.my.builder());
            TaklingData.self.OnPurchase("花费宝石购买序列建筑物", 1, cost);
        }
        else
        {
            STown.stUser.setLoadCurBuilder(1, false);
        }
        // GID 15 gets a new id from newMaxId before the request, so the request and the local
        // object use the same id.
        if (build.GID == 15)
        {
            stb.id = StorageStruct.my.newMaxId();
        }

        Net.Client().buildBuilding(isCostDia
                        , stb.id
                        , stb.buildingId
                        , build.BuildResource
                        , cost
                        , needResVal //剩余的
                        , stb.x
                        , stb.y
                        , 0
                        );
        sb.addBuilding();

        // The order is: server request, local placement, diamond debit, resource debit, then
        // refresh of the own-base view.
        if (isCostDia)
        {
            int lstD = (int)us.getDiamondsByRes();
            UIDataUtil.getResAfterReCount("Diamonds", -lstD);
        }
        UIDataUtil.changeResAndResetAllocation(build.BuildResource, -cost);
        UIPMyAnchor.self.initVisitSelfView();
        us.sfObject = sb;
    }

    private static void sendRequestForAddNewDeco(UISubstanceDataEntity us, bool isCostDia = false)
    {
        SDeco sb = (SDeco)us.sfObject;
        StDeco stb = sb.stDeco;
        Database.Deco build = us.dEntity;
        int needResVal = 0;

        // Same cost rules and order as for buildings, with no builder or id handling.
        int cost = build.BuildCost;
        if (isCostDia)
        {
            cost = UIDataUtil.getResAfterReCount(build.BuildResource, 0);
        }
        else if (us.needMap != null)
        {
            needResVal = (int)us.needMap["remain"];
        }

        Net.Client().buildDeco(isCostDia
                        , stb.id
                        , stb.objid
                        , build.BuildResource
                        , cost
                        , needResVal //剩余的
                        , stb.x
                        , stb.y
                        , 0
                        );
        sb.addDeco();

        if (isCostDia)
        {
            int lstD = (int)us.getDiamondsByRes();
            UIDataUtil.getResAfterReCount("Diamonds", -lstD);
        }
        UIDataUtil.changeResAndResetAllocation(build.BuildResource, -cost);

        UIPMyAnchor.self.initVisitSelfView();

        us.sfObject = sb;
    }

    private static void sendRequestForAddNewTrap(UISubstanceDataEntity us, bool isCostDia = false)
    {
        STrap sb = (STrap)us.sfObject;
        StTrap stb = sb.stTrap;
        Database.Trap build = us.tEntity;
        int needResVal = 0;

        // Same cost rules and order as for decorations; the trap request takes no
        // remaining-balance argument.
        int cost = build.BuildCost;
        if (isCostDia)
        {
            cost = UIDataUtil.getResAfterReCount(build.BuildResource, 0);
        }
        else if (us.needMap != null)
        {
            needResVal = (int)us.needMap["remain"];
        }

        Net.Client().buildTrap(isCostDia
                        , stb.id
                        , stb.objid
                        , build.BuildResource
                        , cost
                        , stb.x
                        , stb.y
                        , 0
                        );
        sb.addTrap();

        if (isCostDia)
        {
            int lstD = (int)us.getDiamondsByRes();
            UIDataUtil.getResAfterReCount("Diamonds", -lstD);
        }
        UIDataUtil.changeResAndResetAllocation(build.BuildResource, -cost);
        UIPMyAnchor.self.initVisitSelfView();
        us.sfObject = sb;
    }

    public static bool isCanUpgrade(UISubstanceDataEntity us)
    {
        bool isU = false;
        // Needs both an idle builder and an isEnough needMap; only then is the upgrade sent. False
        // tells the caller to show its own purchase dialogs.
        if (!UIDataUtil.isEnoughOrder())
        {
            return isU;
        }

        if (us != null && us.needMap != null)
        {
            isU = (bool)us.needMap["isEnough"];
            if (isU)
            {
                UIDataUtil.sendRequestForUpgradeBuild(us);
            }
        }
        return isU;
    }

    public static void sendRequestForUpgradeBuild(UISubstanceDataEntity us, bool isCostDia = false)
    {
        if (us == null || us.curDT != DataType.Building)
        {
            return;
        }

        SBuilding sb = (SBuilding)us.sfObject;
        StBuilding stb = sb.stBuilding;

        // Cost, resource and build time come from the next level's row, not the current one.
        Database.Building build = stb.nextLvlBuilding();
        int needResVal = 0;

        int cost = build.BuildCost;
        if (isCostDia)
        {
            cost = UIDataUtil.getResAfterReCount(build.BuildResource, 0);
        }
        else if (us.needMap != null)
        {
            needResVal = (int)us.needMap["remain"];
        }

        // Gold mines and elixir pumps collect their stored resources and record the start time
        // before the upgrade begins.
        if (sb is SGold_Mine || sb is SElixir_Pump)
        {
            sb.chargeResources();
            StResourceFactory stf = StorageStruct.my.getresourceFactorys(sb.stBuilding.id);
            if (stf != null)
            {
                stf.lastUpgradeDate = Toolkit.DateEx.newDateLong(false);//开始升级时间
            }
        }

        Net.Client().upgradeBuilding(isCostDia
                        , stb.id
                        , build.BuildResource
                        , cost
                        , needResVal //剩余的
                        );
        STown.stUser.setLoadCurBuilder(1, false);

        // The build time in days, hours and minutes becomes the cooldown. A positive cooldown
        // schedules the job; zero completes the upgrade at once.
        stb.cooldown = Utl.getMillisecond(build.BuildTimeD, build.BuildTimeH, build.BuildTimeM);

        sb.updateBuildingState(false);

        if (stb.cooldown > 0)
        {
            sb.isBuildState = true;
            sb.setSchedule();
        }
        else
        {
            sb.complete(false);
        }

        us.sfObject = sb;

        if (isCostDia)
        {
            int lstD = (int)us.getDiamondsByRes();
            UIDataUtil.getResAfterReCount("Diamonds", -lstD);
        }

        UIDataUtil.changeResAndResetAllocation(build.BuildResource, -cost);
        UIPMyAnchor.self.initVisitSelfView();
    }

    public static bool isCanRemove(UISubstanceDataEntity us)
    {
        bool isU = false;
        // Same gate as isCanUpgrade: an idle builder and an isEnough needMap, then the removal is
        // sent.
        if (!UIDataUtil.isEnoughOrder())
        {
            return isU;
        }
        if (us != null && us.needMap != null)
        {
            isU = (bool)us.needMap["isEnough"];
            if (isU)
            {
                UIDataUtil.sendRequestForRemove(us);
            }
        }
        return isU;
    }

    public static void sendRequestForRemove(UISubstanceDataEntity us, bool isCostDia = false)
    {
        if (us == null || us.curDT != DataType.Obstacle)
        {
            return;
        }

        SObstacle sb = (SObstacle)us.sfObject;
        StObstacle stb = sb.stObstacle;

        Database.Obstacle build = stb.obstacle();
        int needResVal = 0;

        // Cost and resource come from the obstacle's clear fields, and the cooldown is
        // ClearTimeSeconds * 1000.
        int cost = build.ClearCost;
        if (isCostDia)
        {
            cost = UIDataUtil.getResAfterReCount(build.ClearResource, 0);
        }
        else if (us.needMap != null)
        {
            needResVal = (int)us.needMap["remain"];
        }

        Net.Client().removeObstacle(isCostDia
                        , stb.id
                        , build.ClearResource
                        , cost
                        , needResVal //剩余的
                        );

        stb.cooldown = build.ClearTimeSeconds * 1000L;

        // A builder is taken and the timed state shown only for a positive clear time; zero leaves
        // the obstacle as it is here.
        if (stb.cooldown > 0)
        {
            sb.isBuildState = true;
            sb.setSchedule();
            STown.stUser.setLoadCurBuilder(1, false);
            sb.updateObstacleState(false);
        }

        us.sfObject = sb;

        if (isCostDia)
        {
            int lstD = (int)us.getDiamondsByRes();
            UIDataUtil.getResAfterReCount("Diamonds", -lstD);
        }
        UIDataUtil.changeResAndResetAllocation(build.ClearResource, -cost);
        UIPMyAnchor.self.initVisitSelfView();
    }

    public static void sellDecoAndTrap(UISubstanceDataEntity us)
    {
        if (us == null || (us.curDT != DataType.Deco && us.curDT != DataType.Trap))
        {
            return;
        }

        // The refund is BuildCost times the cancel rate divided by 100, cut to a whole number; for
        // example cost 1000 at rate 20 credits 200.
        double rate = UIDataUtil.getRateByCancel(us.curDT) / 100d;
        int cost = 0;

        string resName = string.Empty;

        if (us.curDT == DataType.Deco)
        {
            SDeco sb = (SDeco)us.sfObject;

            resName = us.dEntity.BuildResource;
            cost = (int)(us.dEntity.BuildCost * rate);
            Net.Client().sellDeco(us.stdEnt.id
                                            , resName
                                            , cost
                                            , 0//paySurplus
                                            , 0);

            // Decorations and traps are both removed with delDeco before the refund is added.
            sb.delDeco();

            UIDataUtil.changeResAndResetAllocation(resName, cost);
        }
        else if (us.curDT == DataType.Trap)
        {
            STrap sb = (STrap)us.sfObject;

            resName = us.tEntity.BuildResource;
            cost = (int)(us.tEntity.BuildCost * rate);
            Net.Client().sellTrap(us.sttEnt.id
                                        , resName
                                        , cost
                                        , 0
                                        );

            sb.delDeco();

            UIDataUtil.changeResAndResetAllocation(resName, cost);
        }
    }
    #endregion

    #region UIAms
    public static bool isUpgrateUIArmy(UIArmsDataEntity ua)
    {
        bool isU = false;
        // Upgrades only when the lab is idle and upNeedMap says the resource is enough.
        if (!UIDataUtil.isEnoughOrderForLab())
        {
            return isU;
        }

        if (ua.upNeedMap != null)
        {
            isU = (bool)ua.upNeedMap["isEnough"];
        }

        if (isU)
        {
            UIDataUtil.sendRequstToUpgrateArmy(ua);
        }

        return isU;
    }

    public static bool sendRequstToUpgrateArmy(UIArmsDataEntity ua, bool isCostDia = false)
    {
        // A lab record is created when missing, and the start time is stamped. objectType and
        // objectId are set below, which makes isEnoughOrderForLab report busy.
        if (StorageStruct.my.laboratoryfactory == null)
        {
            StorageStruct.my.laboratoryfactory = new StLaboratoryfactory();
        }

        StorageStruct.my.laboratoryfactory.upgradeDate = Toolkit.DateEx.newDateLong(false);

        int cost = 0;
        int allRemain = 0;
        int costDia = 0;

        string resName = string.Empty;

        bool isC = false;
        switch (ua.curDT)
        {
            case UIDataUtil.DataType.Army:
                resName = ua.Army.UpgradeResource;
                cost = ua.Army.UpgradeCost;

                // With diamonds, the shortfall (cost minus balance) is priced by
                // getDiamondsCostByRes and charged, and cost becomes the balance so the final
                // debit empties it. Example: elixir 300 against cost 500 charges diamonds for 200
                // and leaves elixir at 0.
                if (isCostDia)
                {
                    allRemain = UIDataUtil.getResAfterReCount(resName, 0);

                    costDia = (int)UIDataUtil.getDiamondsCostByRes(cost - allRemain);

                    UIDataUtil.getResAfterReCount("Diamonds", -costDia);
                     cost = allRemain;
                }

                Net.Client().upgradeCharacter(ua.Army.GID
                                                    , isCostDia
                                                    , resName
                                                    , cost);

                // objectType 2 marks a troop upgrade; spells use 1 below.
                StorageStruct.my.laboratoryfactory.objectType = 2;
                StorageStruct.my.laboratoryfactory.objectId = ua.Army.GID;
                isC = true;
                break;
            case UIDataUtil.DataType.Magic:
                cost = ua.SpellOne.UpgradeCost;
                resName = ua.SpellOne.UpgradeResource;

                if (isCostDia)
                {
                    allRemain = UIDataUtil.getResAfterReCount(resName, 0);

                    costDia = (int)UIDataUtil.getDiamondsCostByRes(cost - allRemain);

                    UIDataUtil.getResAfterReCount("Diamonds", -costDia);
                    cost = allRemain;
                }

                Net.Client().upgradeSpell(ua.SpellOne.GID
                                                , isCostDia
                                                , resName
                                                , cost);

                StorageStruct.my.laboratoryfactory.objectType = 1;
                StorageStruct.my.laboratoryfactory.objectId = ua.SpellOne.GID;
                isC = true;
                break;
            default:
                // Other types mark the lab idle and send nothing; the debit below then runs with
                // an empty name and 0.
                StorageStruct.my.laboratoryfactory.objectType = 0;
                break;
        }

        UIDataUtil.changeResAndResetAllocation(resName, -cost);
        UIPMyAnchor.self.initVisitSelfView();
        return isC;
    }
    #endregion

    /// <summary>
    /// 钱用完了后需要使用钻石购买通用提示框
    /// </summary>
    /// <param name="us"></param>
    public static void costMoneyBuyDiaAlertView(UISubstanceDataEntity us = null)
    {
        // Opens the diamond-shortage alert with no text and cost 0, keeping the entity on the
        // alert.
        UIPAlert.self.viewType = UIPAlert.AlertViewType.DiaNotEnough;
        UIPAlert.self.uide = us;
        UIPAlert.self.initView(string.Empty, string.Empty, null, null, null, null, 0);
    }

    public static void costDiaBuyBuilderView(UISubstanceDataEntity us = null)
    {
        Hashtable htal = UIDataUtil.getWokingMinMap();

        // A zero remaining time means there is no job to finish, so no dialog opens. Otherwise the
        // price follows the shortest job's remaining time.
        long rt = (long)htal["remainTime"];

        if (rt == 0)
        {
            return;
        }

        string context = data.DTexts.getStrByTid("TID_NOT_ENOUGH_WORKERS_HEADER");
        string context2 = data.DTexts.getStrByTid("TID_NOT_ENOUGH_WORKERS_TEXT");

        int cost = (int)UIDataUtil.getDiamondsCostByTime(rt);

        UIPAlert.self.viewType = UIPAlert.AlertViewType.CostDiaBuy;
        UIPAlert.self.uide = us;
        UIPAlert.self.initView(context, context2, new CallbackWithParam(UIDataUtil.clickCostDiaBtnBuyBuilder), UIPAlert.self, null, null, cost);
    }

    /// <summary>
    /// 资源不足需要用钻石购买提醒
    /// </summary>
    public static void costDiaBuyResView(UISubstanceDataEntity us)
    {
        if (us == null || us.needMap == null)
        {
            return;
        }

        // The shortfall is the absolute value of the negative remain; the diamond price comes from
        // the entity's own getDiamondsByRes.
        string resName = (string)us.needMap["needResource"];
        int remain = Math.Abs((int)us.needMap["remain"]);

        int costDia = (int)us.getDiamondsByRes();

        UIDataUtil.costDiaBuyResView(resName, remain, costDia, us, null, null, null);
    }

    /// <summary>
    /// 资源不足需要用钻石购买提醒
    /// </summary>
    public static void costDiaBuyResView(UIArmsDataEntity ua, CallbackWithParam exceUIFunAfterOk = null, object paramUIO = null)
    {
        if (ua == null)
        {
            return;
        }

        Hashtable htab = null;

        // Production reads trainNeedMap and upgrades read upNeedMap; the price is
        // getDiamondsCostByRes of the shortfall.
        if (ua.isMakingNotUp)//是生产的话
        {
            htab = ua.trainNeedMap;
        }
        else
        {
            htab = ua.upNeedMap;
        }

        if (htab == null)
        {
            return;
        }

        string resName = (string)htab["needResource"];
        int remain = Math.Abs((int)htab["remain"]);

        int costDia = (int)UIDataUtil.getDiamondsCostByRes(remain);

        UIDataUtil.costDiaBuyResView(resName, remain, costDia, null, ua, exceUIFunAfterOk, paramUIO);
    }

    public static void costDiaBuyResView(string resName, int remain, int costDia, UISubstanceDataEntity us = null, UIArmsDataEntity ua = null, CallbackWithParam exceUIFunAfterOk = null, object paramUIO = null)
    {
        // The header gets the resource name; the body gets the shortfall first, then the name,
        // through two placeholder replacements in a row.
        string textStr = data.DTexts.getStrByTid("TID_BUY_MISSING_RESOURCES_HEADER");
        string resName1 = UIDataUtil.getResName(resName);
        textStr = UIDataUtil.getRepleaseStr(textStr, resName1);

        string contentStr = data.DTexts.getStrByTid("TID_BUY_MISSING_RESOURCES_TEXT");
        contentStr = UIDataUtil.getRepleaseStr(contentStr, remain);
        contentStr = UIDataUtil.getRepleaseStr(contentStr, resName1);

        // The entities and the follow-up callback are stored on UIPAlert.self, and confirming
        // calls clickCostDiaBtnBuyRes with that alert.
        UIPAlert.self.viewType = UIPAlert.AlertViewType.CostDiaBuy;
        UIPAlert.self.exceUIFun = exceUIFunAfterOk;
        UIPAlert.self.paramUIO = paramUIO;
        UIPAlert.self.uide = us;
        UIPAlert.self.uade = ua;
        UIPAlert.self.initView(textStr, contentStr, new CallbackWithParam(UIDataUtil.clickCostDiaBtnBuyRes), UIPAlert.self, null, null, costDia);
    }

    private static void clickCostDiaBtnBuyRes(object o)
    {
        UIPAlert up = (UIPAlert)o;
        int costDia = up.costDia;

        // Too few diamonds switches to the shortage alert and leaves this alert open; otherwise
        // the action runs again with isCostDia true.
        int rdia = StorageStruct.my.diamond - costDia;
        if (rdia < 0)
        {
            UIDataUtil.costMoneyBuyDiaAlertView(up.uide);
        }
        else
        {
            if (up.uide != null)
            {
                switch (up.uide.curDT)
                {
                    case DataType.Building:
                        // A building not yet placed is added; an existing one is upgraded.
                        if (up.uide.stbEnt.isNew)
                        {
                            UIDataUtil.sendRequestForAddNewSFUnit(up.uide, true);
                            TaklingData.self.OnPurchase("花费宝石购买新建筑", 1, costDia);
                        }
                        else
                        {
                            UIDataUtil.sendRequestForUpgradeBuild(up.uide, true);
                            TaklingData.self.OnPurchase("花费宝石升级建筑", 1, costDia);
                        }

                        break;
                    case DataType.Deco:
                    case DataType.Trap:
                        UIDataUtil.sendRequestForAddNewSFUnit(up.uide, true);
                        TaklingData.self.OnPurchase("花费宝石购买装饰或者陷阱", 1, costDia);
                        break;
                    case DataType.Obstacle:
                        UIDataUtil.sendRequestForRemove(up.uide, true);
                        TaklingData.self.OnPurchase("花费宝石移除障碍物", 1, costDia);
                        break;
                    default:
                        break;
                }
            }
            else if (up.uade != null)
            {
                bool isE = false;
                // Troop training also sends a diamond-paid training request; spell production only
                // changes local state through trainingNewArmyChangeLocal.
                if (up.uade.isMakingNotUp)
                {
                    if (up.uade.curDT == UIDataUtil.DataType.Army)
                    {
                        up.uade.sendRequstWhenTrainingNewArmys(1, true);

                        TaklingData.self.OnPurchase("花费宝石生产兵", 1, costDia);
                    }
                    else
                    {
                        TaklingData.self.OnPurchase("花费宝石生产药水", 1, costDia);
                    }
                    isE = up.uade.trainingNewArmyChangeLocal(1);
                }
                else
                {
                    isE = UIDataUtil.sendRequstToUpgrateArmy(up.uade, true);
                    TaklingData.self.OnPurchase("花费宝石研究兵或者药水", 1, costDia);
                }

                // For arms entities, the follow-up callback runs only when the action reports
                // success; with no entity at all, it runs directly.
                if (isE && up.exceUIFun != null)
                {
                    up.exceUIFun(up.paramUIO);
                }
            }
            else if (up.exceUIFun != null)
            {
                up.exceUIFun(up.paramUIO);
            }

            UIPAlert.self.closeUIPAlertView();
        }
    }

    private static void clickCostDiaBtnBuyBuilder(object o)
    {
        UIPAlert up = (UIPAlert)o;
        int remainDia = StorageStruct.my.diamond - up.costDia;
        if (remainDia < 0)
        {
            UIDataUtil.costMoneyBuyDiaAlertView(up.uide);
        }
        else
        {
            // The shortest job is looked up again when the button is pressed, because it may
            // differ from the one that was priced.
            Hashtable htab = UIDataUtil.getWokingMinMap();
            long ctime = (long)htab["remainTime"];

            if (ctime > 0)
            {
                SFUnit sfu = (SFUnit)htab["sfUnit"];
                bool isRuntask = false;
                if (sfu is SObstacle)
                {
                    SObstacle sfu0 = ((SObstacle)sfu);
                    // An obstacle is finished only when it has a nonzero id, and a building only
                    // when its cooldown is nonzero.
                    if (sfu0 != null && sfu0.id != 0)
                    {
                        UIDataUtil.requestFinshRemoveNow(sfu0.stObstacle.id
                                                            , up.costDia
                                                            , remainDia
                                                            );
                        sfu0.fastObstacle();
                        isRuntask = true;
                    }
                }

                if (sfu is SBuilding)
                {
                    SBuilding sfu1 = ((SBuilding)sfu);

                    if (sfu1 != null && sfu1.stBuilding.cooldown != 0)
                    {
                        UIDataUtil.requestFinishNow(sfu1.stBuilding.id
                                                                , ctime
                                                                , up.costDia
                                                                , remainDia
                                                                );
                        sfu1.fastBuilding();

                        isRuntask = true;
                    }
                }

                // Diamonds are debited and the purchase reported only when a job was actually
                // finished.
                if (isRuntask)
                {
                    UIDataUtil.getResAfterReCount("Diamonds", -up.costDia);
                    UIPMyAnchor.self.initVisitSelfView();
                    TaklingData.self.OnPurchase("花费宝石购买序列", 1, up.costDia);
                }
            }
            up.closeUIPAlertView();
        }
    }

    #region  swf操作
    public static void initAllBuidingSwf()
    {
        ArrayList arl = data.DBuildings.getKindList();

        // Preloads one clip per building kind that has a non-empty SWF name, cached under the
        // building's Name.
        foreach (Database.Building b in arl)
        {
            if (!string.Empty.Equals(b.SWF))
            {
                UIDataUtil.initMovieClip(b.Name, b.SWF, b.ExportName);
            }
        }
    }

    /// <summary>
    /// 通过key值得到movieclip
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static pumpkin.display.MovieClip getMovieByKey(string key)
    {
        pumpkin.display.MovieClip re = null;

        // The Hashtable indexer returns null for an absent key, so callers test for null instead
        // of catching an exception.
        re = (pumpkin.display.MovieClip)UIDataUtil.swfMap[key];

        return re;
    }

    public static void addMovieClip(string key, pumpkin.display.MovieClip mc)
    {
        pumpkin.display.MovieClip re = null;

        re = (pumpkin.display.MovieClip)UIDataUtil.swfMap[key];

        // The first clip stored under a key stays; later clips are ignored, which also avoids
        // Hashtable.Add throwing on a repeated key.
        if (re == null)
        {
            UIDataUtil.swfMap.Add(key, mc);
        }
    }

    public static void initMovieClip(string nameStr, string url, string sybName)
    {
        // Loads only when nothing is cached under the name. When SWFResManager.isNeedLoad is true,
        // the passed url is replaced by a file under persistentDataPath/SWF/buildings/ named after
        // nameStr and read with WWWMovieClip; otherwise the clip is built from the given url.
        bool isAlw = SWFResManager.isNeedLoad(nameStr);
        pumpkin.display.MovieClip mcl = UIDataUtil.getMovieByKey(nameStr);

        if (mcl == null)
        {
          
                if (isAlw)
                {
                    url = "file://" + Application.persistentDataPath + "/SWF/buildings/" + nameStr + ".swf";
                    pumpkin.display.WWWMovieClip mcl0 = new WWWMovieClip(url, sybName);
                    if (mcl0 != null)
                    {
                        mcl = mcl0;
                    }
                }
                else
                {
                    pumpkin.display.MovieClip mcl0 = new pumpkin.display.MovieClip(url, sybName);
                    if (mcl0 != null)
                    {
                        mcl = mcl0;
                    }
                }

            if (mcl != null)
            {
                UIDataUtil.addMovieClip(nameStr, mcl);
            }
        }
    }

    public static void initMovieClipBehaviour(string nameStr, MovieClipBehaviour mcb, string url, string sybName)
    {
        // Every caller of a key gets the same cached instance, on which the symbol name is set and
        // playback stopped.
        UIDataUtil.initMovieClip(nameStr, url, sybName);
        pumpkin.display.MovieClip mcl = UIDataUtil.getMovieByKey(nameStr);

        // The stage is cleared first, so it holds only this clip, or stays empty when nothing
        // could be loaded.
        mcb.stage.removeAllChildren();

        if (mcl != null)
        {
            mcl.setSymbolName(sybName);
            mcl.stopAll();
            mcb.stage.addChild(mcl);
        }
    }
    #endregion

    /// <summary>
    /// 获得文字描述 需求更改后获得需要渠道
    /// </summary>
    /// <returns></returns>
    public static string getChannelForPayMoney()
    {
        // In the editor the channel is always "none", so editor runs follow the "none" branches
        // below.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            return "none";
        }
        return SCfg.channel;
    }

    public static string getRMBMarkString()
    {
        string reS = string.Empty;
        Database.Text te = data.DTexts.getByTID("TID_RMB");

        string resChannel = UIDataUtil.getChannelForPayMoney();//当前应用的渠道

        // The "app" channel uses the text's EN field and every other channel the CN field; when
        // TID_RMB is missing, fixed fallback marks are used instead.
        switch (resChannel)
        {
            case "app":
                reS = te != null ? te.EN : "$ ";
                break;
            default:
                reS = te != null ? te.CN : "RMB:";
                break;
        }

        return reS;
    }

    public static bool isProducteForPay()
    {
        bool isF = false;

        string resChannel = UIDataUtil.getChannelForPayMoney();//当前应用的渠道

        // True only for the listed channel strings, including the editor's "none"; any other
        // channel gives false.
        switch (resChannel)
        {
            case "none":
            case "mi":
            case "app":
            case "downjoy":
            case "nduoa":
            case "25pp":
            case "inapppay":
            case "gfanAnd":
                isF = true;
                break;
            default:
                break;
        }

        return isF;
    }

    //反回上一级界面 返回true为正常 返回false为需要停止退出操作
    public static bool backToPreView()
    {
        // Return value: true lets the caller go on with exiting, false stops it. On the main
        // anchor an open chat is closed instead, and neither exit nor panel close happens.
        bool canClose = false;
        bool toCloseCurrTopView = true;
        if (NPanelManager.topPanel == UIPMyAnchor.self)
        {
            canClose = true;
            if (UIPMyAnchor.self.isChatViewOpen)
            {
                UIPMyAnchor.self.clickChat();
                canClose = false;
                toCloseCurrTopView = false;
            }
        }

        // On these top panels, or while the cloud is active, back counts as exit.
        if (NPanelManager.topPanel == UIPLoading.self()
                || NPanelManager.topPanel == UIMainBotAnchor.self
                || NPanelManager.topPanel == UIPAttackTarget.self 
                || NPanelManager.topPanel == UIPAttackEnd.self
                || UIPCloud.self.gameObject.activeSelf || NPanelManager.topPanel == UIPVisitTarget.self 
                || NPanelManager.topPanel == UIPReplayAttack.self
                || NPanelManager.topPanel == UIPGuide.self
            )
        {
                canClose = true;
        }

        // An open alert or request spinner blocks back entirely, and nothing is closed.
        if (UIPAlert.self.gameObject.activeSelf || UIPRequestLoading.self.gameObject.activeSelf)
        {
            canClose = false;
        }
        else
        {
            if (UIPVisit.self.gameObject.activeSelf)
            {
                UIPVisit.self.clickCloseUIPVisitView();
            }

            // On any other top panel, that panel is closed and false is returned; the cast needs
            // the top panel to be a UIPBase.
            if (toCloseCurrTopView && !canClose)
            {
                UIPBase up = ((UIPBase)NPanelManager.topPanel);
                up.clickCloseView();
            }
        }

        return canClose;
    }
}
