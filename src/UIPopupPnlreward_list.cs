/// <summary>
/// Last week's winners.
/// </summary>
public class UIPopupPnlreward_list : UIPopupCredit {
}
