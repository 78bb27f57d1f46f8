/*
 * Renders one drawn card and grants its item on the first click. OnSetContainData picks the item
 * by id range: component ids fill name, colour, a star material and a type icon, while part ids
 * fill name, material and icon from PartData. OnClick hands the item to the player once, raises
 * WharfLockCard.instance.turnCardNum, plays the flip animation and then, through the
 * TurnWhiteSprite coroutine, swaps to the idle animation after half a second.
 */
using UnityEngine;
using System.Collections;

public class WharfLockCardSlot : MonoBehaviour {
	public UILabel nameLabel;
	public GameObject bgCardSprite;
	public GameObject turnCardObj;
	public UISprite bgStarSprite;
	public UISprite partOrComponentSprite;
	public UISprite signSprite;
	public UISprite bgSignSprite;
	private int order;
	private int totalNum;

	private int containerID;
	private ComponentData componentData;
	private PartData partData;
	/// <summary>
	/// Set true when the card is filled and cleared on the first click, so each card grants its
	/// item only once.
	/// </summary>
	private bool isTurned;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Ids from 200101 to 201604 are components and ids from 300101 to 302105 are parts. An id in
	/// neither range leaves the card's visuals as they were.
	/// </summary>
	public void OnSetContainData(int _containerID, int _order, int _totalNum){
		isTurned = true;
		containerID = _containerID;
		order = _order;
		totalNum = _totalNum;
		if (containerID >= 200101 && containerID <= 201604) {
			signSprite.spriteName = "car_jiaoyidating_tubiao3";
			partOrComponentSprite.gameObject.SetActive(true);
			componentData = ComponentData.getBaseComponentDataById (containerID);
			nameLabel.text = componentData.componentName;
			bgSignSprite.color = GeneralUtil.ColorRgba(componentData.componentColor);

			// Renderer.materials hands back a copy of the array, so the edited array is assigned
			// back below for the new second material to show.
			Material[] mats = bgCardSprite.GetComponent<MeshRenderer>().materials;
			// Star levels 1 to 5 each pick a card material. Any other level keeps the current one.
			switch (((int)componentData.starLevel)) {
			case 1:
				mats[1] =  Resources.Load ("Material/card_black") as Material;
				break;
			case 2:
				mats[1] =  Resources.Load ("Material/card_white") as Material;
				break;
			case 3:
				mats[1] =  Resources.Load ("Material/card_green") as Material;
				break;
			case 4:
				mats[1] =  Resources.Load ("Material/card_blue") as Material;
				break;
			case 5:
				mats[1] =  Resources.Load ("Material/card_gold") as Material;
				break;
			default:
				break;
			}
			bgCardSprite.GetComponent<MeshRenderer>().materials = mats;
			// Types 0 to 3 each map to one icon; other types keep the sprite's current icon.
			switch(componentData.componentType){
			case 0:
				partOrComponentSprite.spriteName = "car_gaizhuang_yinqing";
				break;
			case 1:
				partOrComponentSprite.spriteName = "car_gaizhuang_biansu";
				break;
			case 2:
				partOrComponentSprite.spriteName = "car_gaizhuang_luntai";
				break;
			case 3:
				partOrComponentSprite.spriteName = "car_gaizhuang_danqi";
				break;
			default:
				break;
			}
		}else if(containerID >= 300101 && containerID <= 302105){
			signSprite.spriteName = "car_jiaoyidating_tubiao0";
			partOrComponentSprite.gameObject.SetActive(true);
			partData = PartData.getBasePartDataById (containerID);
			nameLabel.text = partData.partName;
			
			switch (partData.partStarLevel){
			case 1:
				bgCardSprite.GetComponent<MeshRenderer>().materials[1] =  Resources.Load ("Material/card_black") as Material;
				break;
			case 2:
				bgCardSprite.GetComponent<MeshRenderer>().materials[1] =  Resources.Load ("Material/card_white") as Material;
				break;
			case 3:
				bgCardSprite.GetComponent<MeshRenderer>().materials[1] =  Resources.Load ("Material/card_green") as Material;
				break;
			case 4:
				bgCardSprite.GetComponent<MeshRenderer>().materials[1] =  Resources.Load ("Material/card_blue") as Material;
				break;
			case 5:
				bgCardSprite.GetComponent<MeshRenderer>().materials[1] =  Resources.Load ("Material/card_gold") as Material;
				break;
			default:
				break;
			}
			// For parts, the icon name comes from GeneralUtil rather than from a local switch.
			partOrComponentSprite.spriteName = GeneralUtil.partTypeName (partData);
		}
		
	}

	/// <summary>
	/// On the first click the matching item is added with count 1. The parent counter is then
	/// compared with totalNum: with totalNum 10, only the click that brings the counter to 10 shows
	/// the buy-again button.
	/// </summary>
	public void OnClick(){
		ToolsUtil.debugLog ("onclick trun");
		if (isTurned) {
			isTurned = false;
			if (containerID >= 200101 && containerID <= 201604) {
				ComponentData.addComponentMessage (componentData, 1, true);
			} else if(containerID >= 300101 && containerID <= 302105){
				PartData.addPartDataMessage (partData, 1, true);
			}
			WharfLockCard.instance.turnCardNum ++;
			if (WharfLockCard.instance.turnCardNum >= totalNum) {
				WharfLockCard.instance.buttonObj.SetActive (true);
			}
			bgCardSprite.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Effect/c5_kpfanzhuan") as RuntimeAnimatorController;
			// Started by name, so renaming TurnWhiteSprite stops the idle swap without any compile
			// error.
			StartCoroutine("TurnWhiteSprite");
		}
	}
	/// <summary>
	/// Waits 0.5 seconds so the flip controller can play before the idle controller replaces it.
	/// </summary>
	IEnumerator TurnWhiteSprite(){
		yield return new WaitForSeconds(0.5f);
		bgCardSprite.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Effect/c5_kp_daiji2") as RuntimeAnimatorController;
	}

	public void TurnLockCard(){
	}
}
