/*
 * Quit dialog that hides itself, without destroying, on a level-matched key press or close click.
 */
using UnityEngine;

public class QuitGame : DialogParent
{
	private void Update ()
	{
		if (DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level) {
			this.OnClickCloseButton ();
		}
	}
	//关闭
	public void OnClickCloseButton(){
		gameObject.SetActive(false);
	}
}
