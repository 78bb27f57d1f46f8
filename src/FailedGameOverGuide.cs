/*
 * Grants a starting component and opens the main screen: Start picks the first base component
 * whose componentType is 0 and shows its name, and the confirm button adds that component and
 * loads MainScreen.
 */
using UnityEngine;
using System.Collections.Generic;

public class FailedGameOverGuide : MonoBehaviour {
	public UILabel componentNameLabel;
	private ComponentData currentAddComponent;
	// Use this for initialization
	void Start () {
		List<ComponentData> componentList = ComponentData.getBaseComponentDataList();
		for(int i = 0; i < componentList.Count; i++){
			ComponentData com = componentList[i];
			//找到引擎配件数据,赋值给当前添加的配件
			if(com.componentType == 0){
				currentAddComponent = com;
				setComponentNameLabelText(currentAddComponent.componentName);
				break;
			}
		}
	}
	
	public void setComponentNameLabelText(string componentname){
		componentNameLabel.text = componentname;
	}
	
	//打开主场景，添加配件
	public void ensureButtonClick(){
		ComponentData.addComponentMessage(currentAddComponent,1,true);
		
		GameObject loadingRoot = Instantiate(Resources.Load("Loading/LoadingUIRoot")) as GameObject;
		PlayerPrefs.SetInt("SceneOrder", 0);
		loadingRoot.GetComponent<Loading>().SetSceneName("MainScreen");
		// Value 2 is the one NewPlayerGuideFunc.strengthUpgradeGuide waits for, so its guide
		// appears on the next check.
		PlayerPrefs.SetInt("StrengthenUpgradeGuide",2);
	}
}
