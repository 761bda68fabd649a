/// <summary>
/// Delegate signatures for callbacks with or without an argument or return value, AI and confirm
/// hooks, and cell initialisers that receive a GameObject and its content.
/// </summary>
public delegate void CallbackNoneParam();
public delegate void CallbackWithParam(object obj);
public delegate object CallbackWithParamAndReturn(object obj);
public delegate void AICallback(object obj);
public delegate void ConfirmLogicDelegate(object obj);
public delegate void InitCellDelegate(UnityEngine.GameObject cell, object content);
public delegate void InitCellCallDelegate(UnityEngine.GameObject cell, object content);

internal class InternalPlaceholder {
    public InternalPlaceholder() {
    }
}
