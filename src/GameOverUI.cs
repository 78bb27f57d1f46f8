/*
 * Shows the finished run time as six digit sprites whenever the panel is enabled, and the continue
 * button destroys the panel and restores normal time scale.
 */
using UnityEngine;

public class GameOverUI : MonoBehaviour {
    public UISprite[] timeSprite;
    private string timeString;
	void OnEnable(){
        timeString = GameInRunTime.instance.runTimeString;
        // runTimeString must have at least eight characters in two-digit groups; indices 2 and 5
        // are skipped, e.g. "01:23:45" gives sprites ending 0, 1, 2, 3, 4, 5.
        char[] chars = timeString.ToCharArray();
        timeSprite[0].spriteName = "car5_jiesuan_shuzi_" + chars[0];
        timeSprite[1].spriteName = "car5_jiesuan_shuzi_" + chars[1];
        timeSprite[2].spriteName = "car5_jiesuan_shuzi_" + chars[3];
        timeSprite[3].spriteName = "car5_jiesuan_shuzi_" + chars[4];
        timeSprite[4].spriteName = "car5_jiesuan_shuzi_" + chars[6];
        timeSprite[5].spriteName = "car5_jiesuan_shuzi_" + chars[7];
    }

	// Update is called once per frame
	void Update () {
	
	}
	void FixedUpdate(){

	}

    public void OnClickContinueButton() {
        Destroy(this.gameObject);
        Time.timeScale = 1;
    }
}
