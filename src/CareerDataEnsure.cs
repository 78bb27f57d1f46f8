using UnityEngine;

public class CareerDataEnsure : MonoBehaviour {
	//game track sprite
	public UISprite gameTrackMode;
	//game mode sprite
	public UISprite gameModeSprite;
	public UILabel gameTrackDescriptionLabel;
	public UILabel passConditionLabel;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Only the track description is filled in.
	/// </summary>
	public void SetSlotData(LevelData careerData){
		gameTrackDescriptionLabel.text=careerData.TrackDescription;
	}
}
