/*
 * Shows one reward. Id 0 stands for the next package and shows the level needed for nextId; 100003
 * and 100002 show coin and diamond amounts; any other id is looked up as a part and shown with its
 * type sprite, name and count.
 */
using UnityEngine;

public class LevelGiftSlot : MonoBehaviour {

	public UISprite[] rewardSprite;

	public UILabel rewardLabel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnSetLevelGiftData(int id,int num,int nextId){
		// nextId is used only in this branch.
		if(id == 0){
			rewardSprite[3].gameObject.SetActive(true);
			rewardLabel.text = string.Format(MyLocalization.getMessageByKey("LEVELPACKAGE",Language.chinese),LevelPackageData.getBaseLevelPackageDataById(nextId).needLevel);
		}else{
			switch(id){
			case 100003:
				rewardSprite[0].gameObject.SetActive(true);
				rewardLabel.text = MyLocalization.getMessageByKey("REWARDGOLD",Language.chinese) + num;
				break;
			case 100002:
				rewardSprite[1].gameObject.SetActive(true);
				rewardLabel.text = MyLocalization.getMessageByKey("REWARDDIAMON",Language.chinese) + num;
				break;
			default:
				rewardSprite[2].gameObject.SetActive(true);
				rewardSprite[2].spriteName = GeneralUtil.partTypeName(PartData.getBasePartDataById(id));
				rewardLabel.text = PartData.getBasePartDataById(id).partName+ "x" + num;
				break;
			}
		}
	}
}
