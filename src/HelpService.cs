/*
 * Shows a help dialog. The QQ label appears, with the message label moved up to make room, only
 * when both the custom view and the QQ message are enabled; the back key or the close button hides
 * the dialog.
 */
using UnityEngine;

public class HelpService : DialogParent {

	public UILabel qqLabel;

	public UILabel messageLabel;

	// Use this for initialization
	void Start () {
		if(ToolsUtil.isShowCustomView() && JNI.isShowAboutQQMessage()){
			qqLabel.gameObject.SetActive(true);
			messageLabel.transform.localPosition = new Vector3(-118,33,0);
		}else{
			qqLabel.gameObject.SetActive(false);
			messageLabel.transform.localPosition = new Vector3(-118,0,0);
		}
	}
	
	void Update(){
		if(DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level){
			OnClickCloseButton();
		}
	}
	
	public void OnClickCloseButton(){
		this.gameObject.SetActive(false);
	}
}
