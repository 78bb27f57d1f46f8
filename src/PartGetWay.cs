/*
 * Fills the part detail panel. OnSetPartGetWayMessage shows a part's name, description, icon and
 * star sprites, and builds one acquisition entry per chapter level under a grid. The other
 * handlers move to the trading hall, open the type 14 package, or start a blueprint purchase whose
 * result comes back to BuyPartResult by name.
 */
using UnityEngine;

public class PartGetWay : UnityEngine.MonoBehaviour {
	
	public UILabel partNameLabel;
	private PartData partData;
	public UILabel descriptLabel;
	/// <summary>
	/// The prefab is loaded from Resources on first use and reused on later calls.
	/// </summary>
	private GameObject partGetWayObj;
	private GameObject partGetWayObjClon;
	public UIGrid gerWayGrid;
	public UISprite partSprite;
	public UISprite[] starSprites;

	public UIButton getBlueTextureButton;
	
	/// <summary>
	/// Count of parts still needed; zero or less hides the blueprint button.
	/// </summary>
	private int needNum;

	public void OnSetPartGetWayMessage(PartData _partData,int _needNum){
		if(partGetWayObj==null){
			partGetWayObj=Resources.Load("MainScreenPrefabs/MainScreenPartGetWay/PartGetWayObj") as GameObject;
		}
		if(gerWayGrid.transform.childCount>0){
			// Destroy is deferred to the end of the frame, so childCount stays fixed while this
			// loop walks every old entry.
			for(int i=0;i<gerWayGrid.transform.childCount;i++){
					Destroy(gerWayGrid.transform.GetChild(i).gameObject);
			}
		}
		partData=_partData;
		needNum = _needNum;
		if(needNum<=0){
			getBlueTextureButton.gameObject.SetActive(false);
		}else{
			getBlueTextureButton.gameObject.SetActive(true);
		}
		partNameLabel.text=partData.partName;
		descriptLabel.text=partData.partDescript;

		
		partSprite.spriteName=GeneralUtil.partTypeName(partData);
		
		// All stars are hidden first so each level shows only its own subset.
		for(int i=0;i<starSprites.Length;i++){
			starSprites[i].gameObject.SetActive(false);
		}
		string starName=string.Empty;
		switch(partData.partStarLevel){
		// Each level shows a fixed set of indices: level 1 shows index 2, level 2 shows 1 and 2,
		// level 3 shows 1 to Length-2, level 4 shows 0 to Length-2, and level 5 shows all. With
		// five sprites, level 3 shows 1 to 3.
		case 1:
			starName="car_gaizhuang_xing1";
			starSprites[2].spriteName=starName;
			starSprites[2].gameObject.SetActive(true);
			break;
		case 2:
			starName="car_gaizhuang_xing2";
			for(int i=1;i<3;i++){
				starSprites[i].spriteName=starName;
				starSprites[i].gameObject.SetActive(true);
			}
			// Levels 2 and 4 also tilt the stars' shared parent 4 degrees about z.
			starSprites[1].transform.parent.localEulerAngles= new Vector3(0,0,4);
			break;
		case 3:
			starName="car_gaizhuang_xing3";
			for(int i=1;i<starSprites.Length-1;i++){
				starSprites[i].spriteName=starName;
				starSprites[i].gameObject.SetActive(true);
			}
			break;
		case 4:
			starName="car_gaizhuang_xing4";
			for(int i=0;i<starSprites.Length-1;i++){
				starSprites[i].spriteName=starName;
				starSprites[i].gameObject.SetActive(true);
			}
			starSprites[1].transform.parent.localEulerAngles= new Vector3(0,0,4);
			break;
		case 5:
			starName="car_gaizhuang_xing5";
			for(int i=0;i<starSprites.Length;i++){
				starSprites[i].spriteName=starName;
				starSprites[i].gameObject.SetActive(true);
			}
			break;
		default:
			starName="car_gaizhuang_xing1";
			break;
		}
		// Each clone is named with its index and given that index, so entry i describes
		// partGetChapterLevels[i].
		for(int i=0;i<partData.partGetChapterLevels.Length;i++){
			partGetWayObjClon=Instantiate(partGetWayObj) as GameObject;
			partGetWayObjClon.transform.parent=gerWayGrid.transform;
			partGetWayObjClon.transform.localPosition=Vector3.zero;
			partGetWayObjClon.transform.localScale=Vector3.one;
			partGetWayObjClon.name = partGetWayObj.name+i;
			partGetWayObjClon.GetComponent<MainScreenPartGetWay>().SetGetWay(partData,i);
		}
		gerWayGrid.enabled=true;
	}

