/*
 * Publishes itself as the static instance during Start; its speed methods are empty.
 */
using UnityEngine;

public class MainScreenInput : MonoBehaviour
{
	public static MainScreenInput instance;

	public float speed;

	public UIInput input;

	private void Start()
	{
		// Until Start runs, instance is null or refers to an earlier object.
		instance = this;
	}

	private void Update()
	{
	}

	public void InputAddSpeed()
	{
	}

	public void InputReduceSpeed()
	{
	}
}
