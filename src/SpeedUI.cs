/*
 * Every 0.1 s of game time, while a current road exists and the kart is playing, converts the
 * player's speed to a three-digit value and sets one digit sprite per character.
 */
using UnityEngine;

public class SpeedUI : MonoBehaviour {
	public UISprite[] AcceleTexture;
	float timeTag = 0;
	// Use this for initialization
	void Start () {

	}

	void FixedUpdate () {
		if (RoadInfo.g_currentRoad != null && KartController.IsPlaying () && timeTag < Time.time) {
			timeTag = Time.time + 0.1f;
			// The speed is scaled by 75/22.5, clamped at 0, raised to the power 1.1 and capped at
			// 999. For example, speed 9 gives 30, then about 42.2, printed as "042".
			float r = RoadInfo.g_currentRoad.GetPlayerSpeed ()*75/22.5f;
			if(RoadInfo.g_currentRoad != null){
				if (r < 0)
					r = 0.0f;
				r = Mathf.Pow (r , 1.1f);
				if( r > 999 )
				r = 999;
				string v = string.Format ("{0:000}", r);
				char[] arr = v.ToString().ToCharArray();
				for (int i = 0; i < arr.Length; ++i) 
				{
					if (arr.Length > 0) {
						AcceleTexture [i].spriteName = "btn_youxinei_huangshu" + arr [i];
					}
				}
			}
		}
	}
}
