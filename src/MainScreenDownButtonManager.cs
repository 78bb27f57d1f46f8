/*
 * Runs the main screen's bottom bar. A tip label scrolls left one unit per frame and wraps back
 * with the next tip. The advertisement button cycles through numbered sprites and opens a web view
 * when clicked.
 */
using UnityEngine;

public class MainScreenDownButtonManager : MonoBehaviour {
	public UIButton advertisementButton;
	private int advertisementNum = 0;
	public int totalAdvertisementNum = 3;
	private GameObject advertisePoint;
	private GameObject[] advertisePointClone;
	private float advertiseChangeTimeTag = 2f;
	private float timeTag;
	public UILabel noticeLabel;
	private string[] dialog;
	private int dialogNum = 0;

	// Use this for initialization
	void Start () {
		dialog = TipsManager.getMainViewTips ();
		advertisePointClone = new GameObject[totalAdvertisementNum];
		advertisePoint = Resources.Load("MainScreenPrefabs/MainScreenPointPrefab/AdvertisementPoint") as GameObject;
		advertisementNum = 0;
	}

	void OnEnable(){
		timeTag = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if (timeTag < Time.time) {
			timeTag += advertiseChangeTimeTag;
		}
		// Past x = -720, the label jumps to x = 720 and shows the next tip, wrapping to index 0.
		// With three tips, the order after the first wrap is 1, 2, 0.
		if (noticeLabel.transform.localPosition.x < -720) {
			dialogNum++;
			if(dialogNum >= dialog.Length){
				dialogNum = 0;
			}
			noticeLabel.transform.localPosition = new Vector3(720,6,0);
			noticeLabel.text = dialog[dialogNum];
		} else {
			float positonX = noticeLabel.transform.localPosition.x;
			// Speed is per frame: the 1441 steps from 720 to below -720 take about 24 seconds at
			// 60 frames per second.
			positonX--;
			noticeLabel.transform.localPosition = new Vector3(positonX,noticeLabel.transform.localPosition.y,noticeLabel.transform.localPosition.z);
		}
	}

	public void OnClickAdvertisementButton(){
		AdvertisementChange ();
		timeTag = Time.time + advertiseChangeTimeTag;
		ToolsUtil.showWebView ();
	}

	private void AdvertisementChange(){
		// With three advertisements, the index goes 0 to 1 and 1 to 2. At 2 it is reset to 0 on
		// the first pass and then matches no later i.
		for (int i = 0; i < totalAdvertisementNum; i++) {
			if(advertisementNum == i){
				advertisementNum = i + 1;
				break;
			} else if(advertisementNum == totalAdvertisementNum - 1){
				advertisementNum = 0;
			}
		}
		advertisementButton.GetComponent<UISprite>().spriteName = "car_xuanche_tuiguang"+advertisementNum.ToString();
	}


}
