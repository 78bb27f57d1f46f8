/*
 * Failure panel for the car taken into the race, read from LevelEnsure._userCarData. Start spawns
 * that car's icon prefab under carIcon and shows its power as a whole number. Start also enables
 * the upgrade button only when the car is not locked. UpdateCarMessage raises the car's stone
 * level by one, saves it, counts a mission step and refreshes the power label and level-type
 * sprite. StrongCar hides this panel and the in-game game-over object and starts loading the main
 * screen.
 */
using UnityEngine;

public class GameOverFail : MonoBehaviour {
    public UILabel carPowerLabel;
    public UISprite carLevelTypeSprite;
    public GameObject carIcon;

    //car strong
    public UISprite tokenSprite;
    public UILabel priceLabel;
    public UISprite strongOrAdvence;
    private int currentStrongLevel;
    private UserCarData carData;
    private int carStrongPriceNum;
    public UISprite maxStrongSprite;
    public UIButton strongButton;
    private PartData partdata;
    private GameObject loadingObj;

    // Use this for initialization
    void Start()
    {
        carData = LevelEnsure._userCarData;
        // Cached here, and UpdateCarMessage increments this cached value rather than rereading the
        // car.
        currentStrongLevel = carData.stoneNumber;
        // The prefab path is built from the car name, so a name with no prefab under
        // Resources/CarIcon makes Load return null, and Instantiate then throws.
        GameObject _car = Resources.Load("CarIcon/"+carData.getCarDataMessage().carName) as GameObject;
        GameObject _carOBJ = (GameObject)Instantiate(_car);
        _carOBJ.transform.parent = carIcon.transform;
        _carOBJ.transform.localPosition = Vector3.zero;
        _carOBJ.transform.localScale = Vector3.one;

        if(carPowerLabel!=null){
            carPowerLabel.text = "战力:" + (int)carData.getComponentPower();
        }

        if (carData.isLocked) {
            strongButton.isEnabled = false;
        }else{
            strongButton.isEnabled = true;
        }

    }
    private void UpdateCarMessage(UserCarData _carData)
	{
        currentStrongLevel++;
        // The new level is written to both the car record and its car data message before saving,
        // e.g. 3 becomes 4 in both.
        _carData.stoneNumber = _carData.getCarDataMessage().stoneNumber = currentStrongLevel;
        _carData.saveUserCarDataMessage();

        //add mission count
        MissionHelper.UpdateMissionDataByMissionAttribute(new int[] { 10 }, new float[] { 1 });

        if (carPowerLabel != null)
        {
            carPowerLabel.text = "战力:" + (int)_carData.getComponentPower();
        }
        if(carLevelTypeSprite!=null){
            // Only the first character of carType picks the sprite, so an empty carType makes
            // Substring throw.
            carLevelTypeSprite.spriteName = "car_xuanche_dengji_" + _carData.getCarDataMessage().carType.Substring(0, 1);
        }

    }
    public void StrongCar()
    {

        // The global flag is set before the panel and game-over object are hidden and the loading
        // UI takes over.
        GeneralUtil.isFailStrongCar = true;
        this.gameObject.SetActive(false);
        GameInUI.instance.gameOverObj.SetActive(false);


        loadingObj = Instantiate(Resources.Load("Loading/LoadingUIRoot")) as GameObject;
        loadingObj.GetComponent<Loading>().SetSceneName("MainScreen");
        PlayerPrefs.SetInt("SceneOrder", 0);

    }
    private void SetCarData(UserCarData _userCarData)
	{
    }
}
