using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs here: train troops, brew spells, research; each from its building's button on the bottom
// bar, and each result shown again by the next login.
public class ArmyJobsTests
{
    const string Panels = "NPanelManager/uiPanelRoot/";
    const string Train = Panels + "UIBarrackTrain";
    const string Forge = Panels + "UICreateSpell";
    const string Lab = Panels + "UITrHResearch";
    const string Bar = Panels + "UIMainBotAnchor/botOffsetObj/Btn_Box/preBotBtn(Clone)";

    static string PathOf(Transform t)
    {
        string p = t.name;
        for (Transform x = t.parent; x != null; x = x.parent) p = x.name + "/" + p;
        return p;
    }

    static int Troops(int gid)
    {
        return StorageStruct.my.characters.Cast<StCharacter>().Where(c => c.characterId == gid).Sum(c => c.num);
    }

    static int Spells(int gid)
    {
        return StorageStruct.my.spells.Cast<StSpell>().Where(c => c.spellGid == gid).Sum(c => c.num);
    }

    /// <summary>A barbarian's training cost at its level now (research raises it).</summary>
    static int BarbarianCost
    {
        get { return data.DCharacters.getByGidAndLvl(1, StorageStruct.my.getStCharacterLvlByCharacterGid(1)).TrainingCost; }
    }

    static int Queued(StCharacterFactory f)
    {
        return f.items.Cast<StCharacterFactoryItem>().Sum(i => i.num);
    }

    static int Brewing()
    {
        return StorageStruct.my.spellfactorys.Cast<StSpellFactory>().Sum(i => i.num);
    }

    /// <summary>Taps the building, then its action on the bottom bar (the buttons share one handler name each).</summary>
    static void Open(SBuilding b, string action)
    {
        Scene.Do("press " + PathOf(b.transform));
        Scene.Run(0.3f);
        Scene.Do("click " + Bar + " " + action);
        Scene.Run(0.3f);
    }

    /// <summary>Closes the panel and returns home: the game's full relogin; the village is the server's again.</summary>
    static void CloseAndReturnHome(string panel)
    {
        Scene.Do("click " + panel + " clickCloseView");
        Scene.Run(0.3f);
        ArrayList before = StorageStruct.my.buildings;
        UIDataUtil.goToSelfView();
        Assert.True(Scene.RunUntil(() => StorageStruct.my.buildings != before && Scene.Home && GLVar.state == STown.State.load, 20), "no return home");
        Scene.Run(1);
    }

    /// <summary>Runs a host command and returns what the HUD told the player meanwhile.</summary>
    static string Hud(string command)
    {
        TextWriter console = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        try { Scene.Do(command); }
        finally { Console.SetOut(console); }
        return string.Join("\n", w.ToString().Split('\n').Where(l => l.StartsWith("[hud]")));
    }

