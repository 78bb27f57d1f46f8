/*
 * Each enabled dialog increments the shared GeneralUtil.dialog_Level and keeps that depth;
 * disabling decrements it, clamped at zero.
 */
using UnityEngine;

public class DialogParent : MonoBehaviour {
	public int currentDialog_Level;

	public void OnEnable(){
		GeneralUtil.dialog_Level ++;
		currentDialog_Level = GeneralUtil.dialog_Level;
	}

	void OnDisable(){
		GeneralUtil.dialog_Level--;
		if(GeneralUtil.dialog_Level<0){
			GeneralUtil.dialog_Level = 0;
		}
	}
}
