/*
 * Holds a reward's id and name; ToString prints both as key=value pairs.
 */
using UnityEngine;

public class LevelRewardData {
    public int rewardID;
	public string rewardName;
	
	public override string ToString() {
		return "rewardID=" + rewardID
			+"|rewardName=" + rewardName;
	}
}
