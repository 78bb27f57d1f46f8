/*
 * Fills one mission row from a MissionData: description, progress text and bar, a state icon, and
 * reward icons whose amounts are drawn with one digit sprite per character. SetData must be called
 * before OnClickGetMissionButton. That method grants the rewards through MainScreenTopDataManager,
 * records an event, marks the mission FINSH, saves it through MissionHelper and asks
 * MainScreenMissionManager to refresh its tab markers.
 */
using UnityEngine;

public class MainScreenMissionSlot : MonoBehaviour
{
	public static MainScreenMissionSlot instance;
	public UILabel missionDescript;
	MissionData missionData;
	int missionState;
	public GameObject[] missionStateSprites;
	public UISprite[] rewardTypeSprites;
	public UISprite[] rewardCoinNumSprites;
	public UISprite[] rewardDiamonNumSprites;
	int coinNum;
	int diamonNum;
	int _missionTotalLength;
	int _getMissionLength;
	public UILabel missionLengthLabel;
	public UISprite missionCurrentSprite;
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	public void SetData (MissionData _missiongData)
	{
		missionData = _missiongData;	
		SetMissionSlotMessage ();
	}

	void SetMissionSlotMessage ()
	{
		// Every "x" in the description becomes the target count. For attribute 16 this is redone
		// below using units of 万.
		string des = missionData.missionDescript.Replace ("x", missionData.targetNum.ToString ());
		missionState = missionData.missionState;
		_missionTotalLength = missionData.missionTotalLength;
		_getMissionLength = missionData.getMissionLength;
		if (missionData.missionattribute == 16) {
			// Counts are shown in units of 万 (ten thousand), so a current count of 25000 against a
			// target of 50000 reads "2.5万/5万". The target is divided as an integer, so a target of
			// 55000 shows as 5万.
			missionLengthLabel.text = (missionData.currentTargetNum / 10000f).ToString ("0.0") + "万/" + (missionData.targetNum / 10000).ToString () + "万";
			des = missionData.missionDescript.Replace ("x", (missionData.targetNum / 10000).ToString () + "万");
		} else {
			missionLengthLabel.text = ((int)(missionData.currentTargetNum)).ToString () + "/" + missionData.targetNum.ToString ();
		}
		if (missionData.currentTargetNum != 0) {
       		missionCurrentSprite.gameObject.SetActive (true);			
       		// Bar width is the configured full width times current over target. Multiplying first
       		// keeps precision under integer division: 226 * 3 / 10 = 67.
       		missionCurrentSprite.SetDimensions (GeneralConfig.missionCurrentSprietWidth * (int)(missionData.currentTargetNum) / missionData.targetNum, 38);//226
		} else {
			missionCurrentSprite.gameObject.SetActive (false);	
		}
		missionDescript.text = des;
		// All state icons are hidden first so the row shows only the icon that matches the current
		// state.
		MissionStateSpriteEnabled ();
		switch (missionState) {
		case GeneralData.STATE_DOING:
			missionStateSprites [0].SetActive (true);
			break;
		case GeneralData.STATE_DONE:
			missionStateSprites [1].SetActive (true);
			break;
		case GeneralData.STATE_FINSH:
			missionStateSprites [2].SetActive (true);
			break;
		}
		int[] rewardType = missionData.rewardType;
		int[] rewardNum = missionData.rewardNum;
		for (int i=0; i<rewardType.Length; i++) {
			// Reward type 2 hides that reward icon and sets the other reward icon's local y to 0.
			if (rewardType [i] != 2) {
				rewardTypeSprites [i].gameObject.SetActive (true);
				int num = rewardNum [i];
				char[] chars = num.ToString ().ToCharArray ();
				if (rewardType [i] == 100003) {
					rewardTypeSprites [i].spriteName = "car_xuanche_jinbi";
					// Digit sprites are shown or hidden only when the amount has fewer digits than
					// there are sprites. For example, 350 with five sprites shows the first three
					// and hides two. Each digit uses sprite "car_tanchuang_shu" plus that digit
					// character.
					if (chars.Length < rewardCoinNumSprites.Length) {
						for (int j=0; j<rewardCoinNumSprites.Length; j++) {
							if (j < chars.Length) {
								rewardCoinNumSprites [j].gameObject.SetActive (true);
							} else {
								rewardCoinNumSprites [j].gameObject.SetActive (false);
							}
						}
					}
					for (int j=0; j<chars.Length; j++) {
						rewardCoinNumSprites [j].spriteName = "car_tanchuang_shu" + chars [j];
					}
				} else if (rewardType [i] == 100002) {
					rewardTypeSprites [i].spriteName = "car_xuanche_zuanshi";
					if (chars.Length < rewardDiamonNumSprites.Length) {
						for (int j=0; j<rewardDiamonNumSprites.Length; j++) {
							if (j < chars.Length) {
								rewardDiamonNumSprites [j].gameObject.SetActive (true);
							} else {
								rewardDiamonNumSprites [j].gameObject.SetActive (false);
							}
						}
					}
					for (int j=0; j<chars.Length; j++) {
						rewardDiamonNumSprites [j].spriteName = "car_tanchuang_shu" + chars [j];
					}
				}
			} else {
				rewardTypeSprites [i].gameObject.SetActive (false);
				if (i == 0) {
					Vector3 vec = rewardTypeSprites [1].gameObject.transform.localPosition;
					rewardTypeSprites [1].gameObject.transform.localPosition = new Vector3 (vec.x, 0f, vec.z);
				} else {
					Vector3 vec = rewardTypeSprites [0].gameObject.transform.localPosition;
					rewardTypeSprites [0].gameObject.transform.localPosition = new Vector3 (vec.x, 0f, vec.z);
				}
			}
		}
	}

