/*
 * Deactivates this dialog, so it can be reopened, from the close button or from the physics key
 * while its level is current.
 */
using UnityEngine;

public class AboutMessage : DialogParent
{
	private void Start()
	{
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
