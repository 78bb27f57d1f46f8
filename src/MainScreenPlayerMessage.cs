/*
 * Fills and runs the player info dialog. On each enable it reloads user data into its own
 * UserHelper, then sets the ID line, the experience bar, the level digits and the rank badges by
 * level range. A team name edit is written through MainScreenTopDataManager's shared UserHelper
 * and sent to the server. A physical key press or the close button hides the dialog.
 */
using System;
using UnityEngine;

public class MainScreenPlayerMessage : DialogParent {
    public static MainScreenPlayerMessage instance;
    public UISprite[] playerLevelSprite;
    int playerlevel;
    public UISprite goldCard;
    public UISprite bgCard;
    public UISprite carTeamLevelSprite;
    public UILabel expLabel;
    public UISprite expSprite;
    public UIInput carTeamNameInput;
    public UILabel carTeamNameLabel;
    public UILabel idLabel;
    public UIButton getIdButton;

    /// <summary>
    /// A private UserHelper, reloaded by initUserMessage on each enable; name edits go through the
    /// shared one instead.
    /// </summary>
    UserHelper userHelper = new UserHelper();

    void OnEnable() {
        instance = this;
        base.OnEnable();

        userHelper.initUserMessage();
        UpdatePlayerID();
        this.playerlevel = userHelper.playerLevel;
        // Progress is shown against the needGrade of the next level. Example: 300 exp toward 1200
        // gives "300/1200" and a ratio of 0.25, which makes the bar 139 wide out of 558; a ratio
        // of 0 hides the bar.
        expLabel.text = userHelper.currentExp + "/" + CarTeamGradeData.getCarTeamGradeDataByLevelNumber(playerlevel + 1).needGrade;
        float expSpriteLongh = (float)userHelper.currentExp / (float)(CarTeamGradeData.getCarTeamGradeDataByLevelNumber(playerlevel + 1).needGrade);
        if(expSpriteLongh == 0) {
            expSprite.gameObject.SetActive(false);
        }
        else {
            expSprite.gameObject.SetActive(true);
            expSprite.SetDimensions((int)(558 * expSpriteLongh), 64);
        }

        carTeamNameLabel.text = userHelper.carTeamName;


        // playerlevel / 100 == 1 covers 100 to 199 with three digits spaced 40 apart, e.g. 125
        // gives 1, 2, 5. Levels 10 to 99 show two digits at ±20, and levels below 10 show one
        // centered digit.
        if(playerlevel / 100 == 1) {
            playerLevelSprite[0].gameObject.SetActive(true);
            playerLevelSprite[0].transform.localPosition = new Vector3(-40, 12.4f, 0f);
            playerLevelSprite[0].spriteName = "car_tanchuang_dengji_jinshu" + playerlevel / 100;
            playerLevelSprite[1].gameObject.SetActive(true);
            playerLevelSprite[1].transform.localPosition = new Vector3(0, 12.4f, 0f);
            playerLevelSprite[1].spriteName = "car_tanchuang_dengji_jinshu" + playerlevel % 100 / 10;
            playerLevelSprite[2].gameObject.SetActive(true);
            playerLevelSprite[2].transform.localPosition = new Vector3(40, 12.4f, 0f);
            playerLevelSprite[2].spriteName = "car_tanchuang_dengji_jinshu" + (playerlevel % 100) % 10;
        }
        else
        if(playerlevel / 10 >= 1) {
            playerLevelSprite[0].gameObject.SetActive(true);
            playerLevelSprite[0].transform.localPosition = new Vector3(-20, 12.4f, 0f);
            playerLevelSprite[0].spriteName = "car_tanchuang_dengji_jinshu" + playerlevel / 10;
            playerLevelSprite[1].gameObject.SetActive(true);
            playerLevelSprite[1].transform.localPosition = new Vector3(20, 12.4f, 0f);
            playerLevelSprite[1].spriteName = "car_tanchuang_dengji_jinshu" + playerlevel % 10;
            playerLevelSprite[2].gameObject.SetActive(false);
        }
        else {

            playerLevelSprite[0].gameObject.SetActive(true);
            playerLevelSprite[0].transform.localPosition = new Vector3(0, 12.4f, 0f);
            playerLevelSprite[0].spriteName = "car_tanchuang_dengji_jinshu" + playerlevel;
            playerLevelSprite[1].gameObject.SetActive(false);
            playerLevelSprite[2].gameObject.SetActive(false);
        }

        // Badges follow the level ranges 1-4, 5-14, 15-24, 25-49, 50-74 and 75-100; a level
        // outside them leaves the sprites as they were.
        if(playerlevel <= 4 && playerlevel >= 1) {
            goldCard.spriteName = "car_tanchuang_dengji_pai0";
            carTeamLevelSprite.spriteName = "car_tanchuang_xinxiu";
            bgCard.gameObject.SetActive(true);
            bgCard.spriteName = "car_tanchuang_dengjikuang0";
        }
        else
        if(playerlevel <= 14 && playerlevel >= 5) {
            goldCard.spriteName = "car_tanchuang_dengji_pai0";
            carTeamLevelSprite.spriteName = "car_tanchuang_zhongji";
            bgCard.gameObject.SetActive(true);
            bgCard.spriteName = "car_tanchuang_dengjikuang1";
        }
        else
        if(playerlevel <= 24 && playerlevel >= 15) {
            goldCard.spriteName = "car_tanchuang_dengji_pai1";
            carTeamLevelSprite.spriteName = "car_tanchuang_jingyi";
            bgCard.gameObject.SetActive(true);
            bgCard.spriteName = "car_tanchuang_dengjikuang2";
        }
        else
        if(playerlevel <= 49 && playerlevel >= 25) {
            goldCard.spriteName = "car_tanchuang_dengji_pai1";
            carTeamLevelSprite.spriteName = "car_tanchuang_zhuanye";
            bgCard.gameObject.SetActive(true);
            bgCard.spriteName = "car_tanchuang_dengjikuang0";
        }
        else
        if(playerlevel >= 50 && playerlevel <= 74) {
            goldCard.spriteName = "car_tanchuang_dengji_pai2";
            carTeamLevelSprite.spriteName = "car_tanchuang_dashi";
            bgCard.gameObject.SetActive(true);
            bgCard.spriteName = "car_tanchuang_dengjikuang1";
        }
        else
        if(playerlevel <= 100 && playerlevel >= 75) {
            goldCard.spriteName = "car_tanchuang_dengji_pai2";
            carTeamLevelSprite.spriteName = "car_tanchuang_chuanqi";
            bgCard.gameObject.SetActive(true);
            bgCard.spriteName = "car_tanchuang_dengjikuang2";
        }
    }

