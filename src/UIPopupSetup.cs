/// <summary>
/// The settings shown from the start menu.
/// </summary>
public class UIPopupSetup : UIPopupCredit {
}
