/*
 * Enums for kart objects: the skid states, and the objCmd command codes that the road items and
 * other code pass to RunCommand.
 */
using UnityEngine;



public enum SkidState { 
	SKID_NONE=0,
	SKID_ACCUMULATE_LEFT,
	SKID_ACCUMULATE_RIGHT 
}

public enum objCmd
{
	Cmd_GetDmgHP = 0,
	Cmd_IncCoin,
	Cmd_SuperNitro,	//setNitro==true;AddNitro=0.2;
	Cmd_IncNitro,	//setNitro==false; nitro.Add(fValueNitro);
	Cmd_IncAccelerator,	// fValue; nitro.Add(0.2);
	Cmd_OnRaceStart,
	Cmd_OnRaceOver,
	Cmd_ContactAdjSpeed,
	Cmd_OnNpcReset,
	
	Cmd_SetCtrlMod,
	Cmd_UpdateAudioCfg,
	Cmd_OnEnable,
	Cmd_CrossCheckPt,
	Cmd_ActivePolice,
	Cmd_PlayerCloseEnd,
	Cmd_BonusPoint,
	Cmd_BonusTime,
	Cmd_IncDiamond,
	Cmd_RaceItemVAD,
	Cmd_UpdateNpcTips,
}
