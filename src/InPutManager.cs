/*
 * Holds a speed label reference for the inspector; Start and Update do nothing.
 */
using UnityEngine;

public class InPutManager : MonoBehaviour
{
	public UILabel speedUI;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
