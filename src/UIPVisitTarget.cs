/*
 * Fills the overlay shown while visiting another player's base. initSelfView closes it unless a
 * target exists and the mode is visit. It then shows the target's name, level and points next to
 * the local player's own gold, elixir and diamonds, with their caps. The buttons open the rank
 * panel, return home or open settings.
 */
using UnityEngine; 

public class UIPVisitTarget : UIPBase {
    public static UIPVisitTarget self;
    public UILabel tarName,
        tarLvl,
        tarPoint,
        maxGoldLab,
        maxExlirLab,
        goldLab,
        exlirLab,
        diaLab,
        btnReturnHomeLab,
        btnTopsLab;
    public UISlider goldBar,
        exlirBar;
    public UIPVisitTarget() {  
        self = this;
    }
    public override bool  isAddBoxCollider() { 
        return false;
    }
    public override bool  isAddScaleEffect() {  
        return false;
    }
    void onReleaseBtn() {  
    }
    void onPressBtn() {   
        GLVar.isCanClickScene = false;
    }
    public override void  initSelfView() {   
        if (StorageStruct.targert == null||GLVar.currMode!=GLVar.Mode.visit) {
            clickCloseView();
             return;
        }
        base.initSelfView();
        tarName.text = StorageStruct.targert.name;
        tarLvl.text = StorageStruct.targert.lvl + string.Empty;
        tarPoint.text = StorageStruct.targert.points + string.Empty;
        string strMax = data.DTexts.getStrByTid("TID_CONTAINER_MAX");
        // The caps come from the local player, not the target, and also divide the sliders: gold
        // 500 with a cap of 1000 gives 0.5.
        float limitGold=StorageStruct.my.getMaxGold();
        float limitExlir=StorageStruct.my.getMaxElixir();
        maxGoldLab.text = strMax + limitGold;
        maxExlirLab.text = strMax + limitExlir;
        goldLab.text = StorageStruct.my.gold + string.Empty;
        exlirLab.text = StorageStruct.my.elixir + string.Empty;
        goldBar.sliderValue = StorageStruct.my.gold / limitGold;
        exlirBar.sliderValue = StorageStruct.my.elixir / limitExlir;
        diaLab.text = StorageStruct.my.diamond + string.Empty;
        btnReturnHomeLab.text = data.DTexts.getStrByTid("TID_BUTTON_HOME");
        btnTopsLab.text = string.Empty;
    }
    void clickGoTop() {  
        UIPRank.self.uide = UIMainBotAnchor.self.uide;
        UIMainBotAnchor.self.hideBottomObj();
        NPanelManager.showTopPanel(UIPRank.self, true);
    } 
    void clickGotoHome() {   
        UIDataUtil.goToSelfView();
    }   
    void clickToSet() {    
        // Unlike clickGoTop, settings opens without hiding the bottom bar or passing uide.
        NPanelManager.showTopPanel(UIPSet.self(), true);
    }
}
