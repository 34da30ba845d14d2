/// <summary>
/// The event list.
/// </summary>
public class UIPopupWREvent : UIPopupCredit {
}
