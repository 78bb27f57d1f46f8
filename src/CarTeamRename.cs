/*
 * Rename dialog that fills its input with the stored team name on enable and hides itself on close
 * or on the physics key.
 */
using UnityEngine;

public class CarTeamRename : DialogParent
{
	public UIInput nameLabel;

	private void OnEnable()
	{
		// Runs DialogParent's enable step first; without MainScreenTopDataManager the input keeps
		// its previous text.
		base.OnEnable();
		if (MainScreenTopDataManager.instance != null)
		{
			nameLabel.value = MainScreenTopDataManager.instance.userHelper.carTeamName;
		}
	}

	private void Update()
	{
		if (DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level)
		{
			OnClickCloseButton();
		}
	}

	public void OnClickCloseButton()
	{
		base.gameObject.SetActive(value: false);
	}
}
