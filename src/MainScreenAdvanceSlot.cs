/*
 * Exposes a sprite and a number label to the inspector and keeps private part data; Start and
 * Update are empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainScreenAdvanceSlot : MonoBehaviour
{
	private List<PartData> partDataList = new List<PartData>();

	public UISprite textureSprite;

	public UILabel numLabel;

	private ComponentData componentData;

	private PartData partData;

	private GameObject obj;

	private int listOrder;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
