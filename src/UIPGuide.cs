/*
 * Runs a step-by-step tutorial whose current step is the integer StorageStruct.my.newbie, looked
 * up in data.DNewbieGuides. A step with no record means no guide is running. OnClick either
 * advances a dialogue step or closes the panel and places a pointer (twpos) on a control through
 * setArrow. setNextArrow then moves that pointer along a fixed chain of controls by comparing
 * clickBut with known objects, while isOnClick lets clicks through only to clickBut and a few
 * exempt buttons. Progress goes out through endSend, which calls finishGuide once an id has no
 * step record; naming replies arrive through handleNetwork.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Works as a shared instance: the constructor stores itself in self, and other code, plus this
/// class's own showGuide and returnArrow, reaches the guide through that field.
/// </summary>
public class UIPGuide : UIPBase
{
    public static UIPGuide self;
    public UIPGuide()
    {
        self = this;
    }
    /// <summary>
    /// Only re-enables the open flag; it does not touch the step, the pointer or clickBut.
    /// </summary>
    public void init()
    {
        open = true;
    }
    // GameObject
    public GameObject skip;
    public UILabel skipLabel;
    public GameObject people1;
    public GameObject people2;

    public UILabel people1Label;
    public UILabel people2Label;

    public GameObject _twpos;

    /// <summary>
    /// Created on first read: the prefab is cloned and placed under this panel's transform, then
    /// cached, so every setArrow and returnArrow moves the same pointer object. Assigning null, or
    /// the cached object having been destroyed (Unity's == null is true for it), makes the next
    /// read clone a fresh one.
    /// </summary>
    public GameObject twpos
    {
        get
        {
            if (_twpos == null)
            {
                GameObject newObj = Utl.cloneRes("ui/prefab/Twpos");
                STown.cloneRes(newObj, transform);
                _twpos = newObj;
                return newObj;
            }
            else
            {
                return _twpos;
            }
        }
        set
        {
            _twpos = value;
        }
    }
    //open
    private bool _open = true;

    public GameObject inputNamePanel;
    public UILabel nameLabel;
    public GameObject okbtn;
    public GameObject btnRandom;

    /// <summary>
    /// Answers to the naming requests sent by updateUserName and randomName.
    /// </summary>
    public override void handleNetwork(NAbsPanel.OnNetWorkData netData)
    {
        base.handleNetwork(netData);
        switch (netData.interfaceName)
        {
            case "onSetNameBack":
                // A succ of 0, 1 or 2 counts as accepted; any other value leaves the name panel
                // open so the player can try again. On success the trimmed label text is stored as
                // the name, the anchor view is refreshed, and nextClick moves past the naming
                // step.
                if (netData.succ >= 0 && netData.succ <= 2)
                {
                    StorageStruct.my.name = nameLabel.text.Trim();
                    UIPMyAnchor.self.initVisitSelfView();
                    clickCloseView();
                    nextClick();
                }
                break;
            case "onRandomNameBack":
                // The random name only fills the label; nothing is sent until the OK button runs
                // updateUserName.
                string name = netData.obj.ToString();
                nameLabel.text = name;
                break;
        }
    }
    /// <summary>
    /// Set to false by OnClick on action steps and by OnSkip, and back to true by init.
    /// </summary>
    public bool open
    {
        get
        {
            return _open;
        }
        set
        {
            _open = value;
        }
    }
    /// <summary>
    /// The one object isOnClick lets through while a step is active, and the anchor that
    /// setNextArrow compares against to decide where the pointer goes next. setArrow, returnArrow,
    /// showGuide and OnClick set it; null lets every click through.
    /// </summary>
    public GameObject clickBut
    {
        get
        {
            return _clickBut;
        }
        set
        {
            _clickBut = value;
        }
    }
    GameObject _clickBut;
    public override bool isAddScaleEffect()
    {
        return false;
    }

    /// <summary>
    /// Handles the building steps 13, 14, 16 and 17: a building whose cooldown is 0 needs no tap,
    /// so the step is bumped locally (13 to 14, 14 to 15, 16 to 17, 17 to 18) and the anchor
    /// re-shows the guide; otherwise the building is selected, made the only clickable object and
    /// opened with clickUnit(true). These bumps change newbie without calling endSend.
    /// </summary>
    public void showGuide()
    {
        if (StorageStruct.my.newbie == 13 && GLVar.elixirPump != null)
        {
            if (GLVar.elixirPump.stBuilding.cooldown == 0)
            {
                StorageStruct.my.newbie = 14;
                UIPMyAnchor.self.showGuide();
            }
            else
            {
                GLVar.selectedUnit = GLVar.elixirPump;
                self.clickBut = GLVar.elixirPump.gameObject;
                GLVar.elixirPump.clickUnit(true);
            }
        }
        else if (StorageStruct.my.newbie == 14 && GLVar.elixirStorage != null)
        {
            if (GLVar.elixirStorage.stBuilding.cooldown == 0)
            {
                StorageStruct.my.newbie = 15;
                UIPMyAnchor.self.showGuide();
            }
            else
            {
                GLVar.selectedUnit = GLVar.elixirStorage;
                self.clickBut = GLVar.elixirStorage.gameObject;
                GLVar.elixirStorage.clickUnit(true);
            }
        }
        else if (StorageStruct.my.newbie == 16 && GLVar.goldStorage != null)
        {
            if (GLVar.goldStorage.stBuilding.cooldown == 0)
            {
                StorageStruct.my.newbie = 17;
                UIPMyAnchor.self.showGuide();
            }
            else
            {
                GLVar.selectedUnit = GLVar.goldStorage;
                self.clickBut = GLVar.goldStorage.gameObject;
                GLVar.goldStorage.clickUnit(true);
            }
        }
        else if (StorageStruct.my.newbie == 17 && GLVar.barrack != null)
        {
            if (GLVar.barrack.stBuilding.cooldown == 0)
            {
                StorageStruct.my.newbie = 18;
                UIPMyAnchor.self.showGuide();
            }
            else
            {
                GLVar.selectedUnit = GLVar.barrack;
                self.clickBut = GLVar.barrack.gameObject;
                GLVar.barrack.clickUnit(true);
            }
        }
        else if (StorageStruct.my.newbie == 18)
        {
            // Step 18 is passed when the player already owns at least ActionCount characters; for
            // example with ActionCount 5 and 5 owned, newbie becomes 19 before the anchor re-shows
            // the guide.
            Database.NewbieGuide nbg = data.DNewbieGuides.getById(18);
            int num = StorageStruct.my.getOwnCharacterAllNum();
            if (num >= nbg.ActionCount)
            {
                StorageStruct.my.newbie = 19;
            }
            UIPMyAnchor.self.showGuide();
        }
        else
        {
            // Every other step, including 15 and the building steps whose building is missing,
            // only re-shows the guide.
            UIPMyAnchor.self.showGuide();
        }
    }
    Database.Character character;
    SFUnit sfUnit;

    /// <summary>
    /// True exactly when the current step id has a guide record.
    /// </summary>
    public bool isGuide()
    {
        int nbgId = StorageStruct.my.newbie;
        Database.NewbieGuide nbg = data.DNewbieGuides.getById(nbgId);
        return nbg != null;
    }
    /// <summary>
    /// Advances one step and reports progress; nothing happens when the current step has no record.
    /// </summary>
    public void nextClick()
    {
        int id = StorageStruct.my.newbie;
        // Checked before the increment, so the sound plays when leaving step 7.
        if (id == 7)
        {
            Utl.playBackSound("fem_talk", true);
        }
        Database.NewbieGuide nbg = data.DNewbieGuides.getById(id);
        if (nbg == null)
        {
            return;
        }
        int preId = StorageStruct.my.newbie;
        StorageStruct.my.newbie++;

        // send
        id = StorageStruct.my.newbie;
        // Outcome by new id: moving to 9 reports 8, moving to 4, 10, 11 or 20 reports nothing, and
        // any other id is reported itself. If that id has no record, endSend ends the guide, so
        // stepping past the last record finishes the tutorial.
        if (id != 4 && id != 9 && id != 10 && id != 11 && id != 20)
        {
            endSend(id);
        }
        else if (id == 5 || id == 9)
        {
            endSend(preId);
        }
        // The anchor re-shows the guide only when the new step exists.
        nbg = data.DNewbieGuides.getById(id);
        if (nbg != null)
        {
            UIPMyAnchor.self.showGuide();
        }
    }
    /// <summary>
    /// Click on the guide panel itself: Action 1 marks a dialogue step that advances on a tap, and
    /// any other Action hands control to a scene control.
    /// </summary>
    void OnClick()
    {
        int nbgId = StorageStruct.my.newbie;
        Database.NewbieGuide nbg = data.DNewbieGuides.getById(nbgId);
        if (nbg != null)
        {
            if (nbg.Action == 1)
            {
                StorageStruct.my.newbie++;
                nbgId = StorageStruct.my.newbie;
                // Ids 8, 11, 13, 14, 16, 17 and 20 are not reported when reached by a dialogue
                // tap; other new ids are, and a missing record ends the guide through endSend.
                if (nbgId != 11 && nbgId != 13 && nbgId != 14 && nbgId != 8 && nbgId != 16 && nbgId != 17 && nbgId != 20)
                {
                    endSend(nbgId);
                }
                nbg = data.DNewbieGuides.getById(nbgId);
                // Redraws the speaker and text for the new step on the same panel.
                initSelfView();
            }
            else
            {
                open = false;
                // Step 21 opens the name input once, prefilled with the stored random name, and
                // returns without closing the panel; clickBut becomes okbtn so only OK and the
                // exempt buttons in isOnClick respond.
                if (nbgId == 21)
                {
                    if(!inputNamePanel.gameObject.activeSelf)
                    {
                        NGUITools.SetActive(inputNamePanel,true);
                        nameLabel.text = StorageStruct.my.randomName;
                        NGUITools.SetActive(people2,false);
                        NGUITools.SetActive(people1,false);
                        clickBut = okbtn;
                    }
                    return;
                }
                // Every other action step closes the panel first, then points at its starting
                // control.
                clickCloseView();
                switch (nbgId)
                {
                    case 3:
                        // setArrow negates x and z of the offset, so (80, 0, 20) puts the pointer
                        // at local (-80, 0, -20) under the shop button, rotated 90 degrees on z.
                        setArrow(UIPMyAnchor.self.shopBtnObj, new UnityEngine.Vector3(80, 0, 20), true, new UnityEngine.Vector3(0, 0, 90));
                        break;
                    case 5:
                        if (GLVar.selectedUnit != null && (GLVar.selectedUnit is SMapUnit))
                        {
                            SMapUnit unit = (SMapUnit)GLVar.selectedUnit;
                            unit.clickUnit(true);
                        }
                        break;
                    case 6:
                        if (GLVar.selectedUnit != null && (GLVar.selectedUnit is SMapUnit))
                        {
                            SMapUnit unit = (SMapUnit)GLVar.selectedUnit;
                            unit.loseFocusCallback(null);
                        }
                        // Plays a scripted attack: a battle is begun in playBack mode with the
                        // offense count zeroed, and ActionCount deployments of the step's
                        // character are queued half a second apart; for ActionCount 3 they fire at
                        // 0.5, 1.0 and 1.5 seconds.
                        character = data.DCharacters.getById(nbg.ActionData);
                        if (character != null)
                        {
                            SCfg.self.battle.begain(0, null);
                            GLVar.currMode = GLVar.Mode.playBack;
                            SCfg.self.battle.offense.characters = 0;
                            FData.init();
                            int count = nbg.ActionCount;
                            Utl.playBackSound("gob_attack", true);
                            for (int i = 0; i < count; i++)
                            {
                                Invoke("battle_deployCharacter", (i + 1) / 2.0f);
                            }
                        }
                        // Pointing clickBut at the panel blocks clicks on other controls while the
                        // scripted deployments run.
                        clickBut = this.gameObject;
                        break;
                    case 8:
                        // Places ActionCount characters of the step's type into the
                        // smallest-fitting housing found by STown.getMinTroopHousings2;
                        // public_deployCharacter calls nextClick once its counter reaches
                        // maxCount_public_deployCharacter.
                        character = data.DCharacters.getById(nbg.ActionData);
                        if (character != null)
                        {
                            GLVar.currMode = GLVar.Mode.normal;
                            int count = nbg.ActionCount;
                            sfUnit = STown.getMinTroopHousings2(character.HousingSpace);
                            if (sfUnit != null)
                            {
                                maxCount_public_deployCharacter = count;
                                self.clickBut = this.gameObject;
                                for (int i = 0; i < count; i++)
                                {
                                    Invoke("public_deployCharacter", (i + 1) / 2.0f);
                                }
                            }
                            // The characters are added to the player's storage even when no
                            // housing was found and nothing was deployed.
                            StorageStruct.my.addStChaByGid(character.GID, count);
                        }
                        break;
                    case 9:
                        setArrow(UIPMyAnchor.self.attackBtnObj, new UnityEngine.Vector3(-80, 0, 20), true, new UnityEngine.Vector3(0, 0, -90));
                        break;
                    case 11:
                    case 20:
                        // Steps 11 and 20 start the chain on the army object of the attack target
                        // panel; setNextArrow continues it.
                        setArrow(UIPAttackTarget.self.getArmyObject(), new UnityEngine.Vector3(0, 100, 10), true, UnityEngine.Vector3.one);

                        break;
                    case 13:
                    case 14:
                    case 16:
                    case 17:
                        setArrow(UIPMyAnchor.self.shopBtnObj, new UnityEngine.Vector3(80, 0, 20), true, new UnityEngine.Vector3(0, 0, 90));
                        break;
                    case 15:
                        setArrow(UIPMyAnchor.self.addOrderBtnObj, new UnityEngine.Vector3(0, -50, 20), true, new UnityEngine.Vector3(180, 0, 0));
                        break;
                    case 18:
                        {
                            // Only the first barrack yielded by GLVar.barracks gets the pointer,
                            // because of the break after it; with no barracks no pointer is placed
                            // and clickBut keeps its old value.
                            IEnumerator iter = GLVar.barracks.GetEnumerator();
                            while (iter.MoveNext())
                            {
                                SBarrack b = (SBarrack)iter.Current;
                                setArrow(b.gameObject, new UnityEngine.Vector3(0, 120, 20), true, UnityEngine.Vector3.one);
                                break;
                            }
                        }
                        break;
                    case 19:
                        setArrow(UIPMyAnchor.self.attackBtnObj, new UnityEngine.Vector3(-80, 0, 20), true, new UnityEngine.Vector3(0, 0, -90));
                        break;
                    case 22:
                        setArrow(UIPMyAnchor.self.taskBtnObj, new UnityEngine.Vector3(80, 0, 20), true, new UnityEngine.Vector3(0, 0, 90));
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Draws the current step's speaker: HeadIcon 1 shows people1 with the player's name passed
    /// under key "name" to Toolkit.StrEx.make, HeadIcon 2 shows people2 with the text unchanged,
    /// and both hide the name input. Other HeadIcon values, or a missing record, leave the speakers
    /// as they were.
    /// </summary>
    public override void initSelfView()
    {
        base.initSelfView();
        int nbgId = StorageStruct.my.newbie;
        isReShowMainBot = false;
        Database.NewbieGuide nbg = data.DNewbieGuides.getById(nbgId);
        if (nbg != null)
        {
            int headIcon = nbg.HeadIcon;
            string desc = data.DTexts.getStrByTid(nbg.TID);
            if (headIcon == 1)
            {
                NGUITools.SetActive(people1, true);
                Hashtable ht = new Hashtable();
                ht.Add("name", StorageStruct.my.name);
                desc = Toolkit.StrEx.make(desc, ht);
                people1Label.text = desc;
                NGUITools.SetActive(people2, false);
                NGUITools.SetActive(inputNamePanel,false);
            }
            if (headIcon == 2)
            {
                NGUITools.SetActive(people1, false);
                people2Label.text = desc;
                NGUITools.SetActive(people2, true);
                NGUITools.SetActive(inputNamePanel,false);
            }
        }
        if (skipLabel != null)
        {
            skipLabel.text = data.DTexts.getStrByTid("TID_tiaoguo");
        }
    }

    /// <summary>
    /// Makes parent the only clickable object and moves the pointer onto it. With isParent false
    /// the pointer becomes a sibling of parent instead of its child.
    /// </summary>
    public void setArrow(GameObject parent, UnityEngine.Vector3 offset, bool isParent, UnityEngine.Vector3 localRotation)
    {
        clickBut = parent;
        if (isParent)
        {
            twpos.transform.parent = parent.transform;
        }
        else
        {
            twpos.transform.parent = parent.transform.parent;
        }
        UnityEngine.Vector3 localPositon = UnityEngine.Vector3.zero;

        // Reparenting keeps the world transform, so rotation, position and scale are all rewritten
        // as local values afterwards; scale goes back to one relative to the new parent.
        twpos.transform.localEulerAngles = localRotation;
        // Example: offset (200, 100, 10) yields local position (-200, 100, -10).
        localPositon.x -= offset.x;
        localPositon.y += offset.y;
        localPositon.z -= offset.z;

        twpos.transform.localPosition = localPositon;

        twpos.transform.localScale = UnityEngine.Vector3.one;

        // The pointer's UIPanel is re-enabled on each move, and the object is activated last,
        // after it has its final place.
        UIPanel panel = twpos.GetComponent<UIPanel>();
        panel.enabled = true;

        NGUITools.SetActive(twpos.gameObject, true);
    }

    /// <summary>
    /// 一些特殊处理
    /// </summary>
    public void setNextArrow()
    {
        int nbgId = StorageStruct.my.newbie;
        // Step 5 continues even without clickBut because its arrow does not depend on the previous
        // target.
        if (clickBut == null && nbgId != 5)
        {
            return;
        }
        Database.NewbieGuide nbg = data.DNewbieGuides.getById(nbgId);
        if (nbg == null)
        {
            return;
        }
        switch (nbgId)
        {
            // Step 3 chain: shop button, then the first Def tab entry, then the item whose id is
            // ActionData; after that nextClick advances the step and the pointer moves to the
            // parent of the add sprite.
            case 3:
                if (clickBut == UIPMyAnchor.self.shopBtnObj)
                {
                    setArrow(UIPShop.self.getOneChirldInFirst(UIPShop.TagType.Def), new UnityEngine.Vector3(0, 100, 20), true, UnityEngine.Vector3.one);
                }
                else if (clickBut == UIPShop.self.getOneChirldInFirst(UIPShop.TagType.Def))
                {
                    setArrow(UIPShop.self.getOneChirldInSecond(nbg.ActionData), new UnityEngine.Vector3(0, 100, 20), true, UnityEngine.Vector3.one);
                }
                else if (clickBut == UIPShop.self.getOneChirldInSecond(nbg.ActionData))
                {
                    nextClick();
                    SMapUnit unit = (SMapUnit)GLVar.selectedUnit;
                    setArrow(STown.self.panelAdd.addSprite.transform.parent.gameObject, new UnityEngine.Vector3(0, 60, 20), true, UnityEngine.Vector3.one);
                }
                break;
            case 5:
                // Points at child 8 of the bottom anchor with no earlier condition.
                setArrow(UIMainBotAnchor.self.getChildObject(8), new UnityEngine.Vector3(0, 100, 20), true, UnityEngine.Vector3.one);
                break;
            case 9:
            // Attack button leads to the PVE entry; tapping that entry advances the step through
            // nextClick.
            case 19:
                if (clickBut == UIPMyAnchor.self.attackBtnObj)
                {
                    setArrow(UIPAttackMap.self.getPVEAttactObject(), new UnityEngine.Vector3(0, 50, 10), true, UnityEngine.Vector3.one);
                }
                else if (clickBut == UIPAttackMap.self.getPVEAttactObject())
                {
                    nextClick();
                }
                break;
            case 11:
            case 20:
                // Army object, then the battlefield background (placed as its sibling), then the
                // go-home button on the attack result panel.
                if (clickBut == UIPAttackTarget.self.getArmyObject())
                {
                    setArrow(SCfg.self.background.gameObject, new UnityEngine.Vector3(200, 100, 10), false, UnityEngine.Vector3.one);
                }
                else if (clickBut == SCfg.self.background.gameObject)
                {
                    setArrow(UIPAttackEnd.self.btnGoHomeObj, new UnityEngine.Vector3(0, 70, 10), true, UnityEngine.Vector3.one);
                }
                break;
            // Same shop chain as step 3 but on the Res tab and without nextClick; when the
            // selected unit was the target, the pointer moves to child 8 of the bottom anchor.
            case 13:
            case 14:
            case 16:
                if (clickBut == UIPMyAnchor.self.shopBtnObj)
                {
                    setArrow(UIPShop.self.getOneChirldInFirst(UIPShop.TagType.Res), new UnityEngine.Vector3(0, 50, 10), true, UnityEngine.Vector3.one);
                }
                else if (clickBut == UIPShop.self.getOneChirldInFirst(UIPShop.TagType.Res))
                {
                    setArrow(UIPShop.self.getOneChirldInSecond(nbg.ActionData), new UnityEngine.Vector3(0, 100, 20), true, UnityEngine.Vector3.one);
                }
                else if (clickBut == UIPShop.self.getOneChirldInSecond(nbg.ActionData))
                {
                    SMapUnit unit = (SMapUnit)GLVar.selectedUnit;
                    setArrow(STown.self.panelAdd.addSprite.transform.parent.gameObject, new UnityEngine.Vector3(0, 60, 20), true, UnityEngine.Vector3.one);
                }
                else if (GLVar.selectedUnit != null && clickBut == GLVar.selectedUnit.gameObject)
                {
                    setArrow(UIMainBotAnchor.self.getChildObject(8), new UnityEngine.Vector3(0, 100, 20), true, UnityEngine.Vector3.one);
                }
                break;
            case 15:
                // Step 15 starts at the add-order button and goes straight to the item, with no
                // tab step.
                if (clickBut == UIPMyAnchor.self.addOrderBtnObj)
                {
                    setArrow(UIPShop.self.getOneChirldInSecond(nbg.ActionData), new UnityEngine.Vector3(0, 100, 20), true, UnityEngine.Vector3.one);
                }
                else if (clickBut == UIPShop.self.getOneChirldInSecond(nbg.ActionData))
                {
                    SMapUnit unit = (SMapUnit)GLVar.selectedUnit;
                    setArrow(STown.self.panelAdd.addSprite.transform.parent.gameObject, new UnityEngine.Vector3(0, 60, 20), true, UnityEngine.Vector3.one);
                }
                break;
            case 17:
                // Same chain as 13, 14 and 16 on the Army tab, with a smaller offset for the add
                // sprite.
                if (clickBut == UIPMyAnchor.self.shopBtnObj)
                {
                    setArrow(UIPShop.self.getOneChirldInFirst(UIPShop.TagType.Army), new UnityEngine.Vector3(0, 50, 10), true, UnityEngine.Vector3.one);
                }
                else if (clickBut == UIPShop.self.getOneChirldInFirst(UIPShop.TagType.Army))
                {
                    setArrow(UIPShop.self.getOneChirldInSecond(nbg.ActionData), new UnityEngine.Vector3(0, 100, 20), true, UnityEngine.Vector3.one);
                }
                else if (clickBut == UIPShop.self.getOneChirldInSecond(nbg.ActionData))
                {
                    SMapUnit unit = (SMapUnit)GLVar.selectedUnit;
                    setArrow(STown.self.panelAdd.addSprite.transform.parent.gameObject, new UnityEngine.Vector3(0, 50, 10), true, UnityEngine.Vector3.one);
                }
                else if (GLVar.selectedUnit != null && clickBut == GLVar.selectedUnit.gameObject)
                {
                    setArrow(UIMainBotAnchor.self.getChildObject(8), new UnityEngine.Vector3(0, 100, 20), true, UnityEngine.Vector3.one);
                }
                break;
            case 18:
                // Unity names instantiated objects with a "(Clone)" suffix, so this matches the
                // barrack pointed at by OnClick step 18. Chain: barrack, bottom anchor child 4,
                // training entry ActionData, finish button, then the close button with the pointer
                // flipped 180 degrees on x.
                if (clickBut.name == "Barrack(Clone)")
                {
                    setArrow(UIMainBotAnchor.self.getChildObject(4), new UnityEngine.Vector3(0, 100, 20), true, UnityEngine.Vector3.one);
                }
                else if (clickBut == UIMainBotAnchor.self.getChildObject(4))
                {
                    setArrow(UIBarrackTrain.self.getChildObjectInMid(nbg.ActionData), new UnityEngine.Vector3(0, 100, 20), true, UnityEngine.Vector3.one);
                }
                else if (clickBut == UIBarrackTrain.self.getChildObjectInMid(nbg.ActionData))
                {
                    setArrow(UIBarrackTrain.self.finishBtn, new UnityEngine.Vector3(0, 60, 20), true, UnityEngine.Vector3.one);
                }
                else if (clickBut == UIBarrackTrain.self.finishBtn)
                {
                    setArrow(UIBarrackTrain.self.closeBtnObj, new UnityEngine.Vector3(0, -50, 20), true, new UnityEngine.Vector3(180, 0, 0));
                }
                break;
        }
    }

    /// <summary>
    /// 只有按钮能够点击
    /// </summary>
    public bool isOnClick(GameObject go)
    {
        // The skip, random-name, alert OK and announcement OK buttons always respond, checked
        // before any guide state.
        if (go == skip || go == btnRandom || go == UIPAlert.self.alertBtnOkObj || go == UIPAnnouncement.self.okBtnObj)
        {
            return true;
        }
        // While a step exists and clickBut is set, only that exact object passes; for example with
        // clickBut on the shop button a tap on the attack button returns false.
        if (isGuide())
        {
            if (clickBut != null)
            {
                if (clickBut == go)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Order: the guide is closed and the mode reset, endGuide reports and finishes only if a step
    /// is still active, then newbie is forced to 0 in any case.
    /// </summary>
    public void OnSkip()
    {
        open = false;
        GLVar.currMode = GLVar.Mode.normal;
        endGuide();
        StorageStruct.my.newbie = 0;
        clickCloseView();
    }

    /// <summary>
    /// Parks the pointer back under this panel and hides it; by default clickBut becomes the panel,
    /// so only it and the exempt buttons respond, while passing false keeps the current clickBut.
    /// </summary>
    public void returnArrow(bool isReturnButton = true)
    {
        if (isReturnButton)
        {
            clickBut = this.gameObject;
        }
        self.twpos.transform.parent = this.transform;
        NGUITools.SetActive(self.twpos.gameObject, false);
    }
    /// <summary>
    /// Reports the next id without changing newbie; if that id has no record endSend ends the
    /// guide.
    /// </summary>
    public void submitGuide()
    {
        if (isGuide())
        {
            int id = StorageStruct.my.newbie + 1;
            endSend(id);
        }
    }
    /// <summary>
    /// Reports the current id, except during the building steps 14 to 17.
    /// </summary>
    public void submitNowGuide()
    {
        int id = StorageStruct.my.newbie;
        if (isGuide() && id != 14 && id != 15 && id != 16 && id != 17)
        {
            endSend(StorageStruct.my.newbie);
        }
    }
    void updateUserName()
    {
        // A name that is empty after trimming shows a red notice and sends no request; otherwise
        // the reply comes back in handleNetwork as onSetNameBack.
        string name = nameLabel.text.Trim();
        if (string.Empty == name)
        {
            string str = data.DTexts.getStrByTid("TID_bunengweikong");
            UIDataUtil.noticeInfo(str, UnityEngine.Color.red);
            return;
        }
        Net.Client().setName(name);
    }
    void randomName()
    {
        Net.Client().randomName();
    }
    /// <summary>
    /// Does nothing when no step is active, so a repeated call does not finish twice.
    /// </summary>
    public void endGuide()
    {
        if (isGuide())
        {
            finishGuide();
        }
    }
    void finishGuide()
    {
        clickBut = null;
        // Newbie must be 0 before endSend so the id sent is 0 and the nbg lookup fails
        // harmlessly without ending the guide again.
        StorageStruct.my.newbie = 0;
        endSend(StorageStruct.my.newbie);
        self.twpos.transform.parent = this.transform;
        NGUITools.SetActive(self.twpos.gameObject, false);
        // After reporting 0 the pointer is parked and hidden, home music plays and task "1"
        // begins.
        Utl.playBackSound("home_music", true);
        TaklingData.self.OnBeginTask(1 + string.Empty);
    }
    /// <summary>
    /// Each queued call deploys one character on the offense side at a fixed position, reading the
    /// character field as it is when the call fires.
    /// </summary>
    public void battle_deployCharacter()
    {
        if (character != null)
        {
            SCfg.self.battle.deployCharacter(character.Name, character.Lvl, new UnityEngine.Vector3(0.7f, -1.6f, 0.6f), SCfg.self.battle.offense, null, -1);
        }
    }
    static Dictionary<string, int> dl;
    /// <summary>
    /// Counts successful deployments; compared with maxCount_public_deployCharacter after each
    /// call.
    /// </summary>
    int count_public_deployCharacter;
    int maxCount_public_deployCharacter;
    public void public_deployCharacter()
    {
        if (character != null &&sfUnit != null)
        {
            // Example with count 3: calls fire at 0.5, 1.0 and 1.5 seconds, and the third brings
            // the counter to 3 and calls nextClick.
            STown.characters.Add(FPublic.deployCharacter(character.Name, character.Lvl, new UnityEngine.Vector3(0.7f, -1.6f, 0.6f), null, null, -1, sfUnit));
            count_public_deployCharacter++;
        }
        if (count_public_deployCharacter >= maxCount_public_deployCharacter)
        {
            nextClick();
        }

    }
    /// <summary>
    /// A nonzero id without a record ends the guide and is not reported itself; otherwise the id is
    /// logged as completed task "Guide : id" and sent to the server, including id 0 sent by
    /// finishGuide.
    /// </summary>
    public void endSend(int id)
    {
        Database.NewbieGuide nbg = data.DNewbieGuides.getById(id);
        if (nbg == null && id != 0)
        {
            finishGuide();
            return;
        }
        TaklingData.self.OnCompletedTask("Guide : " + id);
        Net.Client().guide(id);
    }
}
