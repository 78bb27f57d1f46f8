using UnityEngine;
public class GameModeTop : MonoBehaviour {

    public UILabel coinNumLabel;
    public UILabel diamonNumLabel;

	// Use this for initialization
	void Start () {
        // Shows the stored coin and diamond counts once at start; missing keys show 0.
        coinNumLabel.text = PlayerPrefs.GetInt("PlayerCoin").ToString();
        diamonNumLabel.text = PlayerPrefs.GetInt("PlayerDiamon").ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