	//关闭按钮回调函数
	public void OnClickCloseButton(){
		if(MainScreenTopButtonManager.instance!=null){
			MainScreenTopButtonManager.instance.OnClickBackButton();
		}
	}
	/// <summary>
	/// 每日组件礼包按钮点击
	/// </summary>
	public void ComponentGiftButton(){
			GeneralUtil.GetBigPackage(14);
	}
	
	/// <summary>
	/// 跳转到贸易行
	/// </summary>
	public void OnClickTradingHall(){
		if(MainScreenRefitManager.instance!=null){
			MainScreenRefitManager.instance.partGetWayObj.SetActive(false);
			// panelObj is used as a stack indexed by panelNum: the part panel stays in the current
			// slot, and the trading hall is pushed into the next one.
			MainScreenTopButtonManager.instance.panelObj[MainScreenTopButtonManager.instance.panelNum]=MainScreenRefitManager.instance.partGetWayObj;
			MainScreenTopButtonManager.instance.tradingHall.SetActive(true);
			GameObject wharfObj=MainScreenTopButtonManager.instance.tradingHall.transform.FindChild("Wharf/WharfFirstObject").gameObject;
			wharfObj.SetActive(true);
			MainScreenTopButtonManager.instance.panelNum++;
			MainScreenTopButtonManager.instance.panelObj[MainScreenTopButtonManager.instance.panelNum]=MainScreenTopButtonManager.instance.tradingHall;
		}
	}
	/// <summary>
	/// 获得蓝图点击
	/// </summary>
	public void OnClickGetBlueTexture(){
		// The callback name "BuyPartResult" matches the method below.
		GeneralUtil.GeneralNoticeButton().GetComponent<GeneralManager>().SetBuyPartData(partData, needNum,gameObject.name,"BuyPartResult");
	}
	public void BuyPartResult(string _code){
		string[] _getCode=_code.Split('|');
		// A code whose first field is not "0" does nothing.
		if(_getCode[0].Equals("0")){
			UserHelper userHelper=new UserHelper();
			userHelper.initUserMessage();
			// buyTockenID picks the currency: 100003 pays in coins and anything else in diamonds.
			// The cost is buyPrice times needNum, so 200 × 3 = 600, which is passed as -600 to the
			// label update.
			if(partData.buyTockenID==100003){
				if(userHelper.goldNumber>=partData.buyPrice*needNum){
					MainScreenTopDataManager.instance.UpDateCoinLabel(-partData.buyPrice*needNum,true);
					PartData.addPartDataMessage(partData,needNum,true);
					if(MainScreenTopButtonManager.instance!=null){
						MainScreenTopButtonManager.instance.OnClickBackButton();
						MainScreenRefitFirstObj.instance.UpdateBlueTextureNum();
					}
				}else{
					// Too few coins shows a notice with the full cost; too few diamonds opens the
					// diamond package instead.
					GeneralUtil.generalNoCoinNotice(partData.buyPrice*needNum);
				}
			}else{
				if(userHelper.diamondsNumber>=partData.buyPrice*needNum){
					MainScreenTopDataManager.instance.UpDateDiamonLabel(-partData.buyPrice*needNum,0);
					PartData.addPartDataMessage(partData,needNum,true);
					if(MainScreenTopButtonManager.instance!=null){
						MainScreenTopButtonManager.instance.OnClickBackButton();
						MainScreenRefitFirstObj.instance.UpdateBlueTextureNum();
					}
				}else{
					GeneralUtil.GetNoDiamonPackage();
				}
			}
		}
	}
}
