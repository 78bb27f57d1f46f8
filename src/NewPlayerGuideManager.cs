/*
 * Runs a step-by-step tutorial overlay from a JSON list of GuideData steps. SetGuideJson hides the
 * effect camera, loads and parses the list, then calls OnClickNextGuide, which advances the shared
 * order index on each call and lays out the next step's text frame, arrow and tap area. A step
 * with a highlight path clones the real scene object under the guide button's parent and parks the
 * original off-screen until the next call restores it. Past the last step, or when a highlight
 * object can't be found, the overlay re-enables the effect camera and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewPlayerGuideManager : MonoBehaviour
{

	private int id;//ID
	private string description;//文字
	private float descriptionPosition_X;//X坐标
	private float descriptionPosition_Y;
	private bool isShowDescription;//是否显示文字
	private float description_Width;//背板宽
	private float description_Height;//背板高
	private float button_PosX;//贴图X坐标
	private float button_PosY;
	private float timeScale;//时间
	private bool isViewArrow;//是否显示箭头
	private bool isCanSkipOnClickScreen;//是否屏幕中央继续等待
	private string hightLightComponentPath;//高亮显示的组件路径，"null"则为无需高亮显示组件
	private bool isClickComponentFun;//是否提示性模拟组件是否点击的方法
	private GuideData guideData = new GuideData();
	private List<GuideData> newPlayerGuideDataList;
	/// <summary>
	/// Starts at -1 so the first OnClickNextGuide call, made by SetGuideJson, shows step 0.
	/// </summary>
	private int order = -1;
	private string[] dialouge;
	private int stringguideNum = 0;
	/// <summary>
	/// Saved local position of the real highlighted object, written when it is parked and read back
	/// at the start of the next step.
	/// </summary>
	private Vector3 pos = Vector3.zero;
	public UILabel guideLabel;
	public UISprite guideFrameSprite;
	public UISprite continueSprite;
	private string[] guideWords;
	public UIButton guideButton;
	public UISprite[] newGuideBlackSprites;
	public UISprite peopleIcon;
	public GameObject finger;
	public GameObject gameObj;
	/// <summary>
	/// obj is the real scene object of the current step; buttonObj is its on-screen clone,
	/// destroyed before the next step makes its own.
	/// </summary>
	private GameObject obj;
	private GameObject buttonObj;
	public void SetGuideJson(string _guideJson)
	{
		if(MainScreenTopButtonManager.instance.effectCamera != null)
		{
			MainScreenTopButtonManager.instance.effectCamera.SetActive(false);
		}
		ToolsUtil.debugLog("@#$ NewPlayerGuideManager.SetGuideJson _guideJson=" + _guideJson);
		TextAsset textAsset = Resources.Load("JsonFile/guideJson/" + _guideJson) as TextAsset;
		string descriptionJson = textAsset.text;
		// Parsing happens before the first OnClickNextGuide call, which indexes this list.
		newPlayerGuideDataList = guideData.getGuideDataList(descriptionJson);
		OnClickNextGuide();
	}
	private void SetGuideMessage(List<GuideData> _newPlayerGuideData)
	{
	} 
	public void OnClickNextGuide()
	{
		order++;
		// On leaving a step flagged isClickComponentFun, the real button is triggered by sending
		// its UIButtonMessage functionName to its target, so the tap on the overlay acts like a
		// tap on the real control. The order != 0 test keeps order-1 in range.
		if(order != 0 &&newPlayerGuideDataList[order-1].isClickComponentFun)
		{		
			GameObject tempGameObj = GameObject.Find(newPlayerGuideDataList[order-1].hightLightComponentPath);
			if(tempGameObj!=null)
			{
				UIButtonMessage tempUIButtonMessage = tempGameObj.GetComponent<UIButtonMessage>() as UIButtonMessage;
				tempUIButtonMessage.target.SendMessage(tempUIButtonMessage.functionName, tempUIButtonMessage.target, SendMessageOptions.DontRequireReceiver);
				// A UIPlayTween on that object is played forward, and gameObj is hidden until
				// GameObjActive shows it again 0.2 s later.
				if(tempGameObj.GetComponent<UIPlayTween>()!= null)
				{
					tempGameObj.GetComponent<UIPlayTween>().Play(true);
					gameObj.SetActive(false);
					StartCoroutine(GameObjActive());
				}
			}
		}
		// The previous step moved the highlighted object off-screen. This puts it back at its
		// saved position.
		if(obj != null)
		{
			obj.transform.localPosition = pos;
		}
		// With 5 steps, the sixth call makes order 5 and ends the guide.
		if(order >= newPlayerGuideDataList.Count)
		{
			// isGameover is static: the first finished guide spawns the follow-up prefab under
			// "Container" and sets the flag, and later finished guides resume time and road input
			// instead.
			if(!NewPlayerGuideFunc.isGameover)
			{
				GameObject tempObj = Object.Instantiate(NewPlayerGuideFunc.guideGameoverPrefab) as GameObject;
				tempObj.transform.parent = GameObject.Find("Container").transform;
				tempObj.name = "NewPlayerGuide" ;
				tempObj.transform.localPosition = Vector3.one;
				tempObj.transform.localScale = Vector3.one;
				NewPlayerGuideFunc.isGameover = true;
			}
			else
			{
				Time.timeScale = 1f;
				if(RoadInfo.g_currentRoad != null)
				{
					RoadInfo.g_currentRoad.RoadSetEnable(true);
				}
			}
			if(MainScreenTopButtonManager.instance.effectCamera != null)
			{
				MainScreenTopButtonManager.instance.effectCamera.SetActive(true);
			}
			Destroy(gameObject);
		}
		else
		{
			if(newPlayerGuideDataList[order].isShowDescription)//是否显示任务描述
			{
				guideFrameSprite.gameObject.SetActive(true);
				float description_PostX = newPlayerGuideDataList[order].descriptionPosition_X;
				float description_PostY = newPlayerGuideDataList[order].descriptionPosition_Y;
				guideLabel.text = newPlayerGuideDataList[order].description;
				guideFrameSprite.transform.localPosition = new Vector3(description_PostX,description_PostY,0);
			}
			else
			{
				guideLabel.text = string.Empty;
				guideFrameSprite.gameObject.SetActive(false);
			}
			// Destroy is deferred to the end of the frame, so the old clone still exists while
			// this step is laid out.
			if(buttonObj != null){
				Destroy(buttonObj);
			}
			float button_PostX = newPlayerGuideDataList[order].button_PosX;
			float button_PostY= newPlayerGuideDataList[order].button_PosY;
			int btn_width = newPlayerGuideDataList[order].button_Width;
			int btn_height = newPlayerGuideDataList[order].button_Height;
			// The literal text "null" or an empty path means the step has no highlight; obj then
			// keeps its earlier value.
			if(newPlayerGuideDataList[order].hightLightComponentPath != "null" && newPlayerGuideDataList[order].hightLightComponentPath.Length != 0)
			{
				obj = GameObject.Find(newPlayerGuideDataList[order].hightLightComponentPath);
				if(obj != null)
				{
					newGuideBlackSprites[4].gameObject.SetActive(true);
					// The clone is placed at the step's button coordinates, and its collider is
					// turned off so that the guide button's collider, resized below, receives the
					// tap.
					buttonObj = Object.Instantiate(obj) as GameObject;
					buttonObj.transform.parent = guideButton.transform.parent;
					buttonObj.transform.localScale = Vector3.one;
					buttonObj.transform.localPosition = new Vector3(button_PostX,button_PostY,0);
					buttonObj.GetComponent<BoxCollider>().enabled = false;
					pos = obj.transform.localPosition;
					// The original is moved to y 1000 and its position saved in pos; the next call
					// puts it back before anything else uses it.
					obj.transform.localPosition = new Vector3(0,1000,0);
				}else{
					// A highlight path that matches no object ends the whole guide. This does the
					// same teardown as the end of the list, minus the follow-up prefab.
					Time.timeScale = 1f;
					if(RoadInfo.g_currentRoad != null)
					{
						RoadInfo.g_currentRoad.RoadSetEnable(true);
					}
					if(MainScreenTopButtonManager.instance.effectCamera != null)
					{
						MainScreenTopButtonManager.instance.effectCamera.SetActive(true);
					}
					Destroy(gameObject);
					return;
				}
			}
			if(newPlayerGuideDataList[order].isViewArrow && obj != null)//是否显示箭头
			{
				finger.SetActive(true);
				// The finger sits 100 units above the button's top edge: a button at (0,-200) with
				// height 80 gives a finger at (0,-60).
				finger.transform.localPosition = new Vector3(button_PostX,button_PostY + 100 + btn_height/2,0);
			}else{
				finger.SetActive(false);
			}
			if(newPlayerGuideDataList[order].isCanSkipOnClickScreen)//是否屏幕中央点击跳过
			{
				// The collider is widened to 2700x1800 so a tap anywhere advances the step.
				guideButton.GetComponent<BoxCollider>().size = new Vector3(2700,1800,-2);
				continueSprite.gameObject.SetActive(true);
			}
			else
			{
				// Otherwise only the clone's area is tappable. The collider copies the clone's
				// size and centres on it, so this branch needs buttonObj to be set.
				guideButton.GetComponent<BoxCollider>().size = new Vector3(buttonObj.GetComponent<BoxCollider>().size.x,buttonObj.GetComponent<BoxCollider>().size.y,-2f);
				guideButton.GetComponent<BoxCollider>().center = buttonObj.transform.localPosition;
				continueSprite.gameObject.SetActive(false);
			}
		}
	}
	IEnumerator GameObjActive()
	{
		yield return new WaitForSeconds(0.2f);
		gameObj.SetActive(true);
	}
}
