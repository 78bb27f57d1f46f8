/*
 * At start, spawns the background music prefab from Resources and keeps it across scene loads,
 * unless an object tagged BgMusic already exists or the Music setting is non-zero.
 */
using UnityEngine;
using System.Collections;

public class CoverButtonsManager : MonoBehaviour {

	private GameObject loadingObj;
    public UILabel loadingLabel;

    private GameObject musicObj;

    // Use this for initialization
    void Start()
    {
        if (GameObject.FindGameObjectWithTag("BgMusic") == null && PlayerPrefs.GetInt("Music", 0) == 0)
        {
            musicObj = Resources.Load("Music/BgMusic") as GameObject;
            GameObject bgMusic = Instantiate(musicObj) as GameObject;
            DontDestroyOnLoad(bgMusic);
        }

    }

}
