/*
 * Publishes itself as the static instance in Start and holds a lap count.
 */
using UnityEngine;
public class MapListManager : MonoBehaviour {

	public static MapListManager instance = null;
	public int setLapNum;
	
	// Use this for initialization
	void Awake () {



		
	}
	
	void Start () {

		instance = this;
	}
}