    public void UpdatePlayerID() {
        // An empty server ID shows the button for getting one; otherwise the ID is printed and the
        // button hidden.
        if(ParamsUtil.getUserServerId().Equals(string.Empty)) {
            idLabel.text = string.Empty;
            getIdButton.gameObject.SetActive(true);
        }
        else {
            idLabel.text = ("ID:" + ParamsUtil.getUserServerId());
            getIdButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// An empty input changes nothing, but MainScreenObjs[4] is deactivated either way.
    /// </summary>
    public void OnClickTeamNameEnsure() {
        if(carTeamNameInput.value != string.Empty) {
            // The new name goes to this label, the top bar label and the shared UserHelper, which
            // is saved before the server update.
            carTeamNameLabel.text = carTeamNameInput.value;
            MainScreenTopDataManager.instance.playerName.text = carTeamNameInput.value;
            MainScreenTopDataManager.instance.userHelper.carTeamName = carTeamNameInput.value;
            MainScreenTopDataManager.instance.userHelper.saveUserMessage(false);
            ServerMidRequestControl.updateTeamName(carTeamNameLabel.text);
        }
        MainScreenTopDataManager.instance.MainScreenObjs[4].SetActive(false);
    }

    void Update() {
        // Reacts only when this dialog's level matches GeneralUtil.dialog_Level, so the key closes
        // only the current dialog.
        if(DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level) {
            this.OnClickCloseButton();
        }
    }

    public void OnClickCloseButton() {
        // Re-enables the effect camera on MainScreenTopButtonManager if it is set, before hiding
        // this dialog.
        if(MainScreenTopButtonManager.instance.effectCamera != null) {
            MainScreenTopButtonManager.instance.effectCamera.SetActive(true);
        }
        this.gameObject.SetActive(false);
    }

    public void OnClickGetPlayerID() {
        // Shows the loading overlay before the login call.
        GeneralUtil.OpenLoading();
        ToolsUtil.loginCYRIRA(false);
    }

}
