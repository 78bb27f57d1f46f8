using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// The result screens of a race, all closed until the race ends. GameOver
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
		Button(win.loseSprite, "LoseContinueButton", gameOver, "OnClickContinueButton");
		win.strackRewardObj = ResultRow(win.winTopSprite, "TrackReward");
		win.strackReward = Widgets<UISprite>(win.strackRewardObj, "Digit", 6);
		win.strackCoinOrIntegral = new UISprite[] { Widget<UISprite>(win.strackRewardObj, "Coin"), Widget<UISprite>(win.strackRewardObj, "Integral") };
		win.strackCoinOrIntegral[1].gameObject.SetActive(false);
		win.performanceRewardObj = ResultRow(win.winTopSprite, "PerformanceReward");
		win.twoRewardLabel = win.performanceRewardObj.transform.GetChild(0).GetComponent<UILabel>();
		win.twoRewardTokenSprite = Widget<UISprite>(win.performanceRewardObj, "Token");
		win.performanceReward = Widgets<UISprite>(win.performanceRewardObj, "Digit", 6);
		win.addRewardObj = ResultRow(win.winTopSprite, "AddReward");
		win.addReward = Widgets<UISprite>(win.addRewardObj, "Digit", 6);
		win.addCoinOrIntegral = new UISprite[] { Widget<UISprite>(win.addRewardObj, "Coin"), Widget<UISprite>(win.addRewardObj, "Integral") };
		win.addCoinOrIntegral[1].gameObject.SetActive(false);
		win.totalRewardObj = ResultRow(win.winTopSprite, "TotalReward");
		win.totalReward = Widgets<UISprite>(win.totalRewardObj, "Digit", 6);
		win.totalCoinOrintegral = new UISprite[] { Widget<UISprite>(win.totalRewardObj, "Coin"), Widget<UISprite>(win.totalRewardObj, "Integral") };
		win.totalCoinOrintegral[1].gameObject.SetActive(false);
		win.totalDiamonObj = Child(win.winTopSprite, "TotalDiamond", false);
		win.totalDiamonNumSprite = Widgets<UISprite>(win.totalDiamonObj, "Digit", 4);
		win.continueChallengeButton = Button(win.winTopSprite, "ContinueChallengeButton", gameOver, "ContinueChallenge");
		win.backButton = Button(win.winTopSprite, "ResultBackButton", gameOver, "BackToMainScreen");

		win.selectCardObj = Child(gameOver, "SelectCard", false);
		WinGameOverReward cards = win.selectCardObj.AddComponent<WinGameOverReward>();
		cards.cardGrid = Child(win.selectCardObj, "CardGrid").AddComponent<UIGrid>();
		cards.turnCardNumLabel = Child(win.selectCardObj, "TurnCardNum").AddComponent<UILabel>();
		cards.continueButton = Button(win.selectCardObj, "CardContinueButton", gameOver, "SetWinGameOverReward");
		// a dealt card: face down (its back shown) until a tap turns up the face with the reward's name,
		// amount and icon
		GameObject card = (GameObject)Resources.Load("WinGameOVer/SelectRewardSlot");
		if (card.transform.childCount == 0) {
			WinGameOverCardSlot slot = card.AddComponent<WinGameOverCardSlot>();
			slot.rewardSprite.gameObject.SetActive(false);
			slot.materialSprite.gameObject.SetActive(false);
			foreach (Component onFace in new Component[] { slot.nameLabel, slot.numLabel, slot.textureSpite, slot.materialSprite }) {
				onFace.transform.parent = slot.rewardSprite.transform;
			}
		}

		win.failureTopSprite = Child(gameOver, "FailureTop", false);
		GameOverFail fail = win.failureTopSprite.AddComponent<GameOverFail>();
		fail.carIcon = Child(win.failureTopSprite, "CarIcon");
		fail.carPowerLabel = Child(win.failureTopSprite, "CarPower").AddComponent<UILabel>();
		fail.strongButton = Button(win.failureTopSprite, "StrongButton", win.failureTopSprite, "StrongCar");
		Button(win.failureTopSprite, "AgainButton", gameOver, "AgainOneTime");
		Button(win.failureTopSprite, "FailBackButton", gameOver, "BackToMainScreen");

		GameObject coinOver = Child(container, "CoinChallengeGameOver", false);
		coinOver.AddComponent<CoinChallengeGameOver>().timeSprite = Widgets<UISprite>(coinOver, "Time", 6);
		Button(coinOver, "CoinOverContinueButton", coinOver, "OnClickContinueButton");
		GameObject timeOver = Child(container, "GameOverUI", false);
		timeOver.AddComponent<GameOverUI>().timeSprite = Widgets<UISprite>(timeOver, "Time", 6);
		Button(timeOver, "TimeOverContinueButton", timeOver, "OnClickContinueButton");
	}

	/// <summary>A reward row; its first child is the row's title, as WinGameOverUI relabels it.</summary>
	static GameObject ResultRow(GameObject parent, string name) {
		GameObject row = Child(parent, name);
		Child(row, "Title").AddComponent<UILabel>();
		return row;
	}
}
