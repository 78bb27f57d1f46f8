/*
 * Shows a toast message by setting the text of the UILabel assigned to toastLabel.
 */
using UnityEngine;

public class PushToastUtil : MonoBehaviour {

	//消息提示
	public UILabel toastLabel;

	//消息提示
	public void PushToastMessage(string str){
		toastLabel.text = str;
	}
}
