/// <summary>
/// What a troop or villager is doing (SFCharacter.state).
/// </summary>
public class ESprite {
    public enum State {
        IDLE,
        PATH_FINDING,
        ATTACK,
        TRAINING
    }
}
