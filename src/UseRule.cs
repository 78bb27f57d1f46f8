/*
 * Hides this dialog when its close button is pressed, or when
 * DataBaseConnectionControl.isPhyicsKeyDown reports a press while its dialog level is current.
 */
using UnityEngine;

public class UseRule : DialogParent {
    void Start () {
    }

    // Update is called once per frame
    void Update () {
        if (DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level)
        {
            OnClickCloseButton();
        }
    }

    public void OnClickCloseButton()
    {
        this.gameObject.SetActive(false);
    }
}
