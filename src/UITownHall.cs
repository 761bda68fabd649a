/*
 * Fills the town hall building panel with two modes chosen by the base class. Info mode shows
 * stored elixir and gold against this building's storage caps as text and bars. Upgrade mode shows
 * the caps with full bars and, unless the building is already at its highest level, a horizontal
 * scrolling list of the buildings the next town hall level allows more of. preInitView must run
 * first, because it loads the localized templates that both modes fill through
 * UIDataUtil.getRepleaseStr. The unlock list is a list of UpTownUnLock records handed to
 * UIRootCameraScroll, which calls unlockGameObj for each cell; closing the panel hides that scroll
 * view.
 */
using System.Collections;
using UnityEngine;

public class UITownHall : UIBuiding
{
    /// <summary>
    /// Assigned in the constructor, so it holds the most recently constructed instance and lets
    /// other code reach the panel without a reference.
    /// </summary>
    public static UITownHall self;
    /// <summary>
    /// Header above the unlock list; preInitView makes it visible only when the panel opens in
    /// upgrade mode.
    /// </summary>
    public UILabel unlockMS;
    public UILabel exlirLab;
    public UILabel goldLab;
    public UISlider exlirBar;
    public UISlider goldBar;
    /// <summary>
    /// Cell prefab cloned by UIRootCameraScroll for each unlock entry; ltObj and botObj below are
    /// passed along with it as the scroll view's anchor objects.
    /// </summary>
    public GameObject prefableUnlock;
    public GameObject ltObj;
    public GameObject botObj;
    /// <summary>
    /// Localized templates loaded in preInitView; they stay empty until then, so the view methods
    /// must not run before it.
    /// </summary>
    private string unLockStr = string.Empty;
    private string capacityStr = string.Empty;
    public UITownHall()
    {
        self = this;
    }

    /// <summary>
    /// isUp is true for upgrade mode; it decides whether the unlock header is shown.
    /// </summary>
    public override void preInitView(bool isUp)
    {
        base.preInitView(isUp);
        unLockStr = data.DTexts.getStrByTid("TID_UNLOCK_BUILDINGS");
        capacityStr = data.DTexts.getStrByTid("TID_RESOURCE_STORAGE_CAPACITY");
        unlockMS.gameObject.SetActive(isUp);
    }

    public override void operateWhenCloseView()
    {
        base.operateWhenCloseView();
        // Also hides the scroll view that showUnlockView may have opened, so the unlock list does
        // not stay on screen after the panel closes.
        UIRootCameraScroll.self.hideCurView();
    }

    /// <summary>
    /// Fills the info mode: each amount shown is the player's stock clamped to this building's cap.
    /// </summary>
    public override void specialInfoView()
    {
        base.specialInfoView();
        // Clamps to the cap; for example elixir 12000 with cap 10000 shows 10000, while 2500 stays
        // 2500.
        int num = (UIDataUtil.currStUser.elixir <= this.uide.bEntity.MaxStoredElixir) ? UIDataUtil.currStUser.elixir : this.uide.bEntity.MaxStoredElixir;
        int num2 = (UIDataUtil.currStUser.gold <= this.uide.bEntity.MaxStoredGold) ? UIDataUtil.currStUser.gold : this.uide.bEntity.MaxStoredGold;
        // Fills the capacity template with "amount/cap", for example "2500/10000".
        this.exlirLab.text = UIDataUtil.getRepleaseStr(this.capacityStr, num + "/" + this.uide.bEntity.MaxStoredElixir);
        this.goldLab.text = UIDataUtil.getRepleaseStr(this.capacityStr, num2 + "/" + this.uide.bEntity.MaxStoredGold);
        // Multiplying by 1f forces float division; with integer division any amount below the cap
        // would give 0. For 2500 of 10000 the bar is 0.25.
        this.exlirBar.sliderValue = num / (this.uide.bEntity.MaxStoredElixir * 1f);
        this.goldBar.sliderValue = num2 / (this.uide.bEntity.MaxStoredGold * 1f);
    }

