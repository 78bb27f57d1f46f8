using UnityEngine;

public static partial class Scenes {
	/// <summary>The panels that MainScreenTopDataManager opens by index, with the names they get when no other screen built them.</summary>
	static readonly string[] topPanelNames = {
		"Set", "PlayerMessage", "WlanNet", "Mission", "CarTeamRename", "UserAbout", "ActiveCode", "Quit", "About", "Vip", "SevenDay",
	};

	static GameObject wiredGuidePrefab;

	/// <summary>
	/// Top bar, the player message with team rename, the story chat and the tutorial prefab.
	/// Runs after the other main-screen screens, so a panel of MainScreenObjs that another screen already set stays.
	/// </summary>
	static partial void BuildProfileScreens(GameObject container) {
		GameObject topData = container.transform.Find("TopData").gameObject;
		MainScreenTopDataManager top = topData.GetComponent<MainScreenTopDataManager>();
		top.coinLabel = Child(topData, "CoinLabel").AddComponent<UILabel>();
		top.diamonLabel = Child(topData, "DiamonLabel").AddComponent<UILabel>();
		top.playerLevelLabel = Child(topData, "LevelLabel").AddComponent<UILabel>();
		top.playerName = Child(topData, "TeamName").AddComponent<UILabel>();
		top.currentExpSprite = Child(topData, "ExpSprite").AddComponent<UISprite>();
		MessageButton(topData, "PlayerLevelButton", topData, "PlayerLevelButton");
		MessageButton(topData, "SetButton", topData, "OnClickSetButton");

		GameObject[] panels = top.MainScreenObjs;
		if (panels == null || panels.Length < topPanelNames.Length) {
			top.MainScreenObjs = new GameObject[topPanelNames.Length];
			if (panels != null) {
				panels.CopyTo(top.MainScreenObjs, 0);
			}
			panels = top.MainScreenObjs;
		}
		for (int i = 0; i < panels.Length; i++) {
			if (panels[i] == null) {
				Transform built = container.transform.Find(topPanelNames[i]);
				panels[i] = built != null ? built.gameObject : Child(container, topPanelNames[i], false);
			}
		}

		// The settings panel's about, more and activation-code buttons that Start places.
		GameObject set = panels[0];
		top.aboutAndMoreAndAcode = new GameObject[] {
			MessageButton(set, "AboutButton", topData, "AboutButton"),
			MessageButton(set, "MoreButton", topData, "MoreButton"),
			MessageButton(set, "ActiveCodeButton", topData, "ActiveCodeButton"),
		};
		top.aboutLabel = Child(panels[8], "AboutLabel").AddComponent<UILabel>();
		top.preferLabel = Child(panels[8], "PreferLabel").AddComponent<UILabel>();
		panels[8].AddComponent<AboutMessage>();
		MessageButton(panels[8], "CloseButton", panels[8], "OnClickCloseButton");
		// the user terms, a dialog over the settings as in the race's pause
		MessageButton(set, "UserAboutButton", topData, "UserAboutButton");
		panels[5].AddComponent<UseRule>();
		MessageButton(panels[5], "CloseButton", panels[5], "OnClickCloseButton");

		// Activation code (AcodeExchange, a dialog over the settings): ActiveCodeButton clears "jihuoma/shurukuang/Input" and its label.
		GameObject input = Child(Child(Child(panels[6], "jihuoma"), "shurukuang"), "Input");
		top.exchangeCodeInput = input.AddComponent<UIInput>();
		top.exchangeCodeInput.label = Child(input, "Label").AddComponent<UILabel>();
		MessageButton(panels[6], "ExchangeButton", topData, "onClickExchangeButton");
		panels[6].AddComponent<AcodeExchange>();
		MessageButton(panels[6], "CloseButton", panels[6], "OnClickCloseButton");

		BuildPlayerMessage(panels[1], panels[4], topData);
		BuildChat(container);
		WireGuidePrefab();
	}

