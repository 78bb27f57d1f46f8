/*
 * Drives one reward slot in a scrolling strip: OnSetContainData fills its label and sprites from
 * component or part data chosen by ID range, and Update slides the slot left every frame and wraps
 * it to the far end of the strip.
 */
using UnityEngine;

public class WharfRewardSlot : MonoBehaviour {

	public UILabel nameLabel;
	public UISprite bgSprite;
	public UISprite partOrComponentSprite;
	public UISprite signBgSprite;
	public UISprite signSprite;
	public UISprite lightSprite;
	public UISprite circleSprite;

	private ComponentData componentData;
	private PartData partData;
	private int totalNum;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// 0.1 units per second along the slot's own left axis, since Translate defaults to local
		// space.
		float n = 0.1f * Time.deltaTime;
		this.transform.Translate (Vector3.left * n);

		// Past -190 the slot jumps to (totalNum - 1) * 200 and its y and z are reset to 0;
		// example: with 5 slots it reappears at x 800.
		if (this.transform.localPosition.x < -190) {
			this.transform.localPosition = new Vector3((totalNum -1) * 200,0,0);
		}
	}

	/// <summary>
	/// _order is not read; until this runs totalNum is 0, so the wrap target is -200.
	/// </summary>
	public void OnSetContainData(int _containerID,int _order,int _totalNum){

		totalNum = _totalNum;

		// 组件
		if (_containerID >= 200101 && _containerID <= 201604) {
			// IDs 200101 to 201604 inclusive are components: the four sprites take the component
			// colour and the icon is chosen by componentType 0 to 3, while any other type keeps
			// the current icon.
			partOrComponentSprite.gameObject.SetActive(true);

			componentData = ComponentData.getBaseComponentDataById(_containerID);
			bgSprite.color = GeneralUtil.ColorRgba(componentData.componentColor);
			signBgSprite.color = GeneralUtil.ColorRgba(componentData.componentColor);
			lightSprite.color = GeneralUtil.ColorRgba(componentData.componentColor);
			circleSprite.color = GeneralUtil.ColorRgba(componentData.componentColor);

			nameLabel.text = componentData.componentName;

			signSprite.spriteName = "car_jiaoyidating_tubiao3";
			
			
			switch (componentData.componentType) {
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

			// 零件
		} else if (_containerID >= 300101 && _containerID <= 302105) {
			// IDs 300101 to 302105 are parts, which set the name and icons but leave the colours;
			// IDs outside both ranges change only totalNum.
			partOrComponentSprite.gameObject.SetActive(true);

			partData = PartData.getBasePartDataById(_containerID);

			nameLabel.text = partData.partName;
			
			signSprite.spriteName = "car_jiaoyidating_tubiao0";
			
			partOrComponentSprite.spriteName = GeneralUtil.partTypeName(partData);
		}

	}
	
}
