/// <summary>
/// The project's name for the NGUI event camera, used through "using UICamera = UICameraEx;".
/// </summary>
public class UICameraEx : UICamera {
}
