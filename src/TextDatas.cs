/// <summary>
/// The UI's texts.
/// </summary>
public class TextDatas {
	/// <summary>
	/// The two content texts contain \n, so each message shows as two lines.
	/// </summary>
	public static string POPUP_BUY_MONEY_TITLE = "金币不足";
	public static string POPUP_BUY_MONEY_CONTENT = "金币不足,\n是否前往商店购买金币?";
	public static string POPUP_BUY_GOLD_TITLE = "红宝石不足";
	public static string POPUP_BUY_GOLD_CONTENT = "红宝石不足,\n是否购买红宝石?";
	public static string VER_INFO = "版本 1.0";
	/// <summary>
	/// SCORE, STAGE_NUM and RESULT_DISTANCE each hold one {0} placeholder to be filled with
	/// string.Format.
	/// </summary>
	public static string SCORE = "得分 {0}";
	public static string STAGE_NUM = "{0} 局";
	public static string RESULT_DISTANCE = "距离 {0}";
	public static string INFO_MITER = "米";
}