    /// <summary>
    /// Fills the upgrade mode: labels show the current level's caps as single numbers and both bars
    /// are set full, since there is no stored amount to compare.
    /// </summary>
    public override void specialUpgradeView()
    {
        base.specialUpgradeView();
        // Highest-level record for this building id; if its ID differs from the current entity's,
        // a higher level exists and the unlock list is worth showing.
        Database.Building building = data.DBuildings.maxLvl(this.uide.stbEnt.buildingId);
        string formatString = string.Empty;
        string formatString2 = string.Empty;
        float sliderValue = 1f;
        float sliderValue2 = 1f;
        // Only the cap is passed here, so the template gets one number instead of the "amount/cap"
        // pair used in info mode.
        formatString = UIDataUtil.getRepleaseStr(this.capacityStr, this.uide.bEntity.MaxStoredElixir);
        formatString2 = UIDataUtil.getRepleaseStr(this.capacityStr, this.uide.bEntity.MaxStoredGold);
        if (building.ID != this.uide.bEntity.ID)
        {
            // Runs before the labels below are set; it only opens the scroll view and does not
            // touch these labels.
            this.showUnlockView();
        }
        this.exlirLab.text = formatString;
        this.goldLab.text = formatString2;
        this.unlockMS.text = this.unLockStr;
        this.exlirBar.sliderValue = sliderValue;
        this.goldBar.sliderValue = sliderValue2;
    }

