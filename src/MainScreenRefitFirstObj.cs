/*
 * Drives the refit panel for one car: its name, power text, star row, class badge and equipment
 * slots, plus the cost and next-grade preview while another star can still be bought.
 * OnSetRefitCarData is the entry point. It stores the car and the static instance and reads the
 * cost row for the car's current stoneNumber. It then calls UpdateBlueTextureNum,
 * UpdateNextGradeCarMessage, ShowCarType and UpdateEquipmentSlot. The partId, partdata and
 * consumeBlueNum it fills are read later by UpdateBlueTextureNum and CarStrong. CarStrong checks
 * every cost, deducts it, raises stoneNumber, saves and redraws through OnSetRefitCarData.
 * StrongMax starts a purchase whose answer comes back to PayResult.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainScreenRefitFirstObj : MonoBehaviour {

	/// <summary>
	/// Assigned only inside OnSetRefitCarData in this class, so it stays null until a car has been
	/// shown at least once.
	/// </summary>
	public static MainScreenRefitFirstObj instance;
	public UISprite strongOrAdvence;//高级碎片升星 or 空白
	public UISprite maxStrongSprite;//全瓶升星
	public UISprite getBlueTxture;//获得碎片按钮

	public GameObject blueTextureObj;

	public UIButton oneButtonStrongMax;//一键升星
	public ParticleSystem strongParticle;//升星的动画
	public ParticleSystem adviceParticle;//升级特效

	//当前界面显示的车
	public UserCarData userCarData;

	public UILabel carNameLabel;//车名
	public UILabel nextCarNameLabel;//下一阶车名
	public GameObject nextCarMessageObj;//下一阶车
	public UILabel carStrongPrice;//升星价格
	public UISprite priceToken;//升星金额货币种类

	float currentStrongLevel;//当前几星下一颗星是开底板的
	public UISprite[] starSprite;//车等级
	public UISprite[] nextStarSprite;//升阶后的车星级

	public UISprite carType;//赛车类别
	public UISprite[] carTypeAddSprite;//加号

	public UILabel totalScore;//总战损
	public UILabel nextTotalScore;

	public GameObject[] equipmentSlot;//装备格子 7

	public UILabel blueTextureNum;//蓝色碎片数量
	public UISprite blueTexture;//升阶消耗碎片
	public UILabel blueName;//部件名

	/// <summary>
	/// Both describe the part named by the last non-currency id in the current cost row;
	/// UpdateBlueTextureNum counts by partId and CarStrong hands partdata to the get-way panel.
	/// </summary>
	PartData partdata;
	int partId;

	//当前碎片已拥有数量
	[HideInInspector]
	public int getedBlueNum =0;
	//升阶的时候车需要消耗的碎片数量
	[HideInInspector]
	public int consumeBlueNum = 0;

	//测试用的部件信息
	private static Dictionary<string,int> dm;


	/// <summary>
	/// 显示当前赛车详细信息
	/// </summary>
	/// <param name="_userCarData">界面显示的车的信息.</param>
	public void OnSetRefitCarData(UserCarData _userCarData){
		instance = this;

		userCarData = _userCarData;
		carNameLabel.text = _userCarData.getCarDataMessage().carShowName;
		// The power is cast to int, so it is truncated, and the component bonus is wrapped in an
		// NGUI red colour tag; 1234.7 and 56.2 give "1234[FF0000FF]+56[-]".
		totalScore.text = ((int)userCarData.getComponentPower()) + "[FF0000FF]+"+ ((int)userCarData.getComponentTotalPower()) + "[-]";
		// stoneTokenNumber holds one cost row per step and stoneNumber picks the row for the next
		// star, so when stoneNumber equals the row count there is no row left and the car is at
		// its top grade; with 3 rows and stoneNumber 3 the else branch runs.
		if(userCarData.getCarDataMessage().stoneNumber<userCarData.getCarDataMessage().stoneTokenNumber.Length){//碎片升星
			blueTextureObj.SetActive(true);
			maxStrongSprite.gameObject.SetActive(false);

			// Id 100003 is gold and 100002 is diamonds, and any other id is a part; column i of
			// the current row is that entry's amount. If the row holds two currencies or two
			// parts, the later entry overwrites the earlier one's display.
			for(int i =0 ;i< userCarData.getCarDataMessage().stoneTokenId.Length;i++){
				switch(userCarData.getCarDataMessage().stoneTokenId[i]){
				case 100003://金币
					priceToken.spriteName = "car_xuanche_jinbi";
					carStrongPrice.text = userCarData.getCarDataMessage().stoneTokenNumber[userCarData.getCarDataMessage().stoneNumber][i].ToString();
					break;
				case 100002://钻石
					priceToken.spriteName = "car_xuanche_zuanshi";
					carStrongPrice.text = userCarData.getCarDataMessage().stoneTokenNumber[userCarData.getCarDataMessage().stoneNumber][i].ToString();
					break;
				default://部件
					partId = userCarData.getCarDataMessage().stoneTokenId[i];
					consumeBlueNum = userCarData.getCarDataMessage().stoneTokenNumber[userCarData.getCarDataMessage().stoneNumber][i];

					partdata =  PartData.getBasePartDataById(userCarData.getCarDataMessage().stoneTokenId[i]);

					blueName.text = partdata.partName;
					//图片
					blueTexture.spriteName = GeneralUtil.partTypeName(partdata);

					// Must run after partId and consumeBlueNum are set just above, because it
					// counts owned parts against them.
					UpdateBlueTextureNum();

					break;
				}
			}

			// Called only in this branch because it reads attributeValues at stoneNumber+1, which
			// is only shown while another step exists.
			UpdateNextGradeCarMessage();
		}else{//不能升级了
			strongOrAdvence.gameObject.SetActive(false);
			maxStrongSprite.gameObject.SetActive(true);
			getBlueTxture.gameObject.SetActive(false);
			blueTextureObj.SetActive(false);
			nextCarMessageObj.SetActive(false);
		}
		//显示原始赛车  星级  升星
		for (int i = 0; i < starSprite.Length; i++) {
			// Stars with an index below stoneNumber are lit; stoneNumber 2 with five sprites
			// lights indices 0 and 1 and hides the rest.
			if (i < Mathf.FloorToInt(userCarData.getCarDataMessage().stoneNumber)) {
				starSprite[i].gameObject.SetActive(true);
			} else {
				starSprite[i].gameObject.SetActive(false);
			}
		}
		currentStrongLevel = userCarData.stoneNumber;
		string carTypeStr = userCarData.getCarDataMessage().carType;
		int starLevel = userCarData.getCarDataMessage().stoneNumber;
		ShowCarType(carTypeStr,starLevel);

		UpdateEquipmentSlot();
	}


	/// <summary>
	/// Each owned PartData record with base id partId counts as one piece. When enough are owned,
	/// the upgrade sprite replaces the get-parts button; otherwise the need is shown in red, so
	/// owning 3 of 5 gives "3/[FF0000FF]5[-]" with the get button visible. It is public so the
	/// count can be refreshed once parts have been gained.
	/// </summary>
	public void UpdateBlueTextureNum(){

		List<PartData> parts = PartData.getAllUserPartDataByBaseId(partId);
		getedBlueNum = parts.Count;

		if(getedBlueNum >= consumeBlueNum){//获得碎片的按钮要隐藏
			strongOrAdvence.gameObject.SetActive(true);
			getBlueTxture.gameObject.SetActive(false);
			blueTextureNum.text = getedBlueNum+"/"+consumeBlueNum;
		}else{
			strongOrAdvence.gameObject.SetActive(false);
			getBlueTxture.gameObject.SetActive(true);
			blueTextureNum.text = getedBlueNum+"/[FF0000FF]"+consumeBlueNum+"[-]";
		}
	}

	private void UpdateNextGradeCarMessage(){

		nextCarMessageObj.SetActive(true);

		// Column 0 of the next row is truncated to int before being stored as float, so the label
		// prints a whole number.
		float totalPower = (int)userCarData.getCarDataMessage().attributeValues[userCarData.stoneNumber+1][0];
		nextTotalScore.text = totalPower +  "[FF0000FF]+"+((int)userCarData.getComponentTotalPower())+"[-]";
		nextCarNameLabel.text = userCarData.getCarDataMessage().carShowName;
		for (int i = 0; i < nextStarSprite.Length; i++) {
			// The preview shows one more star than the current level, for example three stars when
			// stoneNumber is 2.
			if (i < Mathf.FloorToInt(userCarData.stoneNumber+1)) {
				nextStarSprite[i].gameObject.SetActive(true);
			} else {
				nextStarSprite[i].gameObject.SetActive(false);
			}
		}
	}

	//显示车辆可以替换的零部件
	private void UpdateEquipmentSlot(){
		//7个可以替换的部件
		for(int i =0;i<userCarData.componetIds.Length;i++){
			// An id of -1 marks an empty slot, and that slot receives null; equipmentSlot needs at
			// least as many entries as componetIds.
			ComponentData cdata = null;//代表该位置没有替换的零件
			if(userCarData.componetIds[i]!= -1){
				cdata = userCarData.GetCarHaveComponentData()[i];
			}

			//已装备部件
			equipmentSlot[i].GetComponent<MainScreenEquipMentSlot>().SetCarUserEquipmentData(cdata,i);
		}
	}



	/// <summary>
	/// Shows the type of the car.
	/// </summary>
	/// <param name="str">车辆类别.</param>
	/// <param name="starLevel">车辆升星等级.</param>
	public void ShowCarType(string str,int starLevel){
		// A plain letter shows its letter sprite with no plus signs, and "X+" adds one plus sprite
		// chosen per class. Any other string, "S" included, shows the A sprite with two plus
		// signs.
		switch(str){//赛车类别
		case"D"://D类车
			carType.spriteName = "car_xuanche_dengji_D";
			carTypeAddSprite[0].gameObject.SetActive(false);
			carTypeAddSprite[1].gameObject.SetActive(false);
			break;
		case"D+"://D+类车
			carType.spriteName = "car_xuanche_dengji_D";
			carTypeAddSprite[0].gameObject.SetActive(true);
			carTypeAddSprite[0].spriteName = "car_xuanche_dengji_jiahao1";
			carTypeAddSprite[1].gameObject.SetActive(false);
			carTypeAddSprite[1].spriteName = "car_xuanche_dengji_jiahao1";
			break;
		case"C"://C类车
			carType.spriteName = "car_xuanche_dengji_C";
			carTypeAddSprite[0].gameObject.SetActive(false);
			carTypeAddSprite[1].gameObject.SetActive(false);
			break;
		case"C+"://C+类车
			carType.spriteName = "car_xuanche_dengji_C";
			carTypeAddSprite[0].gameObject.SetActive(true);
			carTypeAddSprite[0].spriteName = "car_xuanche_dengji_jiahao2";
			carTypeAddSprite[1].gameObject.SetActive(false);
			carTypeAddSprite[1].spriteName = "car_xuanche_dengji_jiahao2";
			break;
		case"B"://B类车
			carType.spriteName = "car_xuanche_dengji_B";
			carTypeAddSprite[0].gameObject.SetActive(false);
			carTypeAddSprite[1].gameObject.SetActive(false);
			break;
		case"B+"://B+类车
			carType.spriteName = "car_xuanche_dengji_B";
			carTypeAddSprite[0].gameObject.SetActive(true);
			carTypeAddSprite[0].spriteName = "car_xuanche_dengji_jiahao3";
			carTypeAddSprite[1].gameObject.SetActive(false);
			carTypeAddSprite[1].spriteName = "car_xuanche_dengji_jiahao3";
			break;
		case"A"://A类车
			carType.spriteName = "car_xuanche_dengji_A";
			carTypeAddSprite[0].gameObject.SetActive(false);
			carTypeAddSprite[1].gameObject.SetActive(false);
			break;
		case"A+"://A+类车
			carType.spriteName = "car_xuanche_dengji_A";
			carTypeAddSprite[0].gameObject.SetActive(true);
			carTypeAddSprite[0].spriteName = "car_xuanche_dengji_jiahao4";
			carTypeAddSprite[1].gameObject.SetActive(false);
			carTypeAddSprite[1].spriteName = "car_xuanche_dengji_jiahao4";
			break;
		default://S类车
			carType.spriteName = "car_xuanche_dengji_A";
			carTypeAddSprite[0].gameObject.SetActive(true);
			carTypeAddSprite[1].gameObject.SetActive(true);
			carTypeAddSprite[0].spriteName = "car_xuanche_dengji_jiahao4";
			carTypeAddSprite[1].spriteName = "car_xuanche_dengji_jiahao4";
			break;
		}
	}

	/// <summary>
	/// 升阶
	/// </summary>
	public void CarStrong(){

		// A fresh helper is loaded so the gold and diamond checks below compare against current
		// balances.
		UserHelper uHelper=new UserHelper ();
		uHelper.initUserMessage ();

		if(userCarData.getCarDataMessage().stoneNumber<userCarData.getCarDataMessage().stoneTokenNumber.Length){//赛车碎片升星			
			// Too few parts opens the get-way panel with the shortfall, for example 2 when 5 are
			// needed and 3 owned. It hides this panel and records it in panelObj[1], with the
			// get-way panel in slot 2 and panelNum set to 2.
			if(getedBlueNum < consumeBlueNum){//碎片没有消耗完全
				//弹出 前往获取碎片界面
				MainScreenRefitManager.instance.partGetWayObj.SetActive(true);
				MainScreenTopButtonManager.instance.panelObj[1] = this.gameObject;
				this.gameObject.SetActive(false);
				int count = consumeBlueNum - getedBlueNum;
				MainScreenRefitManager.instance.partGetWayObj.GetComponent<PartGetWay>().OnSetPartGetWayMessage(partdata,count);
				MainScreenTopButtonManager.instance.panelNum = 2;
				//记录下往获取碎片界面
				MainScreenTopButtonManager.instance.panelObj[2] = MainScreenRefitManager.instance.partGetWayObj;
			}else{
				//每个碎片需要的消耗的数量
				int [][] deleteNum = new int[userCarData.getCarDataMessage().stoneTokenNumber[userCarData.stoneNumber].Length][];
				int [][] stoneTokenNum = userCarData.getCarDataMessage().stoneTokenNumber;
				bool canUpGrade = true;
				//检测
				for(int i=0;i<stoneTokenNum[userCarData.stoneNumber].Length;i++){
					switch(userCarData.getCarDataMessage().stoneTokenId[i]){
					case 100003 ://金币
						if(uHelper.goldNumber >= stoneTokenNum[userCarData.stoneNumber][i]){
							deleteNum[i]=new int[100003] ;
						}else{
							canUpGrade = false;
							GeneralUtil.generalNoCoinNotice(stoneTokenNum[userCarData.stoneNumber][i]);
							return;
						}
						break;
					case 100002 ://钻石
						if(uHelper.diamondsNumber >= stoneTokenNum[userCarData.stoneNumber][i]){
							deleteNum[i]=new int[100002] ;
						}else{
							if(canUpGrade){
								canUpGrade = false;
								GeneralUtil.GetNoDiamonPackage();
							}
							return;
						}						
						break;
					default :
						List<PartData> parts = PartData.getAllUserPartDataByBaseId(userCarData.getCarDataMessage().stoneTokenId[i]);
						if(parts.Count >= stoneTokenNum[userCarData.stoneNumber][i]){
							deleteNum[i]=new int[stoneTokenNum[userCarData.stoneNumber][i]] ;
						}else{
							canUpGrade = false;
							GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("MATERIALNOENOUGH", Language.chinese),true);
							return;
						}
						break;
					}
				}
				//检测通过开始扣除
				for(int i=0;i<stoneTokenNum[userCarData.stoneNumber].Length;i++){
					switch(userCarData.getCarDataMessage().stoneTokenId[i]){
					case 100003 ://金币
						if(uHelper.goldNumber >= stoneTokenNum[userCarData.stoneNumber][i]){
							deleteNum[i]=new int[100003] ;
							if(MainScreenTopDataManager.instance != null){
								//扣金币  金币消耗后更新
								MainScreenTopDataManager.instance.UpDateCoinLabel(-stoneTokenNum[userCarData.stoneNumber][i],true);
							}
						}else{
							canUpGrade = false;
							GeneralUtil.generalNoCoinNotice(stoneTokenNum[userCarData.stoneNumber][i]);
							return;
						}
						break;
					case 100002 ://钻石
						if(uHelper.diamondsNumber >= stoneTokenNum[userCarData.stoneNumber][i]){
							deleteNum[i]=new int[100002] ;
							MainScreenTopDataManager.instance.UpDateDiamonLabel(-stoneTokenNum[userCarData.stoneNumber][i],0);
						}else{
							canUpGrade = false;
							GeneralUtil.GetNoDiamonPackage();
							return;
						}						
						break;
					default :
						// The list is fetched again on each step so parts[0] is a record that
						// still exists; if it runs empty, the remaining steps delete nothing.
						for(int j = 0;j<stoneTokenNum[userCarData.stoneNumber][i];j++){
							List<PartData> parts = PartData.getAllUserPartDataByBaseId(userCarData.getCarDataMessage().stoneTokenId[i]);
							if(parts.Count > 0){
								//扣除碎片
								PartData.deleteUserPartDataMessageById(parts[0].id);
							}
						}
						break;
					}
				}
				//升级特效
				ToolsUtil.userEvent("5","upgrade_car_count",userCarData.getCarDataMessage().id.ToString(),"0");
				// The level is raised, saved and the data reinitialised before OnSetRefitCarData,
				// so the redraw shows the new star count and the next cost row.
				userCarData.stoneNumber+=1;
				userCarData.saveUserCarDataMessage();
				userCarData.initDataMessage();
				OnSetRefitCarData(userCarData);
				SevenDayMissionData.updateMessionProgress(8,1);
				adviceParticle.gameObject.SetActive(true);
				adviceParticle.Play();
			}
		}else{
			GeneralUtil.GeneralNotice (MyLocalization.getMessageByKey("TOPADVENCE",Language.chinese),true);
		}
	}

	/// <summary>
	/// The current game object's name and the method name PayResult are passed to the purchase
	/// call, and the result string is delivered to PayResult.
	/// </summary>
	public void StrongMax(){
		ToolsUtil.Buy("Goods_Daimon_2",6,this.gameObject.name,"PayResult");
	}

	/// <summary>
	/// The result is split on '|' and a first field of "0" counts as success. In that case the car
	/// is moved by stoneUpgradeToMax and the normal CarStrong path runs. Anything else, including
	/// an empty string, shows the failure toast.
	/// </summary>
	public void PayResult(string _code){
		string[] results = _code.Split('|');
		if(results[0].Equals("0")){
			userCarData.stoneUpgradeToMax();
			CarStrong();
		}else{
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("PAYFAILED",Language.chinese));
		}
	}
}
