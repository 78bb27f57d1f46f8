/*
 * Shows a random tip and the progress of an asynchronous scene load started by SetSceneName.
 * Update copies that progress into textLoading each frame.
 */
using System.Collections;
using Mono.Data.Sqlite;
using System.Timers;
using UnityEngine;
using SmartLocalization;

public class Loading : MonoBehaviour
{
	private AsyncOperation async;

	private bool isLoading;

	public UILabel textLoading;

	public UILabel tipLabel;

	private string[] tipsString = new string[]
	{
		"加速板可以瞬间提高赛车的速度。", 
		"重力操作的感应是很灵敏的，晃动手机的幅度不要过大哦！", 
		"完成任务能够获得金币、经验、道具和钻石的奖励！", 
		"经常关注活动，我们会不时放出惊喜哦~", 
		"获得兑换码时，可以在主页设置界面进行换取。", 
		"发动冲刺时，能够撞翻对手的赛车！", 
		"超车时避免追尾，尝试从边侧挤开对手！"
	};

	public void SetSceneName(string sceneName)
	{
		// The int overload's upper bound is exclusive, so every tip index can come up.
		int tipIndex = UnityEngine.Random.Range(0, tipsString.Length);
		tipLabel.text = tipsString[tipIndex];
		async = Application.LoadLevelAsync(sceneName);
		loadingScene(sceneName);
	}

	private IEnumerator loadingScene(string sceneName)
	{
		while (!(async.progress < 0.9f))
		{
			yield return async;
		}
	}

	private void Update()
	{
		if (async != null)
		{
			ToolsUtil.debugLog("@#$ async=" + async + ",async.progress=" + async.progress);
			// Unity's load progress stops at 0.9 until activation, so 0.456 shows "46" and 0.9 or
			// above shows "99".
			if (async.progress < 0.9f)
			{
				textLoading.text = Mathf.RoundToInt(async.progress * 100f).ToString();
			}
			else
			{
				textLoading.text = "99";
				isLoading = false;
			}
		}
	}
}
