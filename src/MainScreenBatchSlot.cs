/*
 * Fills one main-screen slot from a component record or, when that is null, from a part record.
 * SetComponentData writes the name, a level caption, the star row and the slot icon, and keeps
 * both records in public fields.
 */
using UnityEngine;

public class MainScreenBatchSlot : MonoBehaviour {
	public UISprite componentSlotTexture;
	public UILabel componentName;
	public UISprite[] starSprites;
	public UILabel componentLevel;
	public ComponentData componentData;
	public PartData partData;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Both arguments are stored as given. When _componentData is null, _partData must be non-null,
	/// because its fields are read unconditionally.
	/// </summary>
	public void SetComponentData(ComponentData _componentData,PartData _partData){	
		componentData = _componentData;
		partData = _partData;
		if (_componentData != null) {
			componentName.text = _componentData.componentName;
			componentLevel.text = "Lv." + _componentData.componentStrongLevel.ToString ();
			string starColorStr = string.Empty;
			// Star levels 1 to 5 all map to the same sprite name. Any other level leaves the name
			// empty, which blanks every star sprite.
			switch ((int)_componentData.starLevel) {
			case 1:
				starColorStr = "car_xuanche_xingxing";
				break;
			case 2:
				starColorStr = "car_xuanche_xingxing";
				break;
			case 3:
				starColorStr = "car_xuanche_xingxing";
				break;
			case 4:
				starColorStr = "car_xuanche_xingxing";
				break;
			case 5:
				starColorStr = "car_xuanche_xingxing";
				break;
			default:
				break;
			}
			// Stars whose index is below the star level are shown and the rest are hidden. With a
			// star level of 2 and five sprites, indexes 0 and 1 show and 2 to 4 hide.
			for (int i = 0; i < starSprites.Length; i++) {
				starSprites[i].spriteName = starColorStr;
				if (i < _componentData.starLevel) {
					starSprites[i].gameObject.SetActive(true);
				} else {
					starSprites[i].gameObject.SetActive(false);
				}
			}
			switch (_componentData.componentType) {
			case (int)ComponentType.engine:
				componentSlotTexture.spriteName = "car_gaizhuang_yinqing";
				break;
			case (int)ComponentType.gas:
				componentSlotTexture.spriteName = "car_gaizhuang_biansu";
				break;
			case (int)ComponentType.tire:
				componentSlotTexture.spriteName = "car_gaizhuang_luntai";
				break;
			case (int)ComponentType.electric:
				componentSlotTexture.spriteName = "car_gaizhuang_danqi";
				break;
			// An unknown component type keeps whatever icon the slot already had.
			default:
				break;
			}
		} else {
			componentName.text = _partData.partName;
			// Parts have no strengthening level, so the level caption is cleared.
			componentLevel.text = string.Empty;
			string starColorStr = string.Empty;
			switch (_partData.partStarLevel) {
			case 1:
				starColorStr = "car_xuanche_xingxing";
				break;
			case 2:
				starColorStr = "car_xuanche_xingxing";
				break;
			case 3:
				starColorStr = "car_xuanche_xingxing";
				break;
			case 4:
				starColorStr = "car_xuanche_xingxing";
				break;
			case 5:
				starColorStr = "car_xuanche_xingxing";
				break;
			default:
				break;
			}
			for (int i = 0; i < starSprites.Length; i++) {
				starSprites[i].spriteName = starColorStr;
				if (i < _partData.partStarLevel) {
					starSprites[i].gameObject.SetActive(true);
				} else {
					starSprites[i].gameObject.SetActive(false);
				}
			}
			componentSlotTexture.spriteName = GeneralUtil.partTypeName(_partData);
		}
	
	}
}
