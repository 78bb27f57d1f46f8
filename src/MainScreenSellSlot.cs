/*
 * Equips, unequips or offers to sell one component shown in a detail panel. It keeps three places
 * in step: the component's own isUsed flag, saved through updataComponentMessage; the car's
 * componetIds array, saved through saveUserCarDataMessage; and the matching
 * MainScreenEquipMentSlot display. The slot is found by indexing
 * MainScreenPartHouseManager.instance.equipmentObj with the component's componentType. After an
 * equip or unequip the manager's score is recomputed, a green or red marker prefab is spawned
 * under the score object, and this panel hides itself.
 */
using UnityEngine;

public class MainScreenSellSlot : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel nameLabel1;
	public UILabel levelLabel;
	public UILabel levelLabel1;
	int stronglevel;
	public UILabel descriptLabel;
	public UILabel[] attributeLabel;
	public UILabel saleLabel;
	public UISprite saleTypeSprite;
	public UISprite[] starSprites;
	public UISprite textureSprite;
	public UISprite[] bgSprite;
	int sellPrice;
	ComponentData componentData;
	GameObject mainScreenComponentHouseSlot;
	GameObject mainScreenEquipmentSlot;
	GameObject obj;
	public UIButton sellButton;
	GameObject riseObj;
	GameObject declineObj;
	public  UILabel competionLabel;
	public UILabel cantEquipTips;
void Start ()
{
}

void Update ()
{
}

MainScreenEquipMentSlot mainScreenEquipMentSlot;

/// <summary>
/// Selling is offered only for a component that is not equipped; an equipped one gets a toast
/// instead.
/// </summary>
public void OnClickSellButton(){	
	if (!componentData.isUsed)
		{
			obj=GeneralUtil.GeneralNoticeButton();
		}
		else
		{
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("ISUSEDNOTICE",Language.chinese));
		}
}

public void OnClickEquipmentButton(){
		// A visible lock sprite on the target slot blocks equipping with a toast and leaves all
		// data untouched.
		if (MainScreenPartHouseManager.instance.equipmentObj[componentData.componentType].GetComponent<MainScreenEquipMentSlot>().lockUISprite.gameObject.activeSelf) {
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("EQUIPMENLOCK",Language.chinese));
			return;
		}

		if (!componentData.isUsed)
		{
					mainScreenEquipMentSlot = MainScreenPartHouseManager.instance.equipmentObj [componentData.componentType].GetComponent<MainScreenEquipMentSlot> ();
		 
					// Guide step 2 advances to 3; the default of 1 means a missing key leaves the
					// step as it is.
					if(PlayerPrefs.GetInt ("StrengthenUpgradeGuide",1)==2) {
						PlayerPrefs.SetInt ("StrengthenUpgradeGuide",3);
					}
	
					// Goes ahead when the slot is empty or holds a component with a different id;
					// equipping the same id again only shows a toast.
					if (mainScreenEquipMentSlot. componentData == null || mainScreenEquipMentSlot.componentData != null && componentData.id != mainScreenEquipMentSlot.componentData.id) {
				
						// The previous occupant is marked unused and saved.
						// OnClickStrikeCompmentButton then writes -1 to the slot entry, clears the
						// display, spawns a red marker and hides this panel, so the new id below
						// overwrites an emptied slot.
						if (mainScreenEquipMentSlot.componentData != null) {
							mainScreenEquipMentSlot.componentData.isUsed=false;
							mainScreenEquipMentSlot.componentData.updataComponentMessage (mainScreenEquipMentSlot.componentData);
							OnClickStrikeCompmentButton ();
						}
						
						// _componentInArrayIndex maps the slot to its entry in componetIds, and
						// the save follows at once so the stored car data matches.
						MainScreenPartHouseManager.userCarData.componetIds [mainScreenEquipMentSlot._componentInArrayIndex] = componentData.id;
						MainScreenPartHouseManager.userCarData.saveUserCarDataMessage ();

						
						componentData.isUsed = true;
						componentData.updataComponentMessage (componentData);
						
						MainScreenPartHouseManager.instance.equipmentObj [componentData.componentType].GetComponent<MainScreenEquipMentSlot> ().updateShowComponentsMessage (componentData);

						ToolsUtil.pushToast(MyLocalization.getMessageByKey("EQUIPMENTSUCCESS",Language.chinese));
						AudioSource.PlayClipAtPoint(SoundManager.successEquipClip, transform.localPosition, SoundManager.vol);
					}
					else
					{
						ToolsUtil.pushToast(MyLocalization.getMessageByKey("EQUIPED",Language.chinese));
					}
					// Runs after both the swap and the already-equipped toast.
					MainScreenPartHouseManager.instance.isRefresh = true;			
					MainScreenPartHouseManager.instance.EquipmentScore ();
					
					//Equip Score Change Usually We Have Little Change of Equip
					riseObj = Instantiate(Resources.Load("MainScreenPrefabs/MainScreenEquipScoreChange/GreenObject")as GameObject) as GameObject;
					riseObj.transform.parent = MainScreenPartHouseManager.instance.equipmentScoreObj.transform;
					riseObj.transform.localScale = Vector3.one;

						// Lowering panelNum before calling OnClickBackButton makes the back step
						// start one level lower. In refit mode at depth 3 it drops to 2, and the
						// back handler's case 2 reopens panelObj[1] and leaves panelNum at 1.
						MainScreenTopButtonManager.instance.panelNum--;
						MainScreenTopButtonManager.instance.OnClickBackButton ();
					this.gameObject.SetActive(false);

		}
		else{
			// Pressing equip on a component that is already in use unequips it.
			OnClickStrikeCompmentButton();
		}
}
//卸载按钮
public void OnClickStrikeCompmentButton(){
	// Works on the slot for this component's type, whatever id that slot currently holds.
	MainScreenEquipMentSlot mainScreenEquipMentSlot = MainScreenPartHouseManager.instance.equipmentObj [componentData.componentType].GetComponent<MainScreenEquipMentSlot> ();
	
	componentData.isUsed=false;
	componentData.updataComponentMessage (componentData);	
	// -1 is written where equipping writes the component id, then saved.
	MainScreenPartHouseManager.userCarData.componetIds [mainScreenEquipMentSlot._componentInArrayIndex] = -1;
	MainScreenPartHouseManager.userCarData.saveUserCarDataMessage ();

	// Passing null clears the component shown in the slot.
	MainScreenPartHouseManager.instance.equipmentObj [componentData.componentType].GetComponent<MainScreenEquipMentSlot> ().updateShowComponentsMessage (null);

	MainScreenPartHouseManager.instance.isRefresh = true;			
	MainScreenPartHouseManager.instance.EquipmentScore ();
	//Equip Score Change Usually We Have Little Change of Equip
	declineObj = Instantiate(Resources.Load("MainScreenPrefabs/MainScreenEquipScoreChange/RedObject")as GameObject) as GameObject;
	declineObj.transform.parent = MainScreenPartHouseManager.instance.equipmentScoreObj.transform;
	declineObj.transform.localScale = Vector3.one;
	
	this.gameObject.SetActive(false);
	}

	//Component Close Button

	public void OnClickCloseButton(){
		this.gameObject.SetActive (false);
		// When no equipment slot reference is held, closing returns to the part house list through
		// the refit manager.
		if(mainScreenEquipmentSlot == null){
		MainScreenRefitManager.instance.partHouseObj.SetActive(true);
		MainScreenRefitManager.instance.OnClickPartHouseButton();
		}
	}
}
