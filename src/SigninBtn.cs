/*
 * Handles one day's button in the sign-in panel. SignBtnMgr.initSignBtn calls Initialize with an
 * index, a State and a reward item. Initialize chooses which of the signObjsState objects is
 * shown, places a reward prefab under the button, and fills the name and count labels. A click
 * acts only in the Signing state: it stores onSignToday in the shared SignInControl.g_fnSignToday
 * slot and sends request "1". The callback clears that slot, and on state 1 it marks the button
 * Signed, updates the manager's day count and hands the reward message to GeneralUtil.PreferFrame.
 */
using UnityEngine;

public class SigninBtn : MonoBehaviour {
	public UIAtlas atlas;
	public UIAtlas atlas2;
	public UIAtlas atlas3;
	[HideInInspector]
	public int m_nIndex;
	public enum State {
		Signed = 0,
		Signing,
		ToSign
	};
	protected State m_nState = State.Signed;
	protected int m_nItemID = 0;
	protected int m_nItemCnt = 0;
	protected UISprite pSp_signed;
	protected UISprite pSp_toSign;
	protected UISprite pSp_bkg2;
	protected UISprite pSp_bkg3;
	/// <summary>
	/// Indexed by State: 0 Signed, 1 Signing, 2 ToSign, so it needs at least three entries.
	/// </summary>
	public GameObject[] signObjsState;
	protected struct itemDspInfo {
		public int nID;
		public int nAtlas;
		public string strSprite;

		public itemDspInfo(int id, int atlas, string sprite, Color bkgClr) {
			nID = id;
			nAtlas = atlas;
			strSprite = sprite;
		}
	};

	public void onSignToday(int nState)
	{
		// Clearing the shared slot first lets OnClick send a new request whatever the reply was.
		SignInControl.g_fnSignToday = null;
		if (nState == 1) {
			m_nState = State.Signed;
			signObjsState [1].gameObject.SetActive (false);
			signObjsState [0].gameObject.SetActive (true);
			updateBkg ();
			// Button indices start at 0 and the day count starts at 1, so signing button 4 shows a
			// count of 5.
			SignBtnMgr.g_instace.updateSignCnt(m_nIndex + 1, true);
			GeneralUtil.PreferFrame (ToolsUtil.saveMessageById(m_nItemID, m_nItemCnt), 1);
		}
	}

	public void OnClick() {
		if (m_nState != State.Signing) {
			return;
		}
		if (SignInControl.g_fnSignToday != null) {//防止快速连续点击
			return;
		}
		// Registered before the request goes out so the reply handler can find it; a non-null slot
		// also marks a request as pending.
		SignInControl.g_fnSignToday = onSignToday;
		SignInControl.getSignInfoFromServer ("1");
	}
	
	protected void updateBkg() 
	{
		switch (m_nState) {
		case State.Signed:
			signObjsState [0].SetActive (true);
			signObjsState [1].SetActive (false);
			signObjsState [2].SetActive (false);
			break;
		case State.Signing:
			signObjsState [0].SetActive (false);
			signObjsState [1].SetActive (true);
			signObjsState [2].SetActive (false);
			break;
		case State.ToSign:
			signObjsState [0].SetActive (false);
			signObjsState [1].SetActive (false);
			signObjsState [2].SetActive (true);
			break;
		default:
			break;
		}
	}

