/*
 * Holds the sprites, labels and grid of an advance screen; its only logic is GetPartNum.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainScreenAdvanceManager : MonoBehaviour
{
	private List<ComponentData> baseComponentDataList = new List<ComponentData>();

	public UISprite leftTextureSprite;

	public UISprite rightTextureSprite;

	public UISprite leftBgTextureSprite;

	public UISprite rightBgTextureSprite;

	public UISprite[] leftStarSprites;

	public UISprite[] rightStarSprites;

	public UILabel advancePrice;

	public UISprite advanceTokenSprite;

	public UIGrid advanceGrid;

	private ComponentData componentData;

	private ComponentData nextComponentData;

	private MainScreenComponentHouseSlot mainScreenComponentHouseSlot;

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Counts the player's parts whose baseId equals id in one linear scan. For example, three
	/// parts with baseId 5 give 3, and an empty list gives 0.
	/// </summary>
	private int GetPartNum(int id)
	{
		int partCount = 0;
		List<PartData> allUserPartDataList = PartData.getAllUserPartDataList();
		for (int i = 0; i < allUserPartDataList.Count; i++)
		{
			if (id == allUserPartDataList[i].baseId)
			{
				partCount++;
			}
		}
		return partCount;
	}
}
