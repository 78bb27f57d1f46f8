/*
 * Provides helpers for a score popup: it destroys itself or its parent, shows a one-digit time
 * bonus, and renders a points value as digit sprites followed by a FEN sprite. SetAddIntegral
 * splits the number into four decimal digits, skips the leading zeros, writes the remaining digits
 * from sprite 0 upward and puts FEN in the slot after them.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour
{
	public UISprite[] 	pointSprite;
	private int[] 		m_nBonusPoint = new int[6];	// Each bit needs to show the digital

	// string name conversion
	public static readonly string[] g_strIndex2Name = new string[12] 
	{
		"car_jinbiaosai_zi_fen_0",	//  0
		"car_jinbiaosai_zi_fen_1",	//  1
		"car_jinbiaosai_zi_fen_2",	//  2
		"car_jinbiaosai_zi_fen_3",	//  3

		"car_jinbiaosai_zi_fen_4",	//  4
		"car_jinbiaosai_zi_fen_5",	//  5
		"car_jinbiaosai_zi_fen_6",	//  6
		"car_jinbiaosai_zi_fen_7",	//  7

		"car_jinbiaosai_zi_fen_8",	//  8
		"car_jinbiaosai_zi_fen_9",	//  9
		"car_jinbiaosai_zi_fen_10",	//  10
		"car_jinbiaosai_zi_fen_11"	//  FEN
	};



    public void DestroySelfObj()
	{
		Destroy(gameObject);
	}

    public void DestroyParentObj()
    {
        Destroy(gameObject.transform.parent.gameObject);
    }

    public void SetAddTime(int timeNum)
	{
		if (timeNum > 9)
		{
			// Only single-digit sprite names are built, so larger values show as 9.
			timeNum = 9;
		}
        pointSprite[0].spriteName = "car_youxineizi_shu"+timeNum;
	}

	public void SetAddIntegral(int Num)
	{
		// The value is split into thousands, hundreds, tens and ones; 250 gives {0, 2, 5, 0}.
		int         nbaiwei = Num / 1000;
		int			nshiwei = (Num - nbaiwei*1000) / 100;
		int			ngewei = (Num - nbaiwei*1000 - nshiwei*100) / 10;
		int 		nIndex = Num - nbaiwei*1000 - nshiwei*100 - ngewei*10;
		
		m_nBonusPoint = new int[] { nbaiwei, nshiwei, ngewei, nIndex };

		foreach (UISprite obj in pointSprite)
		{
            obj.gameObject.SetActive(false);
		}

        int i = 0;
        // i becomes the index of the first nonzero digit, or 4 when Num is 0.
        for (i = 0; i < m_nBonusPoint.Length; i++)
		{
			if (m_nBonusPoint[i] > 0)
			{
				break;
			}
		}

        // With five sprites and 250, i is 1, FEN goes to sprite 3, and the loop writes 2, 5 and 0
        // into sprites 0 to 2.
        pointSprite[pointSprite.Length - i - 1].gameObject.SetActive(true);

        pointSprite[pointSprite.Length - i - 1].spriteName = g_strIndex2Name[11];

        for (int j = 0; j < pointSprite.Length - 1 && i < pointSprite.Length - 1; j++, i++)
		{
            pointSprite[j].gameObject.SetActive(true);
            pointSprite[j].spriteName = g_strIndex2Name[m_nBonusPoint[i]];				
		}
	}


	public void EliminatePlace(int numPlace)
	{
		pointSprite[0].spriteName = g_strIndex2Name[numPlace];
	}
}
