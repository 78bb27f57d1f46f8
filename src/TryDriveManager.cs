/*
 * Trial-drive dialog. OnSetTryDriveCarData stores a TryDrive PlayerPrefs flag and the car to try.
 * OnClickTryDrive makes that car the selected one, starts loading the current track's race scene,
 * then closes the dialog. Closing re-enables the current road and destroys the dialog; it shows
 * the max-nitro effect only if the nitro count is at least 1, the effect is off and no game-over
 * object is showing.
 */
using UnityEngine;

public class TryDriveManager : DialogParent {
    private UserCarData carData;
    private GameObject loadingObj;
	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnSetTryDriveCarData(UserCarData _carData) {
        PlayerPrefs.SetInt("TryDrive", 1);
        carData = _carData;
    }
    public void OnClickCloseButton() {
        if (GameInUI.instance != null&& !GameInUI.instance.maxNitroAccEffect.gameObject.activeSelf&&RoadInfo.g_currentRoad.GetPlayerNitroCnt()>=1.0f && !GameInUI.instance.gameOverObj.activeSelf)
        {
            GameInUI.instance.maxNitroAccEffect.gameObject.SetActive(true);
        }

        if (RoadInfo.g_currentRoad != null) {

            RoadInfo.g_currentRoad.RoadSetEnable(true);
        }
        Destroy(this.gameObject);
    }

    public void OnClickTryDrive() {
        GeneralUtil.isButtonClick = false;
        // Replaces the selected car with the one given to OnSetTryDriveCarData, which is null if
        // that was never called.
        LevelEnsure._userCarData = carData;
        loadingObj = Instantiate(Resources.Load("Loading/LoadingUIRoot")) as GameObject;

        // Track ids 1 to 6 map to fixed scene names; any other id leaves the new loading object
        // without a scene name.
        switch (LevelEnsure.levelData.trackId) {
            case 1:
                loadingObj.GetComponent<Loading>().SetSceneName("GameIn_Map1_LianYouChang");
                break;
            case 2:
                loadingObj.GetComponent<Loading>().SetSceneName("GameIn_Map2_HuangYuan");
                break;
            case 3:
                loadingObj.GetComponent<Loading>().SetSceneName("GameIn_Map3_KuangYeDuShi");
                break;
            case 4:
                loadingObj.GetComponent<Loading>().SetSceneName("GameIn_Map4_BaLi");
                break;
            case 5:
                loadingObj.GetComponent<Loading>().SetSceneName("GameIn_Map5_ZhongGuoFeng");
                break;
            case 6:
                loadingObj.GetComponent<Loading>().SetSceneName("GameIn_Map6_TaiHu");
                break;
            default:
                break;
        }
        // Closing afterwards re-enables the road and destroys this dialog while the loading object
        // keeps running.
        OnClickCloseButton();
    }
}