	/// <summary>The player message (level, exp, team name, id) and the rename dialog whose input runs the word filter.</summary>
	static void BuildPlayerMessage(GameObject messageObj, GameObject renameObj, GameObject topData) {
		MainScreenPlayerMessage message = messageObj.AddComponent<MainScreenPlayerMessage>();
		message.playerLevelSprite = new UISprite[3];
		for (int i = 0; i < 3; i++) {
			message.playerLevelSprite[i] = Child(messageObj, "LevelDigit" + i).AddComponent<UISprite>();
		}
		message.carTeamNameLabel = Child(messageObj, "TeamName").AddComponent<UILabel>();
		message.expLabel = Child(messageObj, "ExpLabel").AddComponent<UILabel>();
		message.idLabel = Child(messageObj, "IdLabel").AddComponent<UILabel>();
		message.getIdButton = MessageButton(messageObj, "GetIdButton", messageObj, "OnClickGetPlayerID").AddComponent<UIButton>();
		MessageButton(messageObj, "RenameButton", topData, "CarTeamButton");
		MessageButton(messageObj, "CloseButton", messageObj, "OnClickCloseButton");

		CarTeamRename rename = renameObj.AddComponent<CarTeamRename>();
		GameObject nameInput = Child(renameObj, "NameInput");
		rename.nameLabel = nameInput.AddComponent<UIInput>();
		rename.nameLabel.label = Child(nameInput, "Label").AddComponent<UILabel>();
		InputOnChange onChange = nameInput.AddComponent<InputOnChange>();
		onChange.target = topData;
		onChange.functionName = "OnChangeText";
		message.carTeamNameInput = rename.nameLabel;
		MessageButton(renameObj, "EnsureButton", messageObj, "OnClickTeamNameEnsure");
		MessageButton(renameObj, "CloseButton", renameObj, "OnClickCloseButton");
	}

	/// <summary>The tutorial's story chat shown on the main screen until the first race (tutorial state "Guide" 0); a tap on it shows the next line.</summary>
	static void BuildChat(GameObject container) {
		GameObject chatObj = Child(container, "Chat", NewPlayerGuideFunc.isNewPlayerGuide && PlayerPrefs.GetInt("Guide", 0) == 0);
		MainScreenChatManager chat = chatObj.AddComponent<MainScreenChatManager>();
		chat.chatLabel = Child(chatObj, "ChatLabel").AddComponent<UILabel>();
		// each speaker's name shows with the icon that OnClickDown shows
		chat.leftIcon = Child(chatObj, "LeftIcon").AddComponent<UISprite>();
		chat.rightIcon = Child(chatObj, "RightIcon", false).AddComponent<UISprite>();
		chat.leftPeopleName = Child(chat.leftIcon.gameObject, "LeftName").AddComponent<UILabel>();
		chat.rightPeopleName = Child(chat.rightIcon.gameObject, "RightName").AddComponent<UILabel>();
		MessageButton(chatObj, "NextButton", chatObj, "OnClickDown");
	}

	/// <summary>
	/// The tutorial prefab that NewPlayerGuideFunc instantiates under "Container": its manager, the step label and
	/// the guide button whose tap goes to OnClickNextGuide.
	/// </summary>
	static void WireGuidePrefab() {
		GameObject guide = Resources.Load<GameObject>("NewPlayerGuidePrefab/NewPlayerGuide");
		if (ReferenceEquals(guide, wiredGuidePrefab)) {
			return;
		}
		wiredGuidePrefab = guide;
		NewPlayerGuideManager manager = guide.AddComponent<NewPlayerGuideManager>();
		manager.guideLabel = Child(guide, "GuideLabel").AddComponent<UILabel>();
		manager.newGuideBlackSprites = new UISprite[5];
		for (int i = 0; i < 5; i++) {
			manager.newGuideBlackSprites[i] = Child(guide, "Black" + i, false).AddComponent<UISprite>();
		}
		GameObject button = MessageButton(guide, "GuideButton", guide, "OnClickNextGuide");
		button.AddComponent<BoxCollider>();
		manager.guideButton = button.AddComponent<UIButton>();
	}
}

/// <summary>
/// NGUI's UIInput.onChange as the inspector wires it: each change of the input's text is sent, with the input,
/// to functionName on target.
/// </summary>
public class InputOnChange : MonoBehaviour {
	public GameObject target;
	public string functionName;
	string seen;

	void Update() {
		UIInput input = GetComponent<UIInput>();
		if (input.value != seen) {
			target.SendMessage(functionName, input, SendMessageOptions.DontRequireReceiver);
			seen = input.value;
		}
	}
}
