/*
 * Builds an invisible trigger box under a given parent, tagged and named, and attaches a
 * ForkEntrance component that holds the road and branch indices passed in.
 */
using UnityEngine;

public class ForkEntrance : MonoBehaviour 
{
	public int nRoadIndex;

	[Range(0,1)]
	public int nBranchIndex;
	
	public static ForkEntrance CreateInstance(ref Vector3 pos, ref Quaternion rot, ref Vector3 size, GameObject parent, int nRoadIndex, int nBranchIndex)
	{
		GameObject pGO = GameObject.CreatePrimitive(PrimitiveType.Cube);
		BoxCollider pBC = pGO.GetComponent<BoxCollider>();
		pBC.isTrigger = true;

		pGO.transform.position = pos;
		pGO.transform.rotation = rot;
		pGO.transform.localScale = size;
		pGO.transform.parent = parent.transform;
		pGO.tag = "WMZ_ForkEnt";
		pGO.name = "fork_entrance";

		// Removing the renderer and filter leaves only the trigger collider.
		DestroyImmediate(pGO.GetComponent<MeshRenderer>());
		DestroyImmediate(pGO.GetComponent<MeshFilter>());

		ForkEntrance fork = pGO.AddComponent<ForkEntrance>();
		fork.nRoadIndex = nRoadIndex;
		fork.nBranchIndex = nBranchIndex;

		return fork;
	}
}