    [Fact]
    public void TrainTroopsHoldToAddCancelFinishNowAndTheNextLoginShowsThem()
    {
        Scene.Start();
        SBarrack barrack = (SBarrack)GLVar.barracks[0];
        Assert.True(StorageStruct.my.getTroopHouseRemainSpace() >= 3, "the army camps are full");
        Open(barrack, "clickTrainBtn");
        Assert.True(UIBarrackTrain.self.isActive);
        StCharacterFactory queue = barrack._uade.StCF;
        int elixir = StorageStruct.my.elixir, barbs = Troops(1), walking = STown.characters.Count, queued = Queued(queue), cost = BarbarianCost;
        StUserTask task = StorageStruct.my.getStUserTaskByTkid(3);          // train barbarians
        int counted = task.rate;

        // a tap queues one barbarian and takes its cost; the barrack's timer starts
        Scene.Do("click " + Train + "/createGrid/00000");
        Assert.Equal(queued + 1, Queued(queue));
        Assert.Equal(elixir - cost, StorageStruct.my.elixir);
        Assert.True(barrack.isHasTimer);

        // press and hold adds more and more until released
        Scene.Do("press " + Train + "/createGrid/00000 down");
        Scene.Run(0.6f);
        Scene.Do("press " + Train + "/createGrid/00000 up");
        Scene.Do("click " + Train + "/createGrid/00000");
        int held = Queued(queue) - queued - 1;
        Assert.True(held >= 3, "hold added " + held);
        Assert.Equal(elixir - cost * (held + 1), StorageStruct.my.elixir);

        // the barrack's timer trains one (5 s) and it walks to an army camp
        Assert.True(Scene.RunUntil(() => Troops(1) == barbs + 1, 8), "no troop trained");
        Assert.Equal(counted + 1, task.rate);
        Assert.Equal(walking + 1, STown.characters.Count);
        Assert.Equal(queued + held, Queued(queue));

        // cancel one: its cost comes back in full; then down to what the camps hold
        int before = StorageStruct.my.elixir, room = StorageStruct.my.getTroopHouseRemainSpace();
        Scene.Do("click " + Train + "/topObj/trainTopGrid/00000 clickThis");
        Assert.Equal(queued + held - 1, Queued(queue));
        Assert.Equal(before + cost, StorageStruct.my.elixir);
        while (Queued(queue) > room) Scene.Do("click " + Train + "/topObj/trainTopGrid/00000 clickThis");
        Assert.Equal(before + cost * (queued + held - Queued(queue)), StorageStruct.my.elixir);

        // finish now: the gems shown are taken, the queue walks out to the camps
        int gems = StorageStruct.my.diamond, price = int.Parse(UIBarrackTrain.self.finishBtnLab.text), left = Queued(queue);
        Assert.True(price > 0);
        Scene.Do("click " + Train + " clickTrainTopFinishBtn");
        Assert.Equal(gems - price, StorageStruct.my.diamond);
        Assert.Equal(barbs + 1 + left, Troops(1));
        Assert.Equal(0, Queued(queue));
        Assert.Equal(walking + 1 + left, STown.characters.Count);

        int troops = Troops(1), waiting = Queued(queue);
        elixir = StorageStruct.my.elixir;
        gems = StorageStruct.my.diamond;
        CloseAndReturnHome(Train);
        Assert.Equal(troops, Troops(1));
        Assert.Equal(waiting, Queued(((SBarrack)GLVar.barracks[0])._uade.StCF));
        Assert.Equal(elixir, StorageStruct.my.elixir);
        Assert.Equal(gems, StorageStruct.my.diamond);
    }

    [Fact]
    public void ABarrackQueuesNoMoreThanItsUnitProductionAndCancelGivesAllBack()
    {
        Scene.Start();
        SBarrack barrack = (SBarrack)GLVar.barracks[0];
        Open(barrack, "clickTrainBtn");
        StCharacterFactory queue = barrack._uade.StCF;
        int limit = barrack._uide.bEntity.UnitProduction, start = Queued(queue), elixir = StorageStruct.my.elixir, cost = BarbarianCost;
        // a hold adds 1, 2, 3... and stops at the step that no longer fits; taps fill the rest
        Scene.Do("press " + Train + "/createGrid/00000 down");
        Scene.Run(1.2f);
        Scene.Do("press " + Train + "/createGrid/00000 up");
        Scene.Do("click " + Train + "/createGrid/00000");
        for (int i = 0; i < limit && Queued(queue) < limit; i++) Scene.Do("click " + Train + "/createGrid/00000");
        Assert.Equal(limit, Queued(queue));
        Assert.Equal(elixir - cost * (limit - start), StorageStruct.my.elixir);
        Scene.Do("click " + Train + "/createGrid/00000");
        Assert.Equal(limit, Queued(queue));
        Assert.Equal(elixir - cost * (limit - start), StorageStruct.my.elixir);
        Assert.StartsWith("Training: " + limit + "/" + limit, UIBarrackTrain.self.creatTit.text);
        // cancelling them all gives every cost back
        for (int i = 0; i < limit && Queued(queue) > start; i++) Scene.Do("click " + Train + "/topObj/trainTopGrid/00000 clickThis");
        Assert.Equal(start, Queued(queue));
        Assert.Equal(elixir, StorageStruct.my.elixir);
        Scene.Do("click " + Train + " clickCloseView");
        Scene.Run(0.3f);
    }

