/*
 * Supplies fixed setup data: two hard-coded PoliceKartInfo tables, a generator for an oval test
 * loop of waypoints, in-place shift and uniform-scale helpers for any BranchInfo array, and three
 * generators of WayPointID lists spaced every 25 points. A road built by mkLoop can be shifted or
 * scaled and then passed to the mkFakeData methods. Those methods read only the length of branch0
 * of segment 0.
 */
using UnityEngine;

public class WPCfg
{
	
	/// <summary>
	/// Each call returns a new five-entry array. Entries 0 and 4 share the first value 402 and lie
	/// about 9 units apart along z.
	/// </summary>
	public static PoliceKartInfo[] zhongguofeng ( ){

		PoliceKartInfo[] aInfo = new PoliceKartInfo[5];
		aInfo[0] = new PoliceKartInfo(402, new Vector3(-10.57f, 0f, 167.47f), new Vector3(0f, 18.37f, 0f));
		aInfo[1] = new PoliceKartInfo(319,new Vector3(-278.37f, 0.0001652837f, 120.58f), new Vector3(0f, -88.84521f, 0f));
		aInfo[2] = new PoliceKartInfo(318,new Vector3(-286.71f, 0.1f, 117.35f), new Vector3(0f, 77.43134f, 0f));
		aInfo[3] = new PoliceKartInfo(169,new Vector3(-7.899044f, 3.95f, -207.6006f), new Vector3(0f, -158.1317f, 0f));
		aInfo[4] = new PoliceKartInfo(402,new Vector3(-10.5f, 0f, 176.74f), new Vector3(0f, 172.4897f, 0f));
		
		return aInfo;
	}
	public static PoliceKartInfo[] huangyuan ( ){
		
		// Each call returns a new four-entry array in two pairs that share a first value. The 570
		// pair lies about 8.5 units apart and the 672 pair about 3 units apart.
		PoliceKartInfo[] aInfo = new PoliceKartInfo[4];
		aInfo[0] = new PoliceKartInfo(570, new Vector3(-131.28f, -3.681719f, 94.1f), new Vector3(0f, -5.029144f, 0f));
		aInfo[1] = new PoliceKartInfo(570, new Vector3(-132.78f, -3.681719f, 102.47f), new Vector3(0f, 140.6972f, 0f));
		aInfo[2] = new PoliceKartInfo(672,new Vector3(271.74f, -8.09f, 179.09f), new Vector3(0f, -166.9573f, 0f));
		aInfo[3] = new PoliceKartInfo(672,new Vector3(271.75f, -8.09f, 182.12f), new Vector3(0f, 0f, 0f));
		
		return aInfo;
	}
	
	/// <summary>
	/// A closed loop of waypoints 3 m apart on the ground plane, all on branch0 of segment 0: two
	/// straights of nStraight steps (an even number) joined by half circles of nArc steps. Point 0 is
	/// the middle of the straight at +x, running along +z, so the loop closes on a straight; the
	/// fork entrance that RoadInfo puts between the last point and point 0 starts the next lap.
	/// </summary>
	protected static RoadInfo.BranchInfo[] mkLoop(int nStraight, int nArc) {
		const float fStep = 3.0f;
		// The radius is chosen so that each half circle, of length π·r, equals nArc steps of 3 m.
		// For example, nArc 10 gives r ≈ 9.55.
		float fRadius = fStep * nArc / Mathf.PI;
		float fHalf = fStep * nStraight * 0.5f;
		RoadInfo.WPInfo[] branch = new RoadInfo.WPInfo[2 * nStraight + 2 * nArc];
		int n = 0;
		// With an even nStraight the five runs fill the array exactly: nStraight/2 + nArc +
		// nStraight + nArc + nStraight/2. This first run covers z from 0 to fHalf-3. The last run
		// ends at z = -3, one step before point 0.
		for (int i = 0; i < nStraight / 2; i++)
			branch[n++] = new RoadInfo.WPInfo(fRadius, 0, i * fStep);
		for (int i = 0; i < nArc; i++) {
			// Angles from 0 to just under π sweep from (r, fHalf) over +z to near (-r, fHalf). The
			// end point is supplied by the next straight.
			float a = Mathf.PI * i / nArc;
			branch[n++] = new RoadInfo.WPInfo(fRadius * (float)System.Math.Cos(a), 0, fHalf + fRadius * (float)System.Math.Sin(a));
		}
		for (int i = 0; i < nStraight; i++)
			branch[n++] = new RoadInfo.WPInfo(-fRadius, 0, fHalf - i * fStep);
		for (int i = 0; i < nArc; i++) {
			float a = Mathf.PI + Mathf.PI * i / nArc;
			branch[n++] = new RoadInfo.WPInfo(fRadius * (float)System.Math.Cos(a), 0, -fHalf + fRadius * (float)System.Math.Sin(a));
		}
		for (int i = 0; i < nStraight / 2; i++)
			branch[n++] = new RoadInfo.WPInfo(fRadius, 0, -fHalf + i * fStep);

		RoadInfo.BranchInfo[] roadData = new RoadInfo.BranchInfo[1];
		roadData[0].branch0 = branch;
		roadData[0].branch1 = null;
		return roadData;
	}

