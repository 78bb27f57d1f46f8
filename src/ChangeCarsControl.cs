/*
 * Switches between two control schemes and keeps the choice in PlayerPrefs under "CarControl".
 * Value 1 shows the left and right buttons, hides the drift sprite and clears
 * isSupportAcceleration. Any other value hides the buttons, shows the drift sprite and sets the
 * flag. Start restores the saved mode, and ChangeControl flips it and saves 1 or 2.
 */
using UnityEngine;

public class ChangeCarsControl : MonoBehaviour {

    public static ChangeCarsControl instance = null;

    public bool isSupportAcceleration = false;

    private UISprite bgGroundSprite = null;

    public GameObject leftButton;

    public GameObject rightButton;

    public UISprite driftSprite;

    void Start()
    {
        instance = this;
        // This takes the first UISprite in this object or its children, so the background must be
        // found before any other sprite.
        bgGroundSprite = GetComponentInChildren<UISprite>();

        // This defaults to 1 when the key is absent, and any stored value other than 1 selects the
        // other mode.
        int userControl = PlayerPrefs.GetInt("CarControl", 1);
        if (userControl == 1)
        {
            bgGroundSprite.spriteName = "car5_bisai_button_zhongli";
            isSupportAcceleration = false;
            leftButton.SetActive(true);
            rightButton.SetActive(true);
            driftSprite.gameObject.SetActive(false);
        }
        else
        {
            bgGroundSprite.spriteName = "car5_bisai_button_chukong";
            isSupportAcceleration = true;
            leftButton.SetActive(false);
            rightButton.SetActive(false);
            driftSprite.gameObject.SetActive(true);
        }
    }

	// Update is called once per frame
	void Update () 
    {
	
	}

    public void ChangeControl()
    {
        if (isSupportAcceleration)
        {
            // The flag and the saved value change together so that the next Start restores the
            // same mode.
            isSupportAcceleration = !isSupportAcceleration;
            PlayerPrefs.SetInt("CarControl", 1);

            bgGroundSprite.spriteName = "car5_bisai_button_zhongli";
            leftButton.SetActive(true);
            rightButton.SetActive(true);
            driftSprite.gameObject.SetActive(false);
        }
        else
        {
            bgGroundSprite.spriteName = "car5_bisai_button_chukong";
            isSupportAcceleration = !isSupportAcceleration;
            PlayerPrefs.SetInt("CarControl", 2);
            leftButton.SetActive(false);
            rightButton.SetActive(false);
            driftSprite.gameObject.SetActive(true);
        }
    }
}
