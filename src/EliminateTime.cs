/*
 * Shows one countdown digit sprite picked by the truncated value passed to UpdateEliminateTime. It
 * swaps in the matching animator controller and plays the countdown sound when the digit changes.
 */
using UnityEngine;

public class EliminateTime : MonoBehaviour
{
	public UISprite timeSprite;
	
	float ticks_Time;
	
	public RuntimeAnimatorController[] runtimeAnimatorController;
	
	private static readonly string[] g_strIndex2Name = new string[]{"car_jinbiaosai_zi_daojishi_1","car_jinbiaosai_zi_daojishi_2","car_jinbiaosai_zi_daojishi_3",
		"car_jinbiaosai_zi_daojishi_4", "car_jinbiaosai_zi_daojishi_5"};
	
	#region internal functions 
	void Start () 
	{	
		
	}
	
	#endregion
	#region public functions 
	public void UpdateEliminateTime(float timenum)
	{
		// Comparing before assigning makes the sound play once per digit change, not on every
		// call. The truncated value must be 0–4, or the lookup throws.
		if(!timeSprite.spriteName.Equals(g_strIndex2Name[(int)timenum]))
		{
			AudioSource.PlayClipAtPoint(SoundManager.normalCountDownClip, transform.localPosition, SoundManager.vol);
		}
		
		timeSprite.spriteName = g_strIndex2Name[(int)timenum];
		timeSprite.GetComponent<Animator>().runtimeAnimatorController = runtimeAnimatorController[(int)timenum];
	}
	#endregion
}
