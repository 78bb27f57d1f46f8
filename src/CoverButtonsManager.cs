using UnityEngine;
using System.Collections;

public class CoverButtonsManager : MonoBehaviour {

	private GameObject loadingObj;
    private AsyncOperation async;
    private bool isLoading;
    public UILabel loadingLabel;

    private GameObject musicObj;

    // Use this for initialization
    void Start()
    {
        // The tag check keeps only one music object across scenes, and it is created only when the
        // Music pref is 0. DontDestroyOnLoad keeps it alive after the scene changes.
        if (GameObject.FindGameObjectWithTag("BgMusic") == null && PlayerPrefs.GetInt("Music", 0) == 0)
        {
            musicObj = Resources.Load("Music/BgMusic") as GameObject;
            GameObject bgMusic = Instantiate(musicObj) as GameObject;
            DontDestroyOnLoad(bgMusic);
        }

		StartCoroutine (loadingMainScreen ());

    }

    IEnumerator loadingMainScreen()
    {
        //开启异步任务
        async = Application.LoadLevelAsync("MainScreen");
        while (!async.isDone)
        {
            yield return async;		
        }

        //加载完成时阻止加载界面消失
        async.allowSceneActivation = false;

        isLoading = true;
    }


    /// <summary>
    /// The scene switches only once ToolsUtil.isLoadingOver is set and progress reaches 0.9.
    /// isLoading makes the activation happen just once.
    /// </summary>
    void Update()
    {
        if (ToolsUtil.isLoadingOver)
        {
            if (async.progress < 0.9f)
            {
                loadingLabel.text = Mathf.RoundToInt(async.progress * 100).ToString();
            }
            else
            {
                if (isLoading)
                {
                    loadingLabel.text = "100";
                    async.allowSceneActivation = true;
                    isLoading = false;
                }
            }
        }
    }

}
