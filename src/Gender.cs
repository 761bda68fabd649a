/// <summary>
/// Player gender; UNKNOW comes first, so it is the enum's default value.
/// </summary>
public enum Gender {
    UNKNOW,
    MALE,
    FEMALE
}
