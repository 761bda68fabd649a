/// <summary>
/// Building kinds by buildingId, in the numbering of data.DBuildings.N*.
/// </summary>
public enum EBuildingType {
    /// <summary>
    /// The values are set by hand rather than counted from zero, and the numbering jumps from 16 to
    /// 20 at TeslaTowerBuilding. A new kind takes the id the data gives it.
    /// </summary>
    ArmyCampBuilding = 1,
    TownHallBuilding = 2,
    ElixirCollectorBuilding = 3,
    ElixirStorageBuilding = 4,
    GoldMineBuilding = 5,
    GoldStorageBuilding = 6,
    TrainingBarrackBuilding = 7,
    LaboratoryBuilding = 8,
    CannonBuilding = 9,
    ArcherTowerBuilding = 10,
    WallBuilding = 11,
    WizardTowerBuilding = 12,
    AirDefenseBuilding = 13,
    MortarBuilding = 14,
    AllianceCastleBuilding = 15,
    BuildersHutBuilding = 16,
    TeslaTowerBuilding = 20,
    SpellForgeBuilding = 21,
    BowBuilding = 22
}
