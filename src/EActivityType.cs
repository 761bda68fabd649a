/// <summary>
/// Huodong.Type of the code-entry events; 0 stays an ordinary event.
/// </summary>
public enum EActivityType {
    OS_TC = 1,
    OS_OTHER = 2
}
