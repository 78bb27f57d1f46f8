/*
 * Shows the player's race position and the racer count as sprites and places a distance label over
 * a world point. Start seeds the cached ranks from RoadInfo.g_currentRoad, and Update compares
 * fresh values against that cache to decide when to swap a sprite and enable its TweenScale. The
 * static instance is set in Start and cleared in OnDestroy so that other code can reach DistanceAI
 * and EndShowDistanceAi. WorldToUI maps a point seen by the main camera into the UI camera's world
 * space.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarRank : MonoBehaviour
{
    public static CarRank instance = null;

    public UISprite rankTotalSprite;
    public UISprite rankPlayerSprite;

    public UILabel distanceAi;
    /// <summary>
    /// The last shown values; Update swaps a sprite only when the new rank differs from these.
    /// </summary>
    protected int m_nLastPlayerRank;
    protected int m_nLastCntRank;

    private void Start()
    {
        instance = this;

        // Initial rankings
        if (RoadInfo.g_currentRoad != null)
        {
            // If there is no current road at Start, both values stay 0 and the sprites keep their
            // assigned names until Update sees a different rank.
            RoadInfo.g_currentRoad.GetPlayerRankIndex(out m_nLastPlayerRank, out m_nLastCntRank);

            rankTotalSprite.spriteName = "car_youxinei_zi_" + m_nLastCntRank.ToString();
            rankPlayerSprite.spriteName = "car_youxinei_zi_" + m_nLastPlayerRank.ToString();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (RoadInfo.g_currentRoad != null && KartController.IsPlaying() == true)
        {
            int nPlayerRank = 0;
            int nCntRank = 0;

            RoadInfo.g_currentRoad.GetPlayerRankIndex(out nPlayerRank, out nCntRank);

            if (nPlayerRank != m_nLastPlayerRank)
            {
                m_nLastPlayerRank = nPlayerRank;
                rankPlayerSprite.spriteName = "car_youxinei_zi_" + m_nLastPlayerRank.ToString();
                // The tween is enabled only on the frame the rank changes, and the next unchanged
                // frame disables it again.
                rankPlayerSprite.GetComponent<TweenScale>().enabled = true;
            }
            else
            {
                rankPlayerSprite.GetComponent<TweenScale>().enabled = false;
            }

            if (nCntRank != m_nLastCntRank)
            {
                m_nLastCntRank = nCntRank;
                rankTotalSprite.spriteName = "car_youxinei_zi_" + m_nLastCntRank.ToString();
                rankTotalSprite.GetComponent<TweenScale>().enabled = true;
            }
            else
            {
                rankTotalSprite.GetComponent<TweenScale>().enabled = false;
            }
        }
    }

    public void EndShowDistanceAi()
    {
        distanceAi.gameObject.SetActive(false);
    }
    void OnDestroy()
    {
        instance = null;
    }

    public void DistanceAI(Vector3 point, float dst)
    {
        if (distanceAi.gameObject.activeSelf == false)
        {
            distanceAi.gameObject.SetActive(true);
        }
        distanceAi.transform.position = WorldToUI(point);
        // Default float formatting is used, so 12.5f shows as "12.5".
        distanceAi.text = dst.ToString();
    }

    public Vector3 WorldToUI(Vector3 point)
    {
        Vector3 vec1 = Camera.main.WorldToScreenPoint(point);
        // The main camera's depth is dropped so the UI camera unprojects the point at its own
        // depth.
        vec1.z = 0;
        Vector3 vec2 = GameInUI.instance.uiCamera.GetComponent<Camera>().ScreenToWorldPoint(vec1);

        return vec2;
    }
}
