/*
 * DestroyCoin removes the parent GameObject, taking this object and its siblings with it.
 */
using Mono.Data.Sqlite;
using UnityEngine;

public class GetCoin : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void DestroyCoin()
	{
		UnityEngine.Object.Destroy(base.gameObject.transform.parent.gameObject);
	}
}
