/*
 * Plays a scripted dialogue parsed from a JSON text resource at Start. Entry 0 is shown first.
 * Each OnClickDown advances id to the next entry and places its speaker on the left or right
 * according to isLeft. After the last entry, the dialogue object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MainScreenChatManager : MonoBehaviour {
	private List<ChatData> peopleChatDataList;
	public string[] dialouge;
	private int stringChatNum;
	public UILabel chatLabel;
	public UISprite leftIcon;
	public UISprite rightIcon;
	public UILabel leftPeopleName;
	public UILabel rightPeopleName;
	private int peopleIdLeft;
	private int peopleIdRight;
	private bool isLeft;
	private string[] chatWords;
	/// <summary>
	/// Index of the entry on screen. It starts at 0 because Start displays entry 0.
	/// </summary>
	private int id=0;//the num of chat.always be 0

	// Use this for initialization
	void Start () {
		ChatData chatData = new ChatData ();
		// The resource must exist. A failed load leaves textAsset null, and reading its text then
		// throws.
		TextAsset textAsset = Resources.Load ("JsonFile/mapChatJson/chat1_1") as TextAsset;
		string jsonMessageStr = textAsset.text;
		peopleChatDataList = chatData.getChatList (jsonMessageStr);
		SetPeopleChatData (peopleChatDataList);
	}

	public void SetPeopleChatData(List<ChatData> _peopleChatDataList){
		// Entry 0 always goes to the left icon and name, whatever its isLeft flag says.
		leftPeopleName.text = GetPeopleName (_peopleChatDataList[0].peopleId);
		chatLabel.text = GetPeopleChatWord (0);
		leftIcon.spriteName = GetPeopleChatIcon (0);
		stringChatNum = 0;
	}

	private string GetPeopleName(int ID){
		string chatName = string.Empty;
		// Speaker id 0 gets the first fixed name, and any other id gets the second.
		if (ID == 0) {
			chatName = "终 极";
		} else {
			chatName = "狂 飙";
		}
		return chatName;
	}

	private string GetPeopleChatWord(int ID){
		string chatWord = string.Empty;
		// Returns an empty string when ID is outside the list.
		for (int i = 0; i < peopleChatDataList.Count; i++) {
			if (ID == i) {
				chatWord = peopleChatDataList[i].peopleChatWord;
			}	
		}
		return  chatWord;
	}

	private string GetPeopleChatIcon(int ID){
		string chatIcon = string.Empty;
		for (int i = 0; i < peopleChatDataList.Count; i++) {
			if (ID == i) {
				chatIcon = peopleChatDataList[i].peopleIcon;
			}	
		}
		return  chatIcon;
	}

	// Update is called once per frame
	void Update () {

	}

	//When click  this button,it will appear another people and chat messagess
	public void OnClickDown(){
		id++;
		// With three entries, the first two clicks show entries 1 and 2. The third click reaches
		// id 3 and destroys the object.
		if (id >= peopleChatDataList.Count) {
			Destroy(this.gameObject);
		} else if (peopleChatDataList [id].isLeft) {
			chatLabel.text = GetPeopleChatWord (id);
			leftIcon.gameObject.SetActive(true);
			rightIcon.gameObject.SetActive(false);
			leftIcon.spriteName = GetPeopleChatIcon (id);
			leftPeopleName.text = GetPeopleName(peopleChatDataList [id].peopleId);
		} else {
			chatLabel.text = GetPeopleChatWord (id);
			leftIcon.gameObject.SetActive(false);
			rightIcon.gameObject.SetActive(true);
			rightIcon.spriteName = GetPeopleChatIcon (id);
			rightPeopleName.text = GetPeopleName(peopleChatDataList [id].peopleId);
		}

	}

}
