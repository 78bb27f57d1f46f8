/*
 * When enabled, copies the run-time string from GameInRunTime.instance and shows six of its
 * characters as digit sprites. The continue button destroys this panel, restores normal time scale
 * and loads GameModeSelect.
 */
using UnityEngine;

public class CoinChallengeGameOver : MonoBehaviour 
{
	public UISprite[] timeSprite;
	
	private string timeString;
	
	#region internal functions
	void OnEnable()
	{
		timeString = GameInRunTime.instance.runTimeString;
		char[] charTime = timeString.ToCharArray();
		// Indices 2 and 5 are skipped, so the string is read as three two-character groups split
		// by single separators, e.g. "01:23:45".
		timeSprite[0].spriteName = "car5_jiesuan_shuzi_" + charTime[0];
		timeSprite[1].spriteName = "car5_jiesuan_shuzi_" + charTime[1];
		timeSprite[2].spriteName = "car5_jiesuan_shuzi_" + charTime[3];
		timeSprite[3].spriteName = "car5_jiesuan_shuzi_" + charTime[4];
		timeSprite[4].spriteName = "car5_jiesuan_shuzi_" + charTime[6];
		timeSprite[5].spriteName = "car5_jiesuan_shuzi_" + charTime[7];
	}
	
	void Update() 
	{
		
	}
	
	void FixedUpdate() 
	{
		
	}
	
	#endregion
	
	#region public functions
	public void OnClickContinueButton()
	{
		Destroy(gameObject);
		Time.timeScale = 1;
		Application.LoadLevel("GameModeSelect");
	}
	#endregion
}