	/// <summary>
	/// Moves every waypoint of both branches in each segment by offset, in place. Null branches are
	/// skipped.
	/// </summary>
	protected static void offsetWP(RoadInfo.BranchInfo[] roadData, Vector3 offset) {
		for(int i=0; i<roadData.Length; i++){

			if (roadData[i].branch0 != null) {
				for(int j=0; j<roadData[i].branch0.Length; j++){
					roadData[i].branch0[j].position += offset;
				}
			}
			if(roadData[i].branch1 != null){
				for(int j=0; j<roadData[i].branch1.Length; j++){
					roadData[i].branch1[j].position += offset;
				}
			}
		}
	}

	/// <summary>
	/// Multiplies each coordinate by fScale about the origin, so the order relative to offsetWP
	/// matters. Offsetting by (10,0,0) and then scaling by 2 moves the origin to (20,0,0), while
	/// the reverse order gives (10,0,0).
	/// </summary>
	protected static void scaleWP(RoadInfo.BranchInfo[] roadData, float fScale) {
		Vector3 scale;
		scale.x = fScale;
		scale.y = fScale;
		scale.z = fScale;
		for(int i=0; i<roadData.Length; i++){
			
			if (roadData[i].branch0 != null) {
				for(int j=0; j<roadData[i].branch0.Length; j++){
					roadData[i].branch0[j].position.Scale(scale);
				}
			}
			if(roadData[i].branch1 != null){
				for(int j=0; j<roadData[i].branch1.Length; j++){
					roadData[i].branch1[j].position.Scale(scale);
				}
			}
		}
	}

	public static WayPointID[] mkFakeData_Nitro(RoadInfo.BranchInfo[] pRoad){
		RoadInfo.WPInfo[] branch0=pRoad[0].branch0;
		// Needs at least 75 waypoints; 75 to 99 give an empty array. For 300 waypoints, 300/25-3 =
		// 9 entries at 3, 28, ..., 203.
		int arrSize = branch0.Length/25-3;
		WayPointID[] wpID = new WayPointID[arrSize];
		for(int i=0; i<arrSize; i++){
			wpID[i] = new WayPointID(0, 0, i*25+3);
		}
		return wpID;
	}
	public static WayPointID[] mkFakeData_Gold(RoadInfo.BranchInfo[] pRoad){
		RoadInfo.WPInfo[] branch0=pRoad[0].branch0;
		// Uses the same count as mkFakeData_Nitro with offset 8, so within each 25-point stretch
		// gold sits 5 after nitro.
		int arrSize = branch0.Length/25-3;
		WayPointID[] wpID = new WayPointID[arrSize];
		for(int i=0; i<arrSize; i++){
			wpID[i] = new WayPointID(0, 0, i*25+8);
		}
		return wpID;
	}
	public static WayPointID[] mkFakeData_Accelerator(RoadInfo.BranchInfo[] pRoad){
		RoadInfo.WPInfo[] branch0=pRoad[0].branch0;
		// Offset 19 keeps these indices apart from nitro (3) and gold (8) in every stretch. For
		// 300 waypoints the largest index is 219.
		int arrSize = branch0.Length/25-3;
		WayPointID[] wpID = new WayPointID[arrSize];
		// With i=0 the index is 19, and later entries follow 25 apart.
		for(int i=0; i<arrSize; i++){
			wpID[i] = new WayPointID(0, 0, i*25+19);
		}
		return wpID;
	}
}
