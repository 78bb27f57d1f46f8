/*
 * Loads the GameIn scene behind a loading screen. OnClick creates the loading UI and starts an
 * asynchronous load with activation held back. Update shows the rounded percentage, for example
 * 0.456 as "46", until progress reaches 0.9, then shows 100 and lets the scene activate.
 */
using UnityEngine;

public class GameModeStartGame : MonoBehaviour {

    private GameObject loadingObj;

    private AsyncOperation async;

    private bool isLoading;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (isLoading == true)
        {
            if (async.progress < 0.9f)
            {
                loadingObj.transform.GetChild(2).GetChild(1).GetComponent<UILabel>().text = (Mathf.RoundToInt(async.progress * 100)).ToString();
            }
            else
            {
                loadingObj.transform.GetChild(2).GetChild(1).GetComponent<UILabel>().text = "100";
                async.allowSceneActivation = true;
                isLoading = false;
            }
        }
	}


    /// <summary>
    /// 开始赛车按钮被点击
    /// </summary>
    public void OnClick()
    {
        loadingObj = Instantiate(Resources.Load("Loading/LoadingUIRoot")) as GameObject;
        async = Application.LoadLevelAsync("GameIn");
        async.allowSceneActivation = false;
        isLoading = true;
    }
}
