/*
 * On enable, flags the part house for refresh and redraws its slots;
 * MainScreenPartHouseManager.instance must exist.
 */
using UnityEngine;

public class ComponentHourseObj : MonoBehaviour
{
	private void OnEnable()
	{
		MainScreenPartHouseManager.instance.isRefresh = true;
		MainScreenPartHouseManager.instance.ShowHouseSlot();
	}
}
