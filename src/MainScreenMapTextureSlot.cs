/*
 * Fills a part's texture card with its name, its icon and one get-way entry per chapter level,
 * rebuilding the entries in getWayGrid on each call.
 */
using UnityEngine;

public class MainScreenMapTextureSlot : MonoBehaviour {
	public UILabel nameLabel;
	public UISprite textureSprite;
	public UIGrid getWayGrid;
	private GameObject getWayObj;
	private GameObject getWayObjClon;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetTextureData(PartData _partData,string textureName){
		// The entry prefab is loaded only while the grid is empty and is kept for later calls.
		// Because Destroy is deferred, childCount stays fixed during this loop.
		if (getWayGrid.transform.childCount == 0) {
			getWayObj = Resources.Load ("MainScreenPrefabs/MainScreenBlueTexture/BlueTextureGetWaySlot") as GameObject;
		} else {
			for (int i = 0; i < getWayGrid.transform.childCount; i++) {
				Destroy (getWayGrid.transform.GetChild (i).gameObject);
			}
		}
		// An empty textureName falls back to the icon for the part's type.
		if (textureName != string.Empty) {
			textureSprite.spriteName = textureName;
		} else {
			textureSprite.spriteName = GeneralUtil.partTypeName(_partData);
		}

		nameLabel.text = _partData.partName;
		for (int i = 0; i < _partData.partGetChapterLevels.Length; i++) {
			getWayObjClon = GameObject.Instantiate (getWayObj) as GameObject;
			getWayObjClon.transform.parent = getWayGrid.transform;
			getWayObjClon.transform.localPosition = Vector3.zero;
			getWayObjClon.transform.localScale = Vector3.one;
			getWayObjClon.name = getWayObj.name + i;
			getWayObjClon.GetComponent<MainScreenPartGetWay> ().SetGetWay (_partData,i);
		}
		getWayGrid.enabled = true;
	}

}
