/*
 * Dialog that closes by deactivating its GameObject, from the close button or from the physics key
 * when currentDialog_Level equals GeneralUtil.dialog_Level.
 */
using Mono.Data.Sqlite;
using UnityEngine;

public class AcodeExchange : DialogParent
{
	private void Start()
	{
	}

	private void Update()
	{
		// Only the dialog whose level matches the global one reacts to the key.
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
