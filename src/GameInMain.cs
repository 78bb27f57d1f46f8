/*
 * Finds the object tagged Player on Awake and exposes it as playerGameObj.
 */
using UnityEngine;

public class GameInMain : MonoBehaviour
{
	public GameObject playerGameObj;//player游戏对象
	
	#region internal functions
	void Awake()
	{
		playerGameObj = GameObject.FindGameObjectWithTag("Player");
	}
	#endregion
}