	public void Initialize(int nIndex, State nState, int nItemID, int nItemCnt)
	{
		// A negative index hides the button and returns before any state, prefab or label is set.
		if (nIndex < 0) {
			gameObject.SetActive(false);
			return;
		}

		m_nState = nState;
		m_nIndex = nIndex;
		m_nItemID = nItemID;
		m_nItemCnt = nItemCnt;

		updateBkg ();

		GameObject itemPrefab;
		// Some item types load a fixed shared prefab. Others load a prefab named by item id, e.g.
		// a Coid item with id 200 loads "wmz_ui/sign/200_sign_content".
		ToolsUtil.SignType nSignType = ToolsUtil.getMessageTypeById(m_nItemID);
		switch (nSignType) {
		case ToolsUtil.SignType.Component_0:
			itemPrefab = Resources.Load ("wmz_ui/sign/bujian_biansuxiang_sign_content") as GameObject;
			break;
		case ToolsUtil.SignType.Component_1:
			itemPrefab = Resources.Load ("wmz_ui/sign/bujian_biansuxiang_sign_content") as GameObject;
			break;
		case ToolsUtil.SignType.Component_2:
			itemPrefab = Resources.Load ("wmz_ui/sign/bujian_luntai_sign_content") as GameObject;
			break;
		case ToolsUtil.SignType.Component_3:
			itemPrefab = Resources.Load ("wmz_ui/sign/bujian_danqiping_sign_content") as GameObject;
			break;
		case ToolsUtil.SignType.Part_1:
			itemPrefab = Resources.Load ("wmz_ui/sign/lingjian_tanhuang_sign_content") as GameObject;
			break;
		case ToolsUtil.SignType.Part_2:
			itemPrefab = Resources.Load ("wmz_ui/sign/lingjian_chilun_sign_content") as GameObject;
			break;
		case ToolsUtil.SignType.Part_3:
			itemPrefab = Resources.Load ("wmz_ui/sign/lingjian_xinpian_sign_content") as GameObject;
			break;
		case ToolsUtil.SignType.Part_4:
			itemPrefab = Resources.Load ("wmz_ui/sign/"+m_nItemID+"_sign_content") as GameObject;
			break;
		case ToolsUtil.SignType.Part_5:
			itemPrefab = Resources.Load ("wmz_ui/sign/"+m_nItemID+"_sign_content") as GameObject;
			break;
		case ToolsUtil.SignType.Part_6:
			itemPrefab = Resources.Load ("wmz_ui/sign/lingjian_yinqing_sign_content") as GameObject;
			break;
		case ToolsUtil.SignType.Part_7:
			itemPrefab = Resources.Load ("wmz_ui/sign/lingjian_biansuxiang_sign_content") as GameObject;
			break;
		case ToolsUtil.SignType.Part_8:
			itemPrefab = Resources.Load ("wmz_ui/sign/lingjian_luntai_sign_content") as GameObject;
			break;
		case ToolsUtil.SignType.Part_9:
			itemPrefab = Resources.Load ("wmz_ui/sign/lingjian_danqi_sign_content") as GameObject;
			break;
		case ToolsUtil.SignType.Coid:
			itemPrefab = Resources.Load ("wmz_ui/sign/"+m_nItemID+"_sign_content") as GameObject;
			break;
		case ToolsUtil.SignType.Diamonid:
			itemPrefab = Resources.Load ("wmz_ui/sign/"+m_nItemID+"_sign_content") as GameObject;
			break;
		case ToolsUtil.SignType.Exp:
			itemPrefab = Resources.Load ("wmz_ui/sign/"+m_nItemID+"_sign_content") as GameObject;
			break;
		default:
			itemPrefab = null;
			break;
		}
		// Also covers a named prefab that does not exist, since Resources.Load returns null when
		// nothing is found at the path.
		if (null == itemPrefab) {
			itemPrefab = Resources.Load ("wmz_ui/sign/100003_sign_content") as GameObject;
		}

		GameObject item = (GameObject)GameObject.Instantiate (itemPrefab);
		item.transform.parent = gameObject.transform;
		item.transform.localScale = Vector3.one;
		// Sets the world position to match the button so the reward sits on it after reparenting.
		item.transform.position = transform.position;
			
		item.transform.GetChild (0).GetComponent<UISprite> ().depth = 3;

		UILabel labelName  = transform.FindChild ("label_name").GetComponent<UILabel> ();
		labelName.text = ToolsUtil.getMessageNameById (m_nItemID);

		// With a count below 1 the count label is left untouched.
		if( m_nItemCnt >= 1 )
		{
			UILabel labelCnt = transform.FindChild ("label_cnt").GetComponent<UILabel> ();
			labelCnt.text = string.Format ("X{0}", m_nItemCnt);
		}
	}
}
