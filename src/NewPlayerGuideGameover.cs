/*
 * Plays a reward-chest sequence: Start hides the max-nitro effect, clones the chest under obj1,
 * and two chained half-second coroutines open it and then swap obj1 for obj2. The confirm button
 * stores Guide 1, adds 50000 gold to the saved user data and loads MainScreen.
 */
using UnityEngine;
using System.Collections;

public class NewPlayerGuideGameover : MonoBehaviour {
	public GameObject obj1;
	public GameObject obj2;

	private GameObject boxPrefab;

	private UserHelper userHelper = new UserHelper();
	// Use this for initialization
	void Start () {
		if(GameInUI.instance != null && GameInUI.instance.maxNitroAccEffect.gameObject.activeSelf){
			GameInUI.instance.maxNitroAccEffect.gameObject.SetActive(false);
		}
		obj1.SetActive (true);
		obj2.SetActive (false);
		// The coroutine is started before ClonBox, but it waits 0.5 s before touching boxPrefab,
		// so the clone exists by then.
		StartCoroutine (WaitOpenBox ());

		ClonBox ();
	}

	private void ClonBox(){
		boxPrefab = Instantiate (SoundManager.openBox)as GameObject;																						
		boxPrefab.transform.parent = obj1.transform;
		boxPrefab.transform.localScale = Vector3.one*100;
		boxPrefab.transform.localPosition = new Vector3(0,0,-100);
		boxPrefab.transform.localEulerAngles = new Vector3(0,0,0);
	}

	public void OnClickEnsureButton(){
		// Disabling the collider stops a second click from granting the gold again while the scene
		// loads.
		obj2.transform.Find ("Sprite/EnsureButton").GetComponent<BoxCollider> ().enabled = false;
		PlayerPrefs.SetInt ("Guide",1);
		userHelper.initUserMessage ();
		userHelper.goldNumber += 50000;
		userHelper.saveUserMessage (false);
		GameObject loadingRoot = Instantiate(Resources.Load("Loading/LoadingUIRoot")) as GameObject;
		loadingRoot.GetComponent<Loading>().SetSceneName("MainScreen");
	}

	IEnumerator WaitOpenBox(){
		yield return new WaitForSeconds(0.5f);
		boxPrefab.transform.FindChild ("chest/Open").GetComponent <Animator>().enabled = true;
		boxPrefab.transform.FindChild ("chest/c5_bx1").gameObject.SetActive (true);
		StartCoroutine (WaitReward ());
	}

	IEnumerator WaitReward(){
		yield return new WaitForSeconds(0.5f);
		obj1.SetActive (false);
		obj2.SetActive (true);
	}
}
