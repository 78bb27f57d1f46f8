/*
 * Shows one part that an upgrade needs: the owned/required count, star icons and a part sprite,
 * switching to a shortage look when too few are owned. SetPartData fills the slot and stores the
 * shortfall. A click opens the part-source panel on the refit screen, records both panels in the
 * top button manager's panel list, and passes the shortfall along.
 */
using UnityEngine;

public class ComponentUpNeedPart : MonoBehaviour
{
	public UISprite partSlotBgTexture;

	public UISprite partSlotTexture;

	public UILabel partNums;

	public UISprite[] starSprites;

	[HideInInspector]
	public PartData partSlotData;

	public GameObject enoughPartObj;

	public GameObject noEnoughPartObj;

	/// <summary>
	/// Required minus owned; for example, needing 5 and owning 2 gives 3. It is zero or negative
	/// when enough are owned.
	/// </summary>
	private int needPartNum;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetPartData(PartData _partData, int _needPartCansume)
	{
		partSlotData = _partData;
		partNums.text = PartData.getAllUserPartDataByBaseId(partSlotData.baseId).Count + "/" + _needPartCansume;
		needPartNum = _needPartCansume - PartData.getAllUserPartDataByBaseId(partSlotData.baseId).Count;
		string starSpriteName = string.Empty;
		// Star levels 1 to 5 pick a matching sprite name, and any other value falls back to the
		// level-1 name.
		switch (partSlotData.partStarLevel)
		{
		case 1:
			starSpriteName = "car_gaizhuang_xing1";
			break;
		case 2:
			starSpriteName = "car_gaizhuang_xing2";
			break;
		case 3:
			starSpriteName = "car_gaizhuang_xing3";
			break;
		case 4:
			starSpriteName = "car_gaizhuang_xing4";
			break;
		case 5:
			starSpriteName = "car_gaizhuang_xing5";
			break;
		default:
			starSpriteName = "car_gaizhuang_xing1";
			break;
		}
		// Only the first partStarLevel stars are shown, so a level above the array length shows
		// all of them.
		for (int i = 0; i < starSprites.Length; i++)
		{
			if (i < partSlotData.partStarLevel)
			{
				starSprites[i].spriteName = starSpriteName;
				starSprites[i].gameObject.SetActive(value: true);
			}
			else
			{
				starSprites[i].gameObject.SetActive(value: false);
			}
		}
		partSlotTexture.spriteName = GeneralUtil.partTypeName(partSlotData);
		if (PartData.getAllUserPartDataByBaseId(partSlotData.baseId).Count >= _needPartCansume)
		{
			enoughPartObj.SetActive(value: true);
			noEnoughPartObj.SetActive(value: false);
			partNums.color = new Color(1f, 1f, 1f, 1f);
			return;
		}
		enoughPartObj.SetActive(value: false);
		noEnoughPartObj.SetActive(value: true);
		partNums.color = new Color(1f, 0f, 0f, 1f);
		// When short, the count turns red and the part sprite switches to the name with a _1
		// suffix.
		partSlotTexture.spriteName += "_1";
	}

	private void OnClick()
	{
		if (MainScreenRefitManager.instance != null)
		{
			MainScreenRefitManager.instance.partGetWayObj.SetActive(value: true);
			MainScreenRefitManager.instance.refitSecondObj.SetActive(value: false);
			// The refit panel is stored at the current panelNum, then panelNum moves up and the
			// source panel takes the next entry.
			MainScreenTopButtonManager.instance.panelObj[MainScreenTopButtonManager.instance.panelNum] = MainScreenRefitManager.instance.refitSecondObj;
			MainScreenTopButtonManager.instance.panelNum++;
			MainScreenTopButtonManager.instance.panelObj[MainScreenTopButtonManager.instance.panelNum] = MainScreenRefitManager.instance.partGetWayObj;
			MainScreenRefitManager.instance.partGetWayObj.GetComponent<PartGetWay>().OnSetPartGetWayMessage(partSlotData, needPartNum);
		}
	}
}
