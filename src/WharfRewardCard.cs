/*
 * Fills the container preview panel: the description, the one- and ten-box prices with their token
 * icons, a grid of reward slots, and one featured high-star component. The prices update on every
 * SetContainerOrder call, but the grid and the featured item are rebuilt only when the order
 * changes. A rebuild requests eight ids from the container data, spawns a WharfRewardSlot for
 * each, and picks the featured item at random from components of star level 4 or 5.
 */
using UnityEngine;
using System.Collections.Generic;

public class WharfRewardCard : MonoBehaviour {
	public UIGrid wharfGrid;
	private GameObject rewardCardobj;
	private GameObject rewardCardobjClon;
	public UILabel nameLabel;
	public UISprite bgSprite;
	public UISprite partOrComponentSprite;
	/// <summary>
	/// Starts at -1 so the first call, whatever its order, always builds the grid.
	/// </summary>
	private int order = -1;
	private List<ComponentData> componentList = new List<ComponentData> ();
	private List<ComponentData> componentHighList = new List<ComponentData> ();
	public UISprite signBgSprite;
	public UISprite signSprite;
	private ComponentData componentData;
	private ContainerData containerData;
	private PartData partData;
	public UISprite[] tokenSprite;
	public UILabel[] priceLabel;
	public UILabel descriptLabel;
	private System.TimeSpan passTime;
	/// <summary>
	/// Read and cleared by WharfManager, which skips payment while it is true.
	/// </summary>
	public bool isFree;
	// Use this for initialization
	void Start () {
		
	}
	public void SetContainerOrder(ContainerData _containerData, int _order){
		containerData = _containerData;
		descriptLabel.text = containerData.containerDescription;
		if (containerData.containerPriceToken == 100003) {
			tokenSprite[0].spriteName = "car_xuanche_jinbi";
			tokenSprite[1].spriteName = "car_xuanche_jinbi";
		} else {
			tokenSprite[0].spriteName = "car_xuanche_zuanshi";
			tokenSprite[1].spriteName = "car_xuanche_zuanshi";
		}
		priceLabel[0].text = containerData.containerPrice.ToString ();
		priceLabel[1].text = containerData.containerMorePrice.ToString ();
		// Returning to the same container keeps its existing slots and featured item.
		if (order != _order) {
			order = _order;
			if (wharfGrid.transform.childCount != 0) {
				// Destroy is deferred to the end of the frame, so the indexed loop still visits
				// every old slot.
				for (int i = 0; i < wharfGrid.transform.childCount; i++) {
					Destroy (wharfGrid.transform.GetChild (i).gameObject);
				}
			}
			rewardCardobj = Resources.Load("Wharf/WharfRewardSlot") as GameObject;

			int[] containerId = ToolsUtil.getArrayByPow<int>(containerData.containerIds, containerData.containerPows, 8, containerData.containerRewardTotalNum);
			for (int i = 0; i < containerId.Length; i++) {
				rewardCardobjClon = Instantiate (rewardCardobj) as GameObject;
				rewardCardobjClon.transform.parent = wharfGrid.transform;
				rewardCardobjClon.name = rewardCardobj.name + i;
				rewardCardobjClon.transform.localPosition = Vector3.zero;
				rewardCardobjClon.transform.localScale = Vector3.one;
				rewardCardobjClon.GetComponent<WharfRewardSlot>().OnSetContainData(containerId[i],i, containerId.Length);
				// The grid and the parent UIPanel are toggled on each pass so they pick up the new
				// child.
				wharfGrid.enabled = true;
				wharfGrid.transform.parent.GetComponent<UIPanel>().enabled = false;
				wharfGrid.transform.parent.GetComponent<UIPanel>().enabled = true;
			}

			partOrComponentSprite.gameObject.SetActive(true);
			componentList = ComponentData.getBaseComponentDataList ();
			for (int i = 0; i < componentList.Count; i++) {
				// Only star levels 4 and 5 go into the featured pool.
				if(componentList[i].starLevel == 4 || componentList[i].starLevel == 5){
					componentHighList.Add(componentList[i]);
				}
			}
			// Integer Random.Range excludes its upper bound, so with 5 pooled entries j falls
			// between 0 and 3.
			int j = Random.Range (0, componentHighList.Count - 1);
			componentData = componentHighList [j];
			nameLabel.text = componentData.componentName;
			signSprite.spriteName = "car_jiaoyidating_tubiao0";
			bgSprite.color = GeneralUtil.ColorRgba (componentData.componentColor);
			signBgSprite.color = GeneralUtil.ColorRgba (componentData.componentColor);
			// Types 0 to 3 pick the featured icon, using the same mapping as the card slots.
			switch (componentData.componentType){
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

		}
	}

	// Update is called once per frame
	void Update () {

	}
}
