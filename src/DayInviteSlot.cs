/*
 * Shows one daily-invitation entry and handles taps on it. SetData sets the lock state, the
 * canUseNum icons, the background, the name and the description from the level's GameMode and
 * canUseNum. OnClickButton opens the level-ensure screen when the entry is unlocked and canUseNum
 * is above 0.
 */
using UnityEngine;

public class DayInviteSlot : MonoBehaviour {
    LevelData dayInviteData;

    public UISprite[] canUseNum;

    public UITexture bgTexture;
    public Texture[] textures;

    public UISprite nameSprite;
    public UILabel descriptLabel;
    public GameObject lockGameObject;
    public UILabel lockMessageLabel;

    bool isUnlock;

    public GameObject lockEffect;

    public void SetData(LevelData _dayInviteData, bool isNeedLockEffect)
    {
        dayInviteData = _dayInviteData;
        // The lock effect is only ever switched on here.
        if(isNeedLockEffect){            
            lockEffect.SetActive(true);
        }
        isUnlock = DayilyInvitationUnlockControl.getDayilyInvitationStateById(_dayInviteData.GameMode);
        // GameMode counts from 1 and indexes the unlock tables from 0; the message shows the
        // stored level plus 1.
        int index = dayInviteData.GameMode - 1;
		lockMessageLabel.text = string.Format(MyLocalization.getMessageByKey("UNLOCK_DAYILYINVITATION_NOTICE",Language.chinese),
            DayilyInvitationUnlockControl.UNLOCK_CHAPTERS[index],(DayilyInvitationUnlockControl.UNLOCK_LEVELS[index]+1));
        // lockGameObject is only hidden here, never shown.
        if(isUnlock){
            lockGameObject.SetActive(false);
        }

        // The first canUseNum icons get one sprite and the rest get the other: with three icons
        // and canUseNum 1, icon 0 differs from icons 1 and 2.
        for (int i = 0; i < canUseNum.Length; i++)
        {
            if (i < dayInviteData.canUseNum)
            {
                canUseNum[i].spriteName = "car_xuanguan3_cishu0";
            }
            else
            {
                canUseNum[i].spriteName = "car_xuanguan3_cishu1";
            }
        }
        // GameMode 1 to 3 picks texture GameMode - 1; any other value leaves the prefab's look.
        switch (dayInviteData.GameMode)
        {
            case 1:
                bgTexture.mainTexture = textures[0];
                nameSprite.spriteName = "car_xuanguan3_shangjiang";
                descriptLabel.text = MyLocalization.getMessageByKey("SHANGJINSAIDESCRIPT", Language.chinese);
                break;
            case 2:
                bgTexture.mainTexture = textures[1];
                nameSprite.spriteName = "car_xuanguan3_cheshang";
                descriptLabel.text = MyLocalization.getMessageByKey("GHOSTSAIDESCRIPT", Language.chinese);
                break;
            case 3:
                bgTexture.mainTexture = textures[2];
                nameSprite.spriteName = "car_xuanguan3_zhizaoshang";
                descriptLabel.text = MyLocalization.getMessageByKey("POLICESAIDESCRIPT", Language.chinese);
                break;
            default:
                break;
        }
    }

    public void OnClickButton()
    {
        if(!isUnlock){
            // A locked entry repeats the unlock message already on its label.
            GeneralUtil.GeneralNotice(lockMessageLabel.text,false);
            return;
        }
        // The count is only checked here, not lowered.
        if (dayInviteData.canUseNum > 0)
        {
            PlayerPrefs.SetFloat("MapLevel", 2);
            GameModeSelectManager.instance.ModeNum = 2;
            GameModeSelectManager.instance.CoinChallengeObj.SetActive(false);
            GameModeSelectManager.instance.levelEnsureObj.SetActive(true);
            GameModeSelectManager.instance.gameModeObjs[1] = GameModeSelectManager.instance.levelEnsureObj;
            GameModeSelectManager.instance.gameModeObjs[0] = GameModeSelectManager.instance.CoinChallengeObj;
            GameModeSelectManager.instance.levelEnsureObj.GetComponent<LevelEnsure>().SetEnsureData(0, dayInviteData);
        }
        else
        {
            GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("NOENOUGHCANUSENUM", Language.chinese),false);
        }
    }
}
