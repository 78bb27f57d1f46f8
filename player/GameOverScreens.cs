using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// The result screens of a race (J24), all closed until the race ends. GameOver
	/// (WinGameOverUI, GameInUI.gameOverObj) holds: the result panel (winTopSprite: the win or
	/// lose banner and the reward rows the digits roll in), the card choice after a win
	/// (selectCardObj: WinGameOverReward deals the SelectRewardSlot cards into its grid; its
	/// continue button opens the reward rows, which credit the win), and the loss screen
	/// (failureTopSprite: GameOverFail, that the lose banner's button opens). The time panels
	/// CoinChallengeGameOver and GameOverUI are in the scene but nothing opens them.
	/// </summary>
	static partial void BuildGameOverScreens(GameObject container, GameObject gameInMain) {
		GameObject gameOver = Child(container, "GameOver", false);
		WinGameOverUI win = gameOver.AddComponent<WinGameOverUI>();
		gameInMain.GetComponent<GameInUI>().gameOverObj = gameOver;

		win.winTopSprite = Child(gameOver, "WinTop", false);
		win.winSprite = Child(win.winTopSprite, "WinSprite");
		win.loseSprite = Child(win.winTopSprite, "LoseSprite", false);
		ResultButton(win.loseSprite, "LoseContinueButton", gameOver, "OnClickContinueButton");
		win.strackRewardObj = ResultRow(win.winTopSprite, "TrackReward");
		win.strackReward = ResultSprites(win.strackRewardObj, "Digit", 6);
		win.strackCoinOrIntegral = new UISprite[] { ResultSprite(win.strackRewardObj, "Coin"), ResultSprite(win.strackRewardObj, "Integral") };
		win.strackCoinOrIntegral[1].gameObject.SetActive(false);
		win.performanceRewardObj = ResultRow(win.winTopSprite, "PerformanceReward");
		win.twoRewardLabel = win.performanceRewardObj.transform.GetChild(0).GetComponent<UILabel>();
		win.twoRewardTokenSprite = ResultSprite(win.performanceRewardObj, "Token");
		win.performanceReward = ResultSprites(win.performanceRewardObj, "Digit", 6);
		win.addRewardObj = ResultRow(win.winTopSprite, "AddReward");
		win.addReward = ResultSprites(win.addRewardObj, "Digit", 6);
		win.addCoinOrIntegral = new UISprite[] { ResultSprite(win.addRewardObj, "Coin"), ResultSprite(win.addRewardObj, "Integral") };
		win.addCoinOrIntegral[1].gameObject.SetActive(false);
		win.totalRewardObj = ResultRow(win.winTopSprite, "TotalReward");
		win.totalReward = ResultSprites(win.totalRewardObj, "Digit", 6);
		win.totalCoinOrintegral = new UISprite[] { ResultSprite(win.totalRewardObj, "Coin"), ResultSprite(win.totalRewardObj, "Integral") };
		win.totalCoinOrintegral[1].gameObject.SetActive(false);
		win.totalDiamonObj = Child(win.winTopSprite, "TotalDiamond", false);
		win.totalDiamonNumSprite = ResultSprites(win.totalDiamonObj, "Digit", 4);
		win.continueChallengeButton = ResultButton(win.winTopSprite, "ContinueChallengeButton", gameOver, "ContinueChallenge").GetComponent<UIButton>();
		win.backButton = ResultButton(win.winTopSprite, "ResultBackButton", gameOver, "BackToMainScreen").GetComponent<UIButton>();

		win.selectCardObj = Child(gameOver, "SelectCard", false);
		WinGameOverReward cards = win.selectCardObj.AddComponent<WinGameOverReward>();
		cards.cardGrid = Child(win.selectCardObj, "CardGrid").AddComponent<UIGrid>();
		cards.turnCardNumLabel = Child(win.selectCardObj, "TurnCardNum").AddComponent<UILabel>();
		cards.continueButton = ResultButton(win.selectCardObj, "CardContinueButton", gameOver, "SetWinGameOverReward").GetComponent<UIButton>();
		// a dealt card: face down (its back shown) until a tap turns it
		GameObject card = (GameObject)Resources.Load("WinGameOVer/SelectRewardSlot");
		if (card.transform.childCount == 0) {
			WinGameOverCardSlot slot = card.AddComponent<WinGameOverCardSlot>();
			slot.rewardSprite.gameObject.SetActive(false);
			slot.materialSprite.gameObject.SetActive(false);
		}

		win.failureTopSprite = Child(gameOver, "FailureTop", false);
		GameOverFail fail = win.failureTopSprite.AddComponent<GameOverFail>();
		fail.carIcon = Child(win.failureTopSprite, "CarIcon");
		fail.carPowerLabel = Child(win.failureTopSprite, "CarPower").AddComponent<UILabel>();
		fail.strongButton = ResultButton(win.failureTopSprite, "StrongButton", win.failureTopSprite, "StrongCar").GetComponent<UIButton>();
		ResultButton(win.failureTopSprite, "AgainButton", gameOver, "AgainOneTime");
		ResultButton(win.failureTopSprite, "FailBackButton", gameOver, "BackToMainScreen");

		GameObject coinOver = Child(container, "CoinChallengeGameOver", false);
		coinOver.AddComponent<CoinChallengeGameOver>().timeSprite = ResultSprites(coinOver, "Time", 6);
		ResultButton(coinOver, "CoinOverContinueButton", coinOver, "OnClickContinueButton");
		GameObject timeOver = Child(container, "GameOverUI", false);
		timeOver.AddComponent<GameOverUI>().timeSprite = ResultSprites(timeOver, "Time", 6);
		ResultButton(timeOver, "TimeOverContinueButton", timeOver, "OnClickContinueButton");
	}

	/// <summary>A reward row; its first child is the row's title, as WinGameOverUI relabels it.</summary>
	static GameObject ResultRow(GameObject parent, string name) {
		GameObject row = Child(parent, name);
		Child(row, "Title").AddComponent<UILabel>();
		return row;
	}

	static UISprite ResultSprite(GameObject parent, string name) {
		return Child(parent, name).AddComponent<UISprite>();
	}

	static UISprite[] ResultSprites(GameObject parent, string name, int count) {
		UISprite[] sprites = new UISprite[count];
		for (int i = 0; i < count; i++) {
			sprites[i] = ResultSprite(parent, name + i);
		}
		return sprites;
	}

	/// <summary>A button whose tap calls function on the target's script.</summary>
	static GameObject ResultButton(GameObject parent, string name, GameObject target, string function) {
		GameObject go = Child(parent, name);
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		go.AddComponent<UIButton>();
		return go;
	}
}
