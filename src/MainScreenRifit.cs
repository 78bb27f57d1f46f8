/*
 * Runs four upgrade tracks (engine, drive, tire, nitrogen), each with a level from 1 to 5 kept in
 * PlayerPrefs and shown as a slider at level*0.2 and as sprites named with the level appended. A
 * click raises a level below 5 if the gold balance covers the price parsed from that track's
 * label; otherwise it spawns a no-coin prefab for 0.4 seconds and leaves the level unchanged. Once
 * all four reach 5 and the flag is empty, Update reveals zhuanjiaSprite. OnClickZhuanJia then
 * stores the flag, resets all four levels to 1 and swaps in the car editor button.
 */
using UnityEngine;

public class MainScreenRifit : MonoBehaviour {
	public UISlider engineSlider;//发动机slider
	public UISlider driveSlider;//传动系统slider
	public UISlider tireSlider;//ios轮胎slider
	public UISlider nitrogenSlider;//ios氮气slider

	public UISprite zhuanjiaSprite;
	public UISprite carEditorButton;
	public GameObject carEditorObj;

	int engineLevel=1;//发动机等级
	public UISprite engineSprite;//发动机切图
	public UISprite engineLevelSprite;//发动机等级切图
	public UILabel engineCoinLabel;//发动机Label

	int driveLevel=1;//传动系统等级
	public UISprite driveSprite;//传动系统切图
	public UISprite driveLevelSprite;//传动系统等级切图
	public UILabel driveCoinLabel;//传动系统Label

	int tireLevel=1;//轮胎等级
	public UISprite tireSprite;//轮胎切图
	public UISprite tireLevelSprite;//轮胎等级切图
	public UILabel tireCoinLabel;//轮胎Label

	int NitrogenLevel=1;//ios氮气等级
	public UISprite NitrogenSprite;//ios氮气切图
	public UISprite NitrogenLevelSprite;//ios氮气等级切图
	public UILabel NitrogenCoinLabel;//ios氮气Label

	bool isZhuanJiaGaiZao;
	GameObject noCoinObj;

	void Start () {
		// A flag stored by an earlier OnClickZhuanJia shows the car editor button as soon as the
		// screen starts.
		if(PlayerPrefs.GetString("isZhuanJiaGaiZao")=="true"){

			zhuanjiaSprite.gameObject.SetActive(false);
			carEditorButton.gameObject.SetActive(true);
		}
		ReStart();
	}
	/// <summary>
	/// Each level defaults to 1 when its key is missing; level 1 gives a slider of 0.2 and level 5
	/// gives 1.0, and level 3 gives sprite "car_qianghua_yinqing3".
	/// </summary>
	public void ReStart(){

		engineLevel = PlayerPrefs.GetInt("carEngineLevel",1);
		engineSlider.value=engineLevel*0.2f;
		engineSprite.spriteName = "car_qianghua_yinqing"+engineLevel;
		engineLevelSprite.spriteName="car_qianghua_shuzi"+engineLevel;
		driveLevel = PlayerPrefs.GetInt("carDriveLevel",1);
		driveSlider.value=driveLevel*0.2f;
		driveSprite.spriteName = "car_qianghua_chuandong"+driveLevel;		
		driveLevelSprite.spriteName="car_qianghua_shuzi"+driveLevel;

		tireLevel = PlayerPrefs.GetInt("carTireLevel",1);
		tireSlider.value=tireLevel*0.2f;
		tireSprite.spriteName = "car_qianghua_luntai"+tireLevel;		
		tireLevelSprite.spriteName="car_qianghua_shuzi"+tireLevel;

		NitrogenLevel = PlayerPrefs.GetInt("carNitrogenLevel",1);
		nitrogenSlider.value=NitrogenLevel*0.2f;
		NitrogenSprite.spriteName = "car_qianghua_qiping"+NitrogenLevel;		
		NitrogenLevelSprite.spriteName="car_qianghua_shuzi"+NitrogenLevel;
	}
	void Update () {
		// Checked every frame; GetString returns an empty string for a missing key, so this holds
		// until OnClickZhuanJia stores "true".
		if (engineLevel == 5 && driveLevel == 5 && tireLevel == 5 && NitrogenLevel == 5 && PlayerPrefs.GetString("isZhuanJiaGaiZao") == string.Empty) {
			zhuanjiaSprite.gameObject.SetActive(true);
		}
	}

