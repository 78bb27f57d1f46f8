/*
 * On Awake, loads the map prefab named by the saved "MapType" value, parents a renamed copy here,
 * and activates the matching child under "Paths".
 */
using UnityEngine;
using System.Text;

public class MapActive : MonoBehaviour {

    private float mapLevel;
    private GameObject mapClone;
    // Use this for initialization
    void Awake () {

        mapLevel = PlayerPrefs.GetFloat("MapType", 1.0f);

        //加载地图
        StringBuilder mapModeNameBuilder = new StringBuilder(mapLevel.ToString());
        // A stored 2 gives "MapsModel/Map_2", the clone is named "Map_2", and "Paths/Map_2" must
        // exist under this object.
        mapModeNameBuilder.Insert(0, "MapsModel/Map_");
        mapClone = (GameObject) Instantiate(Resources.Load(mapModeNameBuilder.ToString()));

        //换名字
        StringBuilder cloneNameBuilder = new StringBuilder(mapLevel.ToString());
        cloneNameBuilder.Insert(0, "Map_");
        mapClone.name = cloneNameBuilder.ToString();
        mapClone.transform.parent = this.transform;
        //处理路径
        Transform ppp = this.transform.FindChild("Paths").transform;
		Transform pathTransform = ppp.FindChild(cloneNameBuilder.ToString());
		pathTransform.gameObject.SetActive(true);
    }
}
