/*
 * Shows one owned part in the part grid from its PartData and keeps a selection flag that batch
 * sale reads. An NGUI click on the slot opens the general notice dialog with the part to sell.
 */
using UnityEngine;

public class MainScreenPartHouseSlot : MonoBehaviour {
    public UISprite partSlotBgTexture;
    public UISprite partSlotTexture;
    public UILabel partName;
    public UISprite[] starSprites;
    public UILabel partLevel;
    [HideInInspector]
    public PartData partSlotData;
    public int type;
    [HideInInspector]
    public bool isSelect = false;
    public UISprite selectSprite;

    /// <summary>
    /// Start runs after SetPartData, which the grid calls right after Instantiate, so every new
    /// slot begins unselected with its marker hidden.
    /// </summary>
    void Start() {
        this.isSelect = false;
        this.selectSprite.gameObject.SetActive(this.isSelect);
    }

    void Update() {

    }

    public void OnClickSelect() {
        this.isSelect = !this.isSelect;
        this.selectSprite.gameObject.SetActive(this.isSelect);
    }

    public void SetPartData(PartData _partData) {
        this.partSlotData = _partData;
        this.partName.text = this.partSlotData.partName;
        this.type = (this.partSlotData.partType);

        // Star levels 1 to 5 pick the matching background; any other value falls back to the first
        // one.
        switch(this.partSlotData.partStarLevel) {
            case 1:
                this.partSlotBgTexture.spriteName = "car_gaizhuang_daojudi1";
                break;
            case 2:
                this.partSlotBgTexture.spriteName = "car_gaizhuang_daojudi2";
                break;
            case 3:
                this.partSlotBgTexture.spriteName = "car_gaizhuang_daojudi3";
                break;
            case 4:
                this.partSlotBgTexture.spriteName = "car_gaizhuang_daojudi4";
                break;
            case 5:
                this.partSlotBgTexture.spriteName = "car_gaizhuang_daojudi5";
                break;
            default:
                this.partSlotBgTexture.spriteName = "car_gaizhuang_daojudi1";
                break;
        }

        // Stars with an index below partStarLevel are shown, so level 3 lights the first three and
        // hides the rest.
        for(int i = 0; i < this.starSprites.Length; i++) {
            if(i < partSlotData.partStarLevel) {
                this.starSprites[i].gameObject.SetActive(true);
            }
            else {
                this.starSprites[i].gameObject.SetActive(false);
            }
        }
        this.partSlotTexture.spriteName = GeneralUtil.partTypeName(this.partSlotData);
    }

    void OnClick() {
        GameObject obj = GeneralUtil.GeneralNoticeButton();
        obj.GetComponent<GeneralManager>().SetSalePartData(this.partSlotData);
    }


}
