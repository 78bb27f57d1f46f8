using UnityEngine;

public class Competitive : MonoBehaviour
{
    public GameObject CompetitiveObj;

    public GameObject ComprtitiveObjSlot;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Switches to the competitive slot view; MapLevel 3 marks this mode.
    /// </summary>
    public void OnClickCompetitiveSlot()
    {
        PlayerPrefs.SetFloat("MapLevel", 3);
        GameModeSelectManager.instance.ModeNum = 2;
        CompetitiveObj.SetActive(false);
        ComprtitiveObjSlot.SetActive(true);
    }
}