    /// <summary>
    /// Compares, per building type, how many the player's current town hall level allows with how
    /// many the next level allows. Each type with a positive difference becomes one UpTownUnLock
    /// record, in the fixed order of the checks below, which is also the display order. The level
    /// comes from StorageStruct.my, not from the entity this panel was opened on. If there is no
    /// next-level record, nothing is shown.
    /// </summary>
    private void showUnlockView()
    {
        int townHallLvl = StorageStruct.my.getTownHallLvl();
        Database.TownhallLevel townhallLevel = data.DTownhallLevels.getById(townHallLvl);
        // getById with the level plus one is expected to return null past the last level, which
        // the check below treats as nothing to unlock.
        Database.TownhallLevel townhallLevel2 = data.DTownhallLevels.getById(townHallLvl + 1);
        if (townhallLevel2 != null)
        {
            ArrayList arrayList = new ArrayList();
            // The difference is the number of extra buildings; for example TroopHousing 2 at the
            // current level and 3 at the next gives 1, and a type whose count does not rise adds
            // no entry.
            if (townhallLevel2.TroopHousing - townhallLevel.TroopHousing > 0)
            {
                UpTownUnLock upTownUnLock = new UpTownUnLock();
                upTownUnLock.num = townhallLevel2.TroopHousing - townhallLevel.TroopHousing;
                // isNew marks a type the current level allows none of; for example Cannon 0 to 2
                // gives num 2 and isNew true, while 2 to 3 gives num 1 and isNew false.
                upTownUnLock.isNew = (townhallLevel.TroopHousing == 0);
                // The level-1 record of the building supplies the cell's image name and SWF; the
                // same name string is used as swfKey.
                Database.Building byNameLvl = data.DBuildings.getByNameLvl("Troop_Housing", 1);
                upTownUnLock.wpImg = byNameLvl.ExportName;
                upTownUnLock.swfStr = byNameLvl.SWF;
                upTownUnLock.swfKey = "Troop_Housing";
                // isSwf is true whenever the building record has a non-empty SWF entry, so the
                // cell can choose between an animation and the plain image.
                upTownUnLock.isSwf = (string.Empty.Equals(byNameLvl.SWF) ? false : true);
                // Only records added here reach the scroll view; a type whose count does not rise
                // produces no cell.
                arrayList.Add(upTownUnLock);
            }
            if (townhallLevel2.ElixirStorage - townhallLevel.ElixirStorage > 0)
            {
                UpTownUnLock upTownUnLock2 = new UpTownUnLock();
                upTownUnLock2.num = townhallLevel2.ElixirStorage - townhallLevel.ElixirStorage;
                upTownUnLock2.isNew = (townhallLevel.ElixirStorage == 0);
                Database.Building byNameLvl2 = data.DBuildings.getByNameLvl("Elixir_Storage", 1);
                upTownUnLock2.wpImg = byNameLvl2.ExportName;
                upTownUnLock2.swfStr = byNameLvl2.SWF;
                upTownUnLock2.swfKey = "Elixir_Storage";
                upTownUnLock2.isSwf = (string.Empty.Equals(byNameLvl2.SWF) ? false : true);
                arrayList.Add(upTownUnLock2);
            }
            if (townhallLevel2.GoldStorage - townhallLevel.GoldStorage > 0)
            {
                UpTownUnLock upTownUnLock3 = new UpTownUnLock();
                upTownUnLock3.num = townhallLevel2.GoldStorage - townhallLevel.GoldStorage;
                upTownUnLock3.isNew = (townhallLevel.GoldStorage == 0);
                Database.Building byNameLvl3 = data.DBuildings.getByNameLvl("Gold_Storage", 1);
                upTownUnLock3.wpImg = byNameLvl3.ExportName;
                upTownUnLock3.swfStr = byNameLvl3.SWF;
                upTownUnLock3.swfKey = "Gold_Storage";
                upTownUnLock3.isSwf = (string.Empty.Equals(byNameLvl3.SWF) ? false : true);
                arrayList.Add(upTownUnLock3);
            }
            if (townhallLevel2.ElixirPump - townhallLevel.ElixirPump > 0)
            {
                UpTownUnLock upTownUnLock4 = new UpTownUnLock();
                upTownUnLock4.num = townhallLevel2.ElixirPump - townhallLevel.ElixirPump;
                upTownUnLock4.isNew = (townhallLevel.ElixirPump == 0);
                Database.Building byNameLvl4 = data.DBuildings.getByNameLvl("Elixir_Pump", 1);
                upTownUnLock4.wpImg = byNameLvl4.ExportName;
                upTownUnLock4.swfStr = byNameLvl4.SWF;
                upTownUnLock4.swfKey = "Elixir_Pump";
                upTownUnLock4.isSwf = (string.Empty.Equals(byNameLvl4.SWF) ? false : true);
                arrayList.Add(upTownUnLock4);
            }
            if (townhallLevel2.GoldMine - townhallLevel.GoldMine > 0)
            {
                UpTownUnLock upTownUnLock5 = new UpTownUnLock();
                upTownUnLock5.num = townhallLevel2.GoldMine - townhallLevel.GoldMine;
                upTownUnLock5.isNew = (townhallLevel.GoldMine == 0);
                Database.Building byNameLvl5 = data.DBuildings.getByNameLvl("Gold_Mine", 1);
                upTownUnLock5.wpImg = byNameLvl5.ExportName;
                upTownUnLock5.swfStr = byNameLvl5.SWF;
                upTownUnLock5.swfKey = "Gold_Mine";
                upTownUnLock5.isSwf = (string.Empty.Equals(byNameLvl5.SWF) ? false : true);
                arrayList.Add(upTownUnLock5);
            }
            if (townhallLevel2.Barrack - townhallLevel.Barrack > 0)
            {
                UpTownUnLock upTownUnLock6 = new UpTownUnLock();
                upTownUnLock6.num = townhallLevel2.Barrack - townhallLevel.Barrack;
                upTownUnLock6.isNew = (townhallLevel.Barrack == 0);
                Database.Building byNameLvl6 = data.DBuildings.getByNameLvl("Barrack", 1);
                upTownUnLock6.wpImg = byNameLvl6.ExportName;
                upTownUnLock6.swfStr = byNameLvl6.SWF;
                upTownUnLock6.swfKey = "Barrack";
                upTownUnLock6.isSwf = (string.Empty.Equals(byNameLvl6.SWF) ? false : true);
                arrayList.Add(upTownUnLock6);
            }
            if (townhallLevel2.Cannon - townhallLevel.Cannon > 0)
            {
                UpTownUnLock upTownUnLock7 = new UpTownUnLock();
                upTownUnLock7.num = townhallLevel2.Cannon - townhallLevel.Cannon;
                upTownUnLock7.isNew = (townhallLevel.Cannon == 0);
                Database.Building byNameLvl7 = data.DBuildings.getByNameLvl("Cannon", 1);
                upTownUnLock7.wpImg = byNameLvl7.ExportName;
                upTownUnLock7.swfStr = byNameLvl7.SWF;
                upTownUnLock7.swfKey = "Cannon";
                upTownUnLock7.isSwf = (string.Empty.Equals(byNameLvl7.SWF) ? false : true);
                arrayList.Add(upTownUnLock7);
            }
            if (townhallLevel2.Wall - townhallLevel.Wall > 0)
            {
                UpTownUnLock upTownUnLock8 = new UpTownUnLock();
                upTownUnLock8.num = townhallLevel2.Wall - townhallLevel.Wall;
                upTownUnLock8.isNew = (townhallLevel.Wall == 0);
                Database.Building byNameLvl8 = data.DBuildings.getByNameLvl("Wall", 1);
                upTownUnLock8.wpImg = byNameLvl8.ExportName;
                upTownUnLock8.swfStr = byNameLvl8.SWF;
                upTownUnLock8.swfKey = "Wall";
                upTownUnLock8.isSwf = (string.Empty.Equals(byNameLvl8.SWF) ? false : true);
                arrayList.Add(upTownUnLock8);
            }
            if (townhallLevel2.ArcherTower - townhallLevel.ArcherTower > 0)
            {
                UpTownUnLock upTownUnLock9 = new UpTownUnLock();
                upTownUnLock9.num = townhallLevel2.ArcherTower - townhallLevel.ArcherTower;
                upTownUnLock9.isNew = (townhallLevel.ArcherTower == 0);
                Database.Building byNameLvl9 = data.DBuildings.getByNameLvl("Archer_Tower", 1);
                upTownUnLock9.wpImg = byNameLvl9.ExportName;
                upTownUnLock9.swfStr = byNameLvl9.SWF;
                upTownUnLock9.swfKey = "Archer_Tower";
                upTownUnLock9.isSwf = (string.Empty.Equals(byNameLvl9.SWF) ? false : true);
                arrayList.Add(upTownUnLock9);
            }
            if (townhallLevel2.WizardTower - townhallLevel.WizardTower > 0)
            {
                UpTownUnLock upTownUnLock10 = new UpTownUnLock();
                upTownUnLock10.num = townhallLevel2.WizardTower - townhallLevel.WizardTower;
                upTownUnLock10.isNew = (townhallLevel.WizardTower == 0);
                Database.Building byNameLvl10 = data.DBuildings.getByNameLvl("Wizard_Tower", 1);
                upTownUnLock10.wpImg = byNameLvl10.ExportName;
                upTownUnLock10.swfStr = byNameLvl10.SWF;
                upTownUnLock10.swfKey = "Wizard_Tower";
                upTownUnLock10.isSwf = (string.Empty.Equals(byNameLvl10.SWF) ? false : true);
                arrayList.Add(upTownUnLock10);
            }
            if (townhallLevel2.AirDefense - townhallLevel.AirDefense > 0)
            {
                UpTownUnLock upTownUnLock11 = new UpTownUnLock();
                upTownUnLock11.num = townhallLevel2.AirDefense - townhallLevel.AirDefense;
                upTownUnLock11.isNew = (townhallLevel.AirDefense == 0);
                Database.Building byNameLvl11 = data.DBuildings.getByNameLvl("Air_Defense", 1);
                upTownUnLock11.wpImg = byNameLvl11.ExportName;
                upTownUnLock11.swfStr = byNameLvl11.SWF;
                upTownUnLock11.swfKey = "Air_Defense";
                upTownUnLock11.isSwf = (string.Empty.Equals(byNameLvl11.SWF) ? false : true);
                arrayList.Add(upTownUnLock11);
            }
            if (townhallLevel2.Mortar - townhallLevel.Mortar > 0)
            {
                UpTownUnLock upTownUnLock12 = new UpTownUnLock();
                upTownUnLock12.num = townhallLevel2.Mortar - townhallLevel.Mortar;
                upTownUnLock12.isNew = (townhallLevel.Mortar == 0);
                Database.Building byNameLvl12 = data.DBuildings.getByNameLvl("Mortar", 1);
                upTownUnLock12.wpImg = byNameLvl12.ExportName;
                upTownUnLock12.swfStr = byNameLvl12.SWF;
                upTownUnLock12.swfKey = "Mortar";
                upTownUnLock12.isSwf = (string.Empty.Equals(byNameLvl12.SWF) ? false : true);
                arrayList.Add(upTownUnLock12);
            }
            if (townhallLevel2.AllianceCastle - townhallLevel.AllianceCastle > 0)
            {
                UpTownUnLock upTownUnLock13 = new UpTownUnLock();
                upTownUnLock13.num = townhallLevel2.AllianceCastle - townhallLevel.AllianceCastle;
                upTownUnLock13.isNew = (townhallLevel.AllianceCastle == 0);
                Database.Building byNameLvl13 = data.DBuildings.getByNameLvl("Alliance_Castle", 1);
                upTownUnLock13.wpImg = byNameLvl13.ExportName;
                upTownUnLock13.swfStr = byNameLvl13.SWF;
                upTownUnLock13.swfKey = "Alliance_Castle";
                upTownUnLock13.isSwf = (string.Empty.Equals(byNameLvl13.SWF) ? false : true);
                arrayList.Add(upTownUnLock13);
            }
            if (townhallLevel2.Ejector - townhallLevel.Ejector > 0)
            {
                UpTownUnLock upTownUnLock14 = new UpTownUnLock();
                upTownUnLock14.num = townhallLevel2.Ejector - townhallLevel.Ejector;
                upTownUnLock14.isNew = (townhallLevel.Ejector == 0);
            }
            if (townhallLevel2.Superbomb - townhallLevel.Superbomb > 0)
            {
                UpTownUnLock upTownUnLock15 = new UpTownUnLock();
                upTownUnLock15.num = townhallLevel2.Superbomb - townhallLevel.Superbomb;
                upTownUnLock15.isNew = (townhallLevel.Superbomb == 0);
            }
            if (townhallLevel2.Mine - townhallLevel.Mine > 0)
            {
                UpTownUnLock upTownUnLock16 = new UpTownUnLock();
                upTownUnLock16.num = townhallLevel2.Mine - townhallLevel.Mine;
                upTownUnLock16.isNew = (townhallLevel.Mine == 0);
            }
            if (townhallLevel2.WorkerBuilding - townhallLevel.WorkerBuilding > 0)
            {
                UpTownUnLock upTownUnLock17 = new UpTownUnLock();
                upTownUnLock17.num = townhallLevel2.WorkerBuilding - townhallLevel.WorkerBuilding;
                upTownUnLock17.isNew = (townhallLevel.WorkerBuilding == 0);
                // Same pattern as above: worker building image data comes from its level-1 record
                // under the name "Worker_Building".
                Database.Building byNameLvl14 = data.DBuildings.getByNameLvl("Worker_Building", 1);
                upTownUnLock17.wpImg = byNameLvl14.ExportName;
                upTownUnLock17.swfStr = byNameLvl14.SWF;
                upTownUnLock17.swfKey = "Worker_Building";
                upTownUnLock17.isSwf = (string.Empty.Equals(byNameLvl14.SWF) ? false : true);
                arrayList.Add(upTownUnLock17);
            }
            if (townhallLevel2.Laboratory - townhallLevel.Laboratory > 0)
            {
                UpTownUnLock upTownUnLock18 = new UpTownUnLock();
                upTownUnLock18.num = townhallLevel2.Laboratory - townhallLevel.Laboratory;
                upTownUnLock18.isNew = (townhallLevel.Laboratory == 0);
                Database.Building byNameLvl15 = data.DBuildings.getByNameLvl("Laboratory", 1);
                upTownUnLock18.wpImg = byNameLvl15.ExportName;
                upTownUnLock18.swfStr = byNameLvl15.SWF;
                upTownUnLock18.swfKey = "Laboratory";
                upTownUnLock18.isSwf = (string.Empty.Equals(byNameLvl15.SWF) ? false : true);
                arrayList.Add(upTownUnLock18);
            }
            if (townhallLevel2.Communicationsmast - townhallLevel.Communicationsmast > 0)
            {
                UpTownUnLock upTownUnLock19 = new UpTownUnLock();
                upTownUnLock19.num = townhallLevel2.Communicationsmast - townhallLevel.Communicationsmast;
                upTownUnLock19.isNew = (townhallLevel.Communicationsmast == 0);
            }
            if (townhallLevel2.TeslaTower - townhallLevel.TeslaTower > 0)
            {
                UpTownUnLock upTownUnLock20 = new UpTownUnLock();
                upTownUnLock20.num = townhallLevel2.TeslaTower - townhallLevel.TeslaTower;
                upTownUnLock20.isNew = (townhallLevel.TeslaTower == 0);
                Database.Building byNameLvl16 = data.DBuildings.getByNameLvl("Tesla_Tower", 1);
                upTownUnLock20.wpImg = byNameLvl16.ExportName;
                upTownUnLock20.swfStr = byNameLvl16.SWF;
                upTownUnLock20.swfKey = "Tesla_Tower";
                upTownUnLock20.isSwf = (string.Empty.Equals(byNameLvl16.SWF) ? false : true);
                arrayList.Add(upTownUnLock20);
            }
            if (townhallLevel2.SpellForge - townhallLevel.SpellForge > 0)
            {
                UpTownUnLock upTownUnLock21 = new UpTownUnLock();
                upTownUnLock21.num = townhallLevel2.SpellForge - townhallLevel.SpellForge;
                upTownUnLock21.isNew = (townhallLevel.SpellForge == 0);
                // Same pattern for the spell building, looked up by the name "Spell_Forge" at
                // level 1.
                Database.Building byNameLvl17 = data.DBuildings.getByNameLvl("Spell_Forge", 1);
                upTownUnLock21.wpImg = byNameLvl17.ExportName;
                upTownUnLock21.swfStr = byNameLvl17.SWF;
                upTownUnLock21.swfKey = "Spell_Forge";
                upTownUnLock21.isSwf = (string.Empty.Equals(byNameLvl17.SWF) ? false : true);
                arrayList.Add(upTownUnLock21);
            }
            if (townhallLevel2.Bow - townhallLevel.Bow > 0)
            {
                UpTownUnLock upTownUnLock22 = new UpTownUnLock();
                upTownUnLock22.num = townhallLevel2.Bow - townhallLevel.Bow;
                upTownUnLock22.isNew = (townhallLevel.Bow == 0);
                Database.Building byNameLvl18 = data.DBuildings.getByNameLvl("Bow", 1);
                upTownUnLock22.wpImg = byNameLvl18.ExportName;
                upTownUnLock22.swfStr = byNameLvl18.SWF;
                upTownUnLock22.swfKey = "Bow";
                upTownUnLock22.isSwf = (string.Empty.Equals(byNameLvl18.SWF) ? false : true);
                arrayList.Add(upTownUnLock22);
            }
            if (townhallLevel2.Halloweenbomb - townhallLevel.Halloweenbomb > 0)
            {
                UpTownUnLock upTownUnLock23 = new UpTownUnLock();
                upTownUnLock23.num = townhallLevel2.Halloweenbomb - townhallLevel.Halloweenbomb;
                upTownUnLock23.isNew = (townhallLevel.Halloweenbomb == 0);
            }
            if (townhallLevel2.Slowbomb - townhallLevel.Slowbomb > 0)
            {
                UpTownUnLock upTownUnLock24 = new UpTownUnLock();
                upTownUnLock24.num = townhallLevel2.Slowbomb - townhallLevel.Slowbomb;
                upTownUnLock24.isNew = (townhallLevel.Slowbomb == 0);
            }
            if (townhallLevel2.DarkElixirPump - townhallLevel.DarkElixirPump > 0)
            {
                UpTownUnLock upTownUnLock25 = new UpTownUnLock();
                upTownUnLock25.num = townhallLevel2.DarkElixirPump - townhallLevel.DarkElixirPump;
                upTownUnLock25.isNew = (townhallLevel.DarkElixirPump == 0);
            }
            if (townhallLevel2.DarkElixirStorage - townhallLevel.DarkElixirStorage > 0)
            {
                UpTownUnLock upTownUnLock26 = new UpTownUnLock();
                upTownUnLock26.num = townhallLevel2.DarkElixirStorage - townhallLevel.DarkElixirStorage;
                upTownUnLock26.isNew = (townhallLevel.DarkElixirStorage == 0);
            }
            if (townhallLevel2.AirTrap - townhallLevel.AirTrap > 0)
            {
                UpTownUnLock upTownUnLock27 = new UpTownUnLock();
                upTownUnLock27.num = townhallLevel2.AirTrap - townhallLevel.AirTrap;
                upTownUnLock27.isNew = (townhallLevel.AirTrap == 0);
            }
            if (townhallLevel2.MegaAirTrap - townhallLevel.MegaAirTrap > 0)
            {
                UpTownUnLock upTownUnLock28 = new UpTownUnLock();
                upTownUnLock28.num = townhallLevel2.MegaAirTrap - townhallLevel.MegaAirTrap;
                upTownUnLock28.isNew = (townhallLevel.MegaAirTrap == 0);
            }
            if (townhallLevel2.HeroAltarBarbarianKing - townhallLevel.HeroAltarBarbarianKing > 0)
            {
                UpTownUnLock upTownUnLock29 = new UpTownUnLock();
                upTownUnLock29.num = townhallLevel2.HeroAltarBarbarianKing - townhallLevel.HeroAltarBarbarianKing;
                upTownUnLock29.isNew = (townhallLevel.HeroAltarBarbarianKing == 0);
            }
            if (townhallLevel2.HeroAltarArcherQueen - townhallLevel.HeroAltarArcherQueen > 0)
            {
                UpTownUnLock upTownUnLock30 = new UpTownUnLock();
                upTownUnLock30.num = townhallLevel2.HeroAltarArcherQueen - townhallLevel.HeroAltarArcherQueen;
                upTownUnLock30.isNew = (townhallLevel.HeroAltarArcherQueen == 0);
            }
            Vector4 ltPos = new Vector4(750f, 150f, 0f, 5f);
            // Opens the scroll view with the collected records, the cell prefab, the CellUnLock
            // component type, both anchor objects and the UI camera; unlockGameObj is called once
            // per record to fill its cell. An empty list is still passed when no count rises.
            UIRootCameraScroll.self.initCScrollXView(ltPos, arrayList, this.prefableUnlock, typeof(CellUnLock), this.ltObj, this.botObj, SCfg.self.uiCamera, this.unlockGameObj, string.Empty);
        }
    }

    /// <summary>
    /// Per-cell callback from UIRootCameraScroll: obj is the cloned prefab and o the matching list
    /// entry, which must be an UpTownUnLock since showUnlockView adds nothing else.
    /// </summary>
    private void unlockGameObj(GameObject obj, object o)
    {
        CellUnLock component = obj.GetComponent<CellUnLock>();
        UpTownUnLock upTownUnLock = (UpTownUnLock)o;
        component.initView(upTownUnLock.isNew, upTownUnLock.num, upTownUnLock.wpImg, upTownUnLock.swfStr, upTownUnLock.swfKey, upTownUnLock.isSwf);
    }

    /// <summary>
    /// Data for one unlock cell: num is how many more of a building the next level allows, isNew
    /// marks a type the current level allows none of, and the image fields come from that
    /// building's level-1 record.
    /// </summary>
    private class UpTownUnLock
    {
        public bool isNew;
        public int num;
        public bool isSwf;
        /// <summary>
        /// Default image name, used only if a record's image fields are not set from building data.
        /// </summary>
        public string wpImg = "icon_jian";
        public string swfStr = string.Empty;
        public string swfKey = string.Empty;
    }
}