    [Fact]
    public void BrewSpellsCancelFinishNowAndTheNextLoginShowsThem()
    {
        Scene.Start();
        SSpell_Forge forge = GLVar.spell_Forge;
        Assert.Equal(0, StorageStruct.my.getUsingSpellAllSpace());
        Open(forge, "clickTrainBtn");
        Assert.True(UICreateSpell.self.isActive);
        int elixir = StorageStruct.my.elixir;

        // the forge brews two at most (UnitProduction 2): a third tap takes nothing
        for (int i = 0; i < 3; i++) Scene.Do("click " + Forge + "/createGrid/00000");
        Assert.Equal(2, Brewing());
        Assert.Equal(elixir - 300, StorageStruct.my.elixir);
        Assert.True(forge.isHasTimer);

        // cancel one: its cost comes back
        Scene.Do("click " + Forge + "/topObj/trainTopGrid/00000 clickThis");
        Assert.Equal(1, Brewing());
        Assert.Equal(elixir - 150, StorageStruct.my.elixir);

        // the forge's timer brews it (10 s)
        Assert.True(Scene.RunUntil(() => Spells(1) == 1, 13), "no spell brewed");
        Assert.Equal(0, Brewing());

        // one more, finished now with the gems shown
        Scene.Do("click " + Forge + "/createGrid/00000");
        Assert.Equal(1, Brewing());
        int gems = StorageStruct.my.diamond, price = int.Parse(UICreateSpell.self.finishBtnLab.text);
        Scene.Do("click " + Forge + " clickTrainTopFinishBtn");
        Assert.Equal(2, Spells(1));
        Assert.Equal(0, Brewing());
        Assert.Equal(gems - price, StorageStruct.my.diamond);

        elixir = StorageStruct.my.elixir;
        gems = StorageStruct.my.diamond;
        CloseAndReturnHome(Forge);
        Assert.Equal(2, Spells(1));
        Assert.Equal(0, Brewing());
        Assert.Equal(elixir, StorageStruct.my.elixir);
        Assert.Equal(gems, StorageStruct.my.diamond);
    }

    [Fact]
    public void ResearchByTimerAndByGemsAndTheNextLoginShowsTheLevels()
    {
        Scene.Start();
        SLaboratory lab = GLVar.laboratory;
        Assert.Equal(1, StorageStruct.my.getStCharacterLvlByCharacterGid(1));
        Open(lab, "clickResearchBtn");
        Assert.True(UITrHResearch.self.isActive);
        int elixir = StorageStruct.my.elixir;

        // barbarian: its cell, then the info view's upgrade button; the cost is taken and the lab is busy
        Scene.Do("click " + Lab + "/researchGrid/00000");
        Scene.Do("click " + Lab + "/boxWrapObj/Panel_Character clickUpgradeBtn");
        Assert.Equal(elixir - 200, StorageStruct.my.elixir);
        // its research takes 0 h: the lab's next tick finishes it
        Assert.True(Scene.RunUntil(() => StorageStruct.my.getStCharacterLvlByCharacterGid(1) == 2, 3), "no research finished");
        Assert.True(UIDataUtil.isEnoughOrderForLab());

        // archer: an hour, finished now with the gems shown
        Scene.Do("click " + Lab + "/researchGrid/00001");
        Scene.Do("click " + Lab + "/boxWrapObj/Panel_Character clickUpgradeBtn");
        Assert.Equal(elixir - 500, StorageStruct.my.elixir);
        Assert.Equal(2, StorageStruct.my.laboratoryfactory.objectId);
        Scene.Run(1.2f);
        Assert.Contains("Archer (level 2)", UITrHResearch.self.lab_2.text);
        // the lab is busy: another research is refused and takes nothing
        Scene.Do("click " + Lab + "/researchGrid/00002");
        Assert.Contains("Another upgrade is in progress.", Hud("click " + Lab + "/boxWrapObj/Panel_Character clickUpgradeBtn"));
        Assert.Equal(elixir - 500, StorageStruct.my.elixir);
        int gems = StorageStruct.my.diamond, price = int.Parse(UITrHResearch.self.finishLab.text);
        Assert.True(price > 0);
        Scene.Do("click " + Lab + " clickTopBtnToFinishResearch");
        Assert.Equal(gems - price, StorageStruct.my.diamond);
        Assert.Equal(2, StorageStruct.my.getStCharacterLvlByCharacterGid(2));
        Assert.True(UIDataUtil.isEnoughOrderForLab());

        gems = StorageStruct.my.diamond;
        CloseAndReturnHome(Lab);
        Assert.Equal(2, StorageStruct.my.getStCharacterLvlByCharacterGid(1));
        Assert.Equal(2, StorageStruct.my.getStCharacterLvlByCharacterGid(2));
        Assert.Equal(elixir - 500, StorageStruct.my.elixir);
        Assert.Equal(gems, StorageStruct.my.diamond);
        Assert.True(UIDataUtil.isEnoughOrderForLab());
    }
}
