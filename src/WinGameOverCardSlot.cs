/*
 * One face-down reward card on the win screen. SetData shows the count and resolves the id as gold
 * (100003), diamonds (100002), a part or a component, falling back to gold when nothing matches.
 * OnClick works only while the shared WinGameOverReward still has flips left and this card is not
 * yet revealed. It then reveals the card, credits the reward, lowers the flip counts and saves the
 * user data.
 */
using UnityEngine;

public class WinGameOverCardSlot : MonoBehaviour {
    public UISprite bgSprite;
    public UISprite rewardSprite;
    public UILabel nameLabel;
    public UISprite textureSpite;
    public UILabel numLabel;
    public UISprite materialSprite;
    private int cardID;
    private int num;
    private ComponentData _componentData;
    private PartData _partData;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetData(int _cardId,int _num) {
        // The label shows the count passed in, e.g. "x20", even when the id later falls back to
        // gold.
        numLabel.text = "x" +_num.ToString();
        num = _num;
        cardID = _cardId;
        switch (cardID) {
            case 100003:
                nameLabel.text = "金币";
                textureSpite.spriteName = "car_xuanche_jinbi";
                break;
            case 100002:
                nameLabel.text = "钻石";
                textureSpite.spriteName = "car_xuanche_zuanshi";
                break;
            default:
                // Parts are looked up before components, so for an id found as a part the
                // component table is never checked and _componentData stays unset.
                _partData = PartData.getBasePartDataById(_cardId);
                if (_partData == null)
                {

                    _componentData = ComponentData.getBaseComponentDataById(_cardId);
                    if (_componentData == null)
                    {
                        nameLabel.text = "金币";
                        textureSpite.spriteName = "car_xuanche_jinbi";
                        // cardID becomes the gold id, so OnClick credits gold for an unknown id,
                        // keeping the original count.
                        cardID = 100003;
                    }
                    else {
                        textureSpite.gameObject.SetActive(false);
                        materialSprite.gameObject.SetActive(true);
                        nameLabel.text = _componentData.componentName;
                        // Component types 0 to 3 pick an icon; any other type leaves
                        // materialSprite's sprite name as it was.
                        switch (_componentData.componentType) {
                            case 0:
                                materialSprite.spriteName = "car_gaizhuang_yinqing";
                                break;
                            case 1:
                                materialSprite.spriteName = "car_gaizhuang_biansu";
                                break;
                            case 2:
                                materialSprite.spriteName = "car_gaizhuang_luntai";
                                break;
                            case 3:
                                materialSprite.spriteName = "car_gaizhuang_danqi";
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    textureSpite.gameObject.SetActive(false);
                    materialSprite.gameObject.SetActive(true);
                    nameLabel.text = _partData.partName;
                    materialSprite.spriteName = GeneralUtil.partTypeName(_partData);
                }
                break;
        }
    }

    public void OnClick() {
        WinGameOverReward.instance.continueButton.gameObject.SetActive(true);
        // An active rewardSprite marks a card already revealed, so clicking it again does nothing.
        // The continue button is shown on every click, even when no flips remain.
        if (WinGameOverReward.instance.currentTurnCardNum > 0&&!rewardSprite.gameObject.activeSelf) {
            UserHelper userHelper = new UserHelper();
            // User data is loaded fresh on each valid click and saved at the end with
            // saveUserMessage(true).
            userHelper.initUserMessage();
            bgSprite.gameObject.SetActive(false);
            rewardSprite.gameObject.SetActive(true);
            switch (cardID) {
                case 100003:
                    userHelper.goldNumber += num;
                    break;
                case 100002:
                    userHelper.diamondsNumber += num;
                    break;
                default:
                    // Only the table entry SetData found is set, so exactly one of these adds runs
                    // for a part or component card.
                    if (_partData != null) {
                        PartData.addPartDataMessage(_partData, num, false);
                    }
                    if (_componentData != null) {
                        ComponentData.addComponentMessage(_componentData, num, false);
                    }
                    break;
            }
            // The stored turnCardNum is lowered only while above zero, so it never goes negative.
            // The screen's currentTurnCardNum drops in both branches, and both branches refresh
            // the label.
            if (userHelper.turnCardNum > 0)
            {
                userHelper.turnCardNum--;

                WinGameOverReward.instance.currentTurnCardNum--;

                WinGameOverReward.instance.turnCardNumLabel.text = WinGameOverReward.instance.currentTurnCardNum.ToString();
            }
            else {
                WinGameOverReward.instance.currentTurnCardNum--;
                WinGameOverReward.instance.turnCardNumLabel.text = WinGameOverReward.instance.currentTurnCardNum.ToString();
            }
            userHelper.saveUserMessage(true);
        }
        else {
            return;
        }
    }
}
