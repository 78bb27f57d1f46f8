/*
 * Keeps equipment unlocks as PlayerPrefs flags keyed by a fixed prefix plus the id; a stored 1
 * means unlocked, and a missing key reads as 0 (locked).
 */
using UnityEngine;

public class EquipMentControl
{
	public static int[] UNEQUIPMENTLOCK_LEVEL = {0,4,8,15};

	public const string equipMentControlString = "equipMentControl";
	
	public static bool getEquipMentStateById(int equipmentId)
	{
		if (PlayerPrefs.GetInt(equipMentControlString + equipmentId, 0) == 0)
		{
		   return false;
		}
		else
		{
			return true;
		}
	}

	public static void unLockEqupMentStateById(int equipmentId)
	{
		PlayerPrefs.SetInt(equipMentControlString + equipmentId,  1);
	}
}
