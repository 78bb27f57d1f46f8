using UnityEngine;

/// <summary>
/// Random name for a new team: one word from each comma-separated localized list, TEAMNAME_FIRST then TEAMNAME_LAST.
/// </summary>
public class TeamNameCreater {

	public static string getRandomTeamName () {
		string[] first = MyLocalization.getMessageByKey ("TEAMNAME_FIRST", Language.chinese).Split (',');
		string[] last = MyLocalization.getMessageByKey ("TEAMNAME_LAST", Language.chinese).Split (',');
		return first [Random.Range (0, first.Length)].Trim () + last [Random.Range (0, last.Length)].Trim ();
	}
}
