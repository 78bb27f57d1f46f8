using System.Collections.Generic;

/// <summary>
/// Tips for the main-screen ticker, read from the localized rows MAINVIEWTIPS_1, MAINVIEWTIPS_2, ...
/// </summary>
public class TipsManager {

	/// <summary>
	/// Returns the tips in key order, stopping at the first missing key.
	/// </summary>
	public static string[] getMainViewTips () {
		List<string> tips = new List<string> ();
		string tip = MyLocalization.getMessageByKey ("MAINVIEWTIPS_1", Language.chinese);
		for (int i = 2; tip != string.Empty; i++) {
			tips.Add (tip);
			tip = MyLocalization.getMessageByKey ("MAINVIEWTIPS_" + i, Language.chinese);
		}
		return tips.ToArray ();
	}
}