	void MissionStateSpriteEnabled ()
	{
		for (int i=0; i<missionStateSprites.Length; i++) {
			missionStateSprites [i].SetActive (false);
		}
	}

	public void OnClickGetMissionButton ()
	{
		for (int i=0; i<missionData.rewardType.Length; i++) {
			switch (missionData.rewardType [i]) {
			case 100003:
				MainScreenTopDataManager.instance.UpDateCoinLabel (missionData.rewardNum [i], true);
				break;
			case 100002:
				MainScreenTopDataManager.instance.UpDateDiamonLabel (missionData.rewardNum [i],HowGotMoney.Task_reward);
				break;
			}
		}
		// The analytics event name depends on the mission type, and the event carries the mission
		// id.
		switch (missionData.missionType) {
		case GeneralData.MISSION_TYPE_DAY:
			ToolsUtil.userEvent("9", "complete_daily_mission_count",missionData.id.ToString(),"0");
			break;
		case GeneralData.MISSION_TYPE_ACHIEVEMENT:
			ToolsUtil.userEvent("9", "complete_achievement_count",missionData.id.ToString(),"0");
			break;
		case GeneralData.MISSION_TYPE_ACTIVE:
			ToolsUtil.userEvent("9", "complete_activity_count",missionData.id.ToString(),"0");
			break;
		}
		// With no follow-up mission, the row just swaps its DONE icon for the FINSH icon.
		// Otherwise the row is redrawn from the data that MissionHelper.updateMissionData returns.
		if (missionData.nextMissionId == 0) {
			missionStateSprites [1].SetActive (false);
			missionStateSprites [2].SetActive (true);
			missionData.missionState = GeneralData.STATE_FINSH;
			missionData	= MissionHelper.updateMissionData (missionData);
		} else {
			missionData.missionState = GeneralData.STATE_FINSH;
			missionData = MissionHelper.updateMissionData (missionData);
			SetData (missionData);
		}
		MainScreenMissionManager.instance.UpdateMissionStateRedSprite ();
	}
}