	public void OnClickEngineButton(){
		// The level is raised before the gold check and lowered again on failure, so nothing is
		// saved or redrawn unless the price was paid; the label text must parse as an int or
		// int.Parse throws.
		if (engineLevel < 5) {
			engineLevel++;
			if(MainScreenTopDataManager.instance.userHelper.goldNumber>=int.Parse(engineCoinLabel.text)){
				MainScreenTopDataManager.instance.UpDateCoinLabel(-int.Parse(engineCoinLabel.text),true);
			}else{
				// A new prefab is loaded on each failed attempt and handed to NoCoinObjInactived
				// for delayed removal.
				noCoinObj = (GameObject)Instantiate(Resources.Load ("NoCoinPrefab/NoCoinObj")) as GameObject;
				NoCoinObjInactived();
				engineLevel--;
				return;
			}

			// The level is saved before the widgets change, so ReStart later shows the same level.
			PlayerPrefs.SetInt("carEngineLevel",engineLevel);
			engineSlider.value = engineLevel*0.2f;
			engineSprite.spriteName = "car_qianghua_yinqing"+engineLevel;
			engineLevelSprite.spriteName= "car_qianghua_shuzi"+engineLevel;
		}
	}
	/// <summary>
	/// Same pay-then-save pattern as the engine, using the drive label and key.
	/// </summary>
	public void OnClickDriveButton(){
		if (driveLevel < 5) {
			driveLevel++;
			if(MainScreenTopDataManager.instance.userHelper.goldNumber>=int.Parse(driveCoinLabel.text)){
				MainScreenTopDataManager.instance.UpDateCoinLabel(-int.Parse(driveCoinLabel.text),true);
			}else{
				noCoinObj = (GameObject)Instantiate(Resources.Load ("NoCoinPrefab/NoCoinObj")) as GameObject;
				NoCoinObjInactived();
				driveLevel--;
				return;
			}
			PlayerPrefs.SetInt("carDriveLevel",driveLevel);
			driveSlider.value=driveLevel*0.2f;
			driveSprite.spriteName = "car_qianghua_chuandong"+driveLevel;
			driveLevelSprite.spriteName= "car_qianghua_shuzi"+driveLevel;
		}
	}
	/// <summary>
	/// Same pattern for the tire track.
	/// </summary>
	public void OnClickTireButton(){
		if (tireLevel < 5) {
			tireLevel++;
			if(MainScreenTopDataManager.instance.userHelper.goldNumber>=int.Parse(tireCoinLabel.text)){
				MainScreenTopDataManager.instance.UpDateCoinLabel(-int.Parse(tireCoinLabel.text),true);
			}else{
				noCoinObj = (GameObject)Instantiate(Resources.Load ("NoCoinPrefab/NoCoinObj")) as GameObject;
				NoCoinObjInactived();
				tireLevel--;
				return;
			}
			PlayerPrefs.SetInt("carTireLevel",tireLevel);
			tireSlider.value=tireLevel*0.2f;
			tireSprite.spriteName = "car_qianghua_luntai"+tireLevel;
			tireLevelSprite.spriteName= "car_qianghua_shuzi"+tireLevel;
		}
	}
	/// <summary>
	/// Same pattern for the nitrogen track.
	/// </summary>
	public void OnClickNitrogenButton(){
		if (NitrogenLevel < 5) {
			NitrogenLevel++;
			if(MainScreenTopDataManager.instance.userHelper.goldNumber>=int.Parse(NitrogenCoinLabel.text)){
				MainScreenTopDataManager.instance.UpDateCoinLabel(-int.Parse(NitrogenCoinLabel.text),true);
			}else{
				noCoinObj = (GameObject)Instantiate(Resources.Load ("NoCoinPrefab/NoCoinObj")) as GameObject;
				NoCoinObjInactived();
				NitrogenLevel--;
				return;
			}
			PlayerPrefs.SetInt("carNitrogenLevel",NitrogenLevel);
			nitrogenSlider.value=NitrogenLevel*0.2f;
			NitrogenSprite.spriteName = "car_qianghua_qiping"+NitrogenLevel;
			NitrogenLevelSprite.spriteName= "car_qianghua_shuzi"+NitrogenLevel;
		}
	}

	public void OnClickZhuanJia(){
		MainScreenTopButtonManager.instance.panelNum = 3;
		PlayerPrefs.SetString("isZhuanJiaGaiZao","true");

		zhuanjiaSprite.gameObject.SetActive(false);
		carEditorButton.gameObject.SetActive(true);

		// Deleting the four keys makes ReStart fall back to level 1 on every track.
		PlayerPrefs.DeleteKey("carEngineLevel");
		PlayerPrefs.DeleteKey("carDriveLevel");
		PlayerPrefs.DeleteKey("carTireLevel");
		PlayerPrefs.DeleteKey("carNitrogenLevel");
		ReStart();
	}

	public void OnClickCarEditorButton(){
		MainScreenTopButtonManager.instance.panelNum = 3;

		carEditorObj.SetActive(true);
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Only the most recent no-coin object is referenced, and it is destroyed 0.4 seconds later.
	/// </summary>
	void NoCoinObjInactived(){
		Destroy(noCoinObj,0.4f);
	}
}
