/// <summary>
/// Object types of a battle-report entry (StAttackMailCharacter.objType).
/// </summary>
public class OBJ {
    public const int CHARACTER = 1;
    public const int SPELL = 2;
    public const int ACHIEVEMENT = 3;
}
