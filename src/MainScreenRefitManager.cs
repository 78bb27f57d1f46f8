/*
 * Hosts the car refit screen. SetCarData takes the chosen car and the full car list, hands the car
 * to the first refit panel, and shows each arrow only if an unlocked car lies on that side of the
 * saved index. OnClickLeftButton and OnClickRightButton skip locked cars, save the new car id,
 * redraw the first panel and slide the car row by positioX for each step taken. The other handlers
 * open the part refit and part house panels and record them in MainScreenTopButtonManager's panel
 * slots.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 改进前  赛车问题
/// </summary>
public class MainScreenRefitManager : MonoBehaviour {

	/// <summary>
	/// Set in Start; MainScreenRefitFirstObj reaches partGetWayObj through it.
	/// </summary>
	public static MainScreenRefitManager instance;

	public GameObject partRefitObj;//赛车改进
	public GameObject refitFirstObj;//赛车改进第一界面
	public GameObject refitSecondObj;//零部件
	public GameObject singleComponentHouse;//零部件库
	public GameObject partHouseObj;//零部件库
	public GameObject partGetWayObj;//蓝图获得方式界面

	public UISprite strongOrAdvence;//高级碎片升星 or 空白
	public UISprite maxStrongSprite;//全瓶升星
	public UIButton oneButtonStrongMax;//一键升星
	public ParticleSystem strongParticle;//升星的动画
	public ParticleSystem adviceParticle;//升级特效
	//当前界面显示的车
	UserCarData userCarData;

	public UILabel carNameLabel;//车名
	int carStrongPriceNum;//升星价格
	public UILabel carStrongPrice;//升星价格
	public UISprite priceToken;//升星金额货币种类
	float currentStrongLevel;//当前几星下一颗星是开底板的

	public UISprite[] starSprite;//车等级

	public UISprite carType;//赛车类别
	public UISprite[] carTypeAddSprite;//加号

	public UILabel speedLabel;
	public UISlider speedSprite;
	public UILabel accLabel;
	public UISlider accSprite;
	public UILabel controlLabel;
	public UISlider controlSprite;
	public UILabel nitroLabel;
	public UISlider nitroSprite;
	public UILabel totalScore;//总战损
	public UISprite usualSprite;//蓝色碎片
	public UILabel usualSpriteNum;
	
	/// <summary>
	/// One step of the car row, taken as the local x distance between the first two car objects
	/// when SetCarData runs.
	/// </summary>
	float positioX;
	/// <summary>
	/// Index into userCarDataList of the car being shown, seeded from PlayerPrefs "CarId".
	/// </summary>
	int carOrder;
	public UIButton leftButton;
	public UIButton rightButton;

	List<UserCarData> userCarDataList = new List<UserCarData>();

	// Use this for initialization
	void Start () {
		instance = this;
	}

	public void OnClickPartRefitButton()
	{
		refitFirstObj.SetActive(false);
		partRefitObj.SetActive(true);
		MainScreenTopButtonManager.instance.panelNum = 2;
		MainScreenTopButtonManager.instance.panelObj[2] = partRefitObj;
		// The part refit panel receives the same car the first panel is showing.
		partRefitObj.GetComponent<MainScreenPartHouseManager>().SetUserCarData(userCarData);
	}

	//零部件库
	public void OnClickPartHouseButton()
	{
		partHouseObj.SetActive(true);

		MainScreenTopButtonManager.instance.panelNum = 3;
		MainScreenTopButtonManager.instance.panelObj[3] = partHouseObj;
		MainScreenPartHouseManager.instance.ToggleIsenable(true);
		MainScreenPartHouseManager.instance.OnClickAllToggle();
	}
	//装备零部件库--select
	public void OnClickEquipmentPartHouseButton()
	{
		partHouseObj.SetActive(true);

		MainScreenTopButtonManager.instance.panelNum = 3;
		MainScreenTopButtonManager.instance.panelObj[3] = partHouseObj;
	}
	
	public void OnClickGeneralTexture()
	{
	}
	
	public void OnClickSpecialTexture()
	{
	}
	
	private void GetTextureNum()
	{
		//碎片数量 消耗碎片是否足够
		int usual = 0;//通用碎片
		int special = 0;//专用碎片

		usualSpriteNum.text = usual.ToString();
	}


	public void SetCarData(UserCarData _userCarData,List<UserCarData> _userCarDataList)
	{
		// MainScreenSelectCar.instance.CarsObj must hold at least two objects here.
		positioX = MainScreenSelectCar.instance.CarsObj[0].transform.localPosition.x - MainScreenSelectCar.instance.CarsObj[1].transform.localPosition.x;

		userCarData = _userCarData;
		userCarDataList = _userCarDataList;
		//进入赛车改进界面   第一界面  
		refitFirstObj.SetActive(true);
		refitFirstObj.GetComponent<MainScreenRefitFirstObj>().OnSetRefitCarData(userCarData);

		// The stored "CarId" is used directly as a list index.
		carOrder = PlayerPrefs.GetInt("CarId",0);

		leftButton.gameObject.SetActive(true);
		rightButton.gameObject.SetActive(true);
		// The search walks back from the previous car, hiding the arrow while cars are locked and
		// showing it at the first unlocked one. With [unlocked, locked, current], index 1 hides it
		// and index 0 shows it again; at index 0 it is hidden outright.
		if(carOrder>0){//车辆数组没有越界
			for(int i = carOrder - 1;i>=0;i--){
				if(userCarDataList[i].isLocked){
					leftButton.gameObject.SetActive(false);
				}else{
					leftButton.gameObject.SetActive(true);
					break;
				}
			}
		}else{//车辆数组越界
			leftButton.gameObject.SetActive(false);
		}
		
		// The right arrow mirrors the left-arrow search on the cars after the current one.
		if(carOrder<userCarDataList.Count-1){//车辆数组没有越界 倒数第二个
			for(int i = carOrder + 1;i<userCarDataList.Count ;i++){
				if(userCarDataList[i].isLocked == true){
					rightButton.gameObject.SetActive(false);
				}else{
					rightButton.gameObject.SetActive(true);
					break;
				}
			}
		}else{//车辆数组越界
			rightButton.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// num counts every index passed, locked ones included; from index 3 with car 2 locked and car
	/// 1 unlocked, carOrder ends at 1, num at 2, and the row moves by -2*positioX.
	/// </summary>
	public void OnClickLeftButton(){
		int num = 0;

		//查看有没有下一个解锁  有就跳转 没有就不跳转
		carOrder --;
		num ++;
		for(int i = carOrder;i>=0;i--){
			if(userCarDataList[i].isLocked){
				carOrder --;
				num ++;
			}else{
				PlayerPrefs.SetInt("CarId",userCarDataList[carOrder].id);
				refitFirstObj.GetComponent<MainScreenRefitFirstObj>().OnSetRefitCarData(userCarDataList[carOrder]);
				MainScreenObjManager.instance.carsObj.transform.localPosition -= new Vector3(positioX*num,0f,0f);
				break;
			}
		}

		// The left arrow is recomputed for the new position, and the right arrow is turned back on
		// because a car was just left on that side.
		if(carOrder>0){//车辆数组没有越界
			for(int i = carOrder - 1;i>=0;i--){
				if(userCarDataList[i].isLocked){
					leftButton.gameObject.SetActive(false);
				}else{
					leftButton.gameObject.SetActive(true);
					if(!rightButton.gameObject.activeSelf){
						rightButton.gameObject.SetActive(true);
					}
					break;
				}
			}
		}else{//车辆数组越界
			leftButton.gameObject.SetActive(false);
			rightButton.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// num mirrors the left move; skipping one locked car to land two steps right moves the row by
	/// +2*positioX.
	/// </summary>
	public void OnClickRightButton(){
		int num=0;
		//查看有没有下一个解锁  有就跳转 没有就不跳转
		carOrder ++;
		num ++;
		for(int i = carOrder;i<userCarDataList.Count ;i++){
			if(userCarDataList[i].isLocked == true){
				carOrder ++;
				num ++;
			}else{
				PlayerPrefs.SetInt("CarId",userCarDataList[carOrder].id);
				refitFirstObj.GetComponent<MainScreenRefitFirstObj>().OnSetRefitCarData(userCarDataList[carOrder]);
				MainScreenObjManager.instance.carsObj.transform.localPosition += new Vector3(positioX*num,0f,0f);
				if(!leftButton.gameObject.activeSelf){
					leftButton.gameObject.SetActive(true);
				}
				break;
			}
		}

		// The right arrow is recomputed for the new position; at the last index it hides and the
		// left arrow is shown.
		if(carOrder<userCarDataList.Count-1){//车辆数组没有越界 倒数第二个
			for(int i = carOrder + 1;i<userCarDataList.Count ;i++){
				if(userCarDataList[i].isLocked == true){
					rightButton.gameObject.SetActive(false);
				}else{
					rightButton.gameObject.SetActive(true);
					break;
				}
			}
		}else{//车辆数组越界
			rightButton.gameObject.SetActive(false);
			leftButton.gameObject.SetActive(true);
		}
	}
}
