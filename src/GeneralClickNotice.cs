/*
 * Shows a one-button notice dialog whose confirm action replays the click of another scene button,
 * found by name, and then destroys itself. While open it holds GeneralUtil.isButtonClick true;
 * closing by button or physical key clears it and resets the guide id to -1.
 */
using UnityEngine;

public class GeneralClickNotice : DialogParent {
    public UILabel noticeLabel;

    GameObject buttonClickGameObject;

    public void SetNoticeMessage(string noticeStr, string buttonName)
    {
        GeneralUtil.isButtonClick = true;
        buttonClickGameObject = GameObject.Find(buttonName);
        noticeLabel.text = noticeStr;
    }

    public void onSureButtonClick()
    {
        if (buttonClickGameObject != null)
        {
            UIButtonMessage buttonMessage = buttonClickGameObject.GetComponent<UIButtonMessage>();
            buttonMessage.target.SendMessage(buttonMessage.functionName, buttonMessage.target, SendMessageOptions.DontRequireReceiver);
        }
        // OnClickCloseButton resets needGuidDayInvaitationId to -1, so the value is saved first
        // and restored afterwards; a confirm keeps it, a plain close does not.
        int temp = DayilyInvitationUnlockControl.needGuidDayInvaitationId;
        OnClickCloseButton();
        DayilyInvitationUnlockControl.needGuidDayInvaitationId = temp;
    }

    void Update()
    {
        if (DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level)
        {
            OnClickCloseButton();
        }
    }

    public void OnClickCloseButton()
    {
        Destroy(this.gameObject);
        if (DayilyInvitationUnlockControl.needGuidDayInvaitationId != -1)
        {
            DayilyInvitationUnlockControl.needGuidDayInvaitationId = -1;
        }
        GeneralUtil.isButtonClick = false;
    }
}
