/*
 * Lays out GoldItem, DiamondItem, NitroItem and other KartItem objects at world positions derived
 * from a road's waypoints. Each public BuildItem_* entry point loads its prefabs with
 * Resources.Load and creates one new parent GameObject. For every WayPointID it then resolves a
 * waypoint list: branch1 when the branch ID is positive and that list exists, otherwise branch0.
 * Pattern builders compute positions into the caller's tmpMin100 buffer, either per waypoint from
 * its stored direction or per segment through the private perpendicular* helpers. Those helpers
 * also write each segment's facing into a rotation buffer and advance a shared write index. Items
 * are constructed only after a row's or pattern's positions are written, then initialized with a
 * prefab and parent and appended to lstItems.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// The class holds no fields; every method is static and works only on its arguments. tmpMin100 and
/// rotMin12 are caller-owned scratch buffers that each pattern overwrites from index 0, so their
/// contents last only until the next pattern runs. The largest pattern, buildItem_Coin5, writes 25
/// positions, and the segment-based patterns write 5 rotations; those set the minimum buffer sizes.
/// </summary>
public  class ItemArrangement  {    
    /// <summary>
    /// Adds four points for the segment vA→vB: two at one third of the way and two at two thirds,
    /// each pushed sideways by the running offset fx. fx is passed by ref and drops by 2 per call,
    /// so chained calls continue one sloping line across the road instead of restarting.
    /// nArrayIndex advances by 4, and rot receives the segment's facing.
    /// </summary>
    private static void perpendicularL4(ref Vector3 vA, ref Vector3 vB, ref float fx, Vector3[] vOut4, ref int nArrayIndex, ref Quaternion rot) {
        // Pointing down instead of up flips the cross product below. The sideways axis here is
        // therefore the negation of the one perpendicularR4 uses, and the sweep runs toward the
        // opposite side.
        Vector3 up = new Vector3(0, -1, 0);
        Vector3 direction = (vB - vA);
        // Every item placed on this segment later gets this rotation, looking from vA toward vB.
        // If vA equals vB the direction is zero and gives no meaningful facing.
        rot = Quaternion.LookRotation(direction);
        {
            // These are one third and two thirds of the way along. A segment of length 6 puts the
            // pairs 2 and 4 units from vA.
            Vector3 v3 = vA + (direction * 0.333333f);
            Vector3 v4 = vA + (direction * 0.666666f);

            // Crossing with a vertical vector yields a horizontal perpendicular to the segment.
            // For a direction of (0,0,1) and (0,-1,0), the result is (1,0,0).
            Vector3 vc = (Vector3.Cross(direction, up));
            // Normalizing makes fx a distance in world units regardless of segment length. Unity
            // sets a too-small vector to zero, so a degenerate segment collapses all four points
            // onto vA.
            vc.Normalize();


            // Trace with fx starting at 5, as in buildItem_Coin3. The first call places offsets 5,
            // 4, 4, 3; the second 3, 2, 2, 1; the third 1, 0, 0, -1; the fourth -1, -2, -2, -3;
            // the fifth -3, -4, -4, -5. Consecutive points alternate between a step along the
            // segment and a one-unit step sideways.
            vOut4[nArrayIndex++] = v3 + (vc * fx);
            // Decrementing between the two v3 points gives a one-unit sideways step at the first
            // third. The second decrement below does the same at two thirds, for a total drop of 2
            // per call that the caller sees through the ref.
            fx -= 1;
            vOut4[nArrayIndex++] = v3 + (vc * fx);
            vOut4[nArrayIndex++] = v4 + (vc * fx);
            fx -= 1;
            vOut4[nArrayIndex++] = v4 + (vc * fx);

        }
    }

    /// <summary>
    /// Places one point at the segment midpoint, offset sideways by fx, then lowers fx by 3 for the
    /// next chained call. Starting from 5 over four segments, as buildItem_Nitro6 does, the offsets
    /// are 5, 2, -1 and -4: one staggered line crossing the road. The downward vector makes this
    /// the mirror of perpendicularR1.
    /// </summary>
    private static void perpendicularL1(ref Vector3 vA, ref Vector3 vB, ref float fx, Vector3[] vOut4, ref int nArrayIndex, ref Quaternion rot) {
        Vector3 up = new Vector3(0, -1, 0);
        Vector3 direction = (vB - vA);
        rot = Quaternion.LookRotation(direction);
        
            Vector3 v3 = vA + (direction * 0.5f);

            // This is the same downward cross as perpendicularL4, so a positive fx lands on the
            // same side as in that helper.
            Vector3 vc = (Vector3.Cross(direction, up));
            vc.Normalize();
            vOut4[nArrayIndex++] = v3 + (vc * fx);
            // The step is 3 rather than 1 because only one point is placed per segment. fx is left
            // lower for the next call in the chain.
            fx -= 3;

    }
    /// <summary>
    /// Mirror of perpendicularL1, with identical midpoint placement and the same fx step of 3. The
    /// perpendicular comes from an upward vector, so the same fx lands on the opposite side.
    /// buildItem_Nitro7 uses it with fx starting at 5.
    /// </summary>
    private static void perpendicularR1(ref Vector3 vA, ref Vector3 vB, ref float fx, Vector3[] vOut4, ref int nArrayIndex, ref Quaternion rot) {
        // Using up instead of down changes the result: for a direction of (0,0,1) this cross gives
        // (-1,0,0), the negation of perpendicularL1's axis.
        Vector3 up = new Vector3(0, 1, 0);
        Vector3 direction = (vB - vA);
        rot = Quaternion.LookRotation( direction);
        
            Vector3 v3 = vA + (direction * 0.5f);
            Vector3 vc = (Vector3.Cross(direction, up));
            vc.Normalize();
            vOut4[nArrayIndex++] = v3 + (vc * fx);
            fx -= 3;
    }
    /// <summary>
    /// Mirror of perpendicularL4 using the upward vector: four points per segment at one and two
    /// thirds, with fx dropping by 1 between points and by 2 per call. buildItem_Coin4 starts fx at
    /// 3, giving offsets 3,2,2,1 / 1,0,0,-1 / -1,-2,-2,-3 / -3,-4,-4,-5 / -5,-6,-6,-7.
    /// </summary>
    private static void perpendicularR4(ref Vector3 vA, ref Vector3 vB, ref float fx, Vector3[] vOut4, ref int nArrayIndex, ref Quaternion rot) {
        Vector3 up = new Vector3(0, 1, 0);
        Vector3 direction = (vB - vA);

        
            rot = Quaternion.LookRotation(direction);
            Vector3 v3 = vA + (direction * 0.333333f);
            Vector3 v4 = vA + (direction * 0.666666f);

            Vector3 vc = (Vector3.Cross(direction, up));
            vc.Normalize();


            // The write order matches perpendicularL4: v3 at fx, v3 at fx-1, v4 at fx-1, v4 at
            // fx-2, with nArrayIndex advanced after each write.
            vOut4[nArrayIndex++] = v3 + (vc * fx);
            fx -= 1;
            vOut4[nArrayIndex++] = v3 + (vc * fx);

            vOut4[nArrayIndex++] = v4 + (vc * fx);
            fx -= 1;
            vOut4[nArrayIndex++] = v4 + (vc * fx);

    }


    /// <summary>
    /// Adds two points on the segment itself, at one third and two thirds, with no sideways offset,
    /// and records the segment facing in rot. Five chained calls in buildItem_Coin1 yield ten
    /// points lying on the waypoint path.
    /// </summary>
    private static void perpendicularMM2(ref Vector3 vA, ref Vector3 vB, Vector3[] vOutArray, ref int nArrayIndex, ref Quaternion rot) {
        Vector3 direction = (vB - vA);
        rot = Quaternion.LookRotation( direction);   

        // The thirds never reach vA or vB. Adjacent segments therefore never both place a point on
        // their shared waypoint, and no position is duplicated.
        vOutArray[nArrayIndex++] = vA + (direction * 0.333333f);
        vOutArray[nArrayIndex++] = vA + (direction * 0.666666f);
    }
    /// <summary>
    /// Adds one point at the segment midpoint with no sideways offset and sets rot.
    /// buildItem_Nitro5 chains four calls to get four points.
    /// </summary>
    private static void perpendicularMM1(ref Vector3 vA, ref Vector3 vB, Vector3[] vOutArray, ref int nArrayIndex, ref Quaternion rot) {
        Vector3 direction = (vB - vA);
        rot = Quaternion.LookRotation(direction);

        vOutArray[nArrayIndex++] = vA + (direction * 0.5f);
    }


    /// <summary>
    /// Adds a row of five points across the segment midpoint, at offsets fxDst, fxDst/2, 0,
    /// -fxDst/2 and -fxDst along the normalized perpendicular. Unlike the L and R helpers, fxDst is
    /// passed by value, so every segment gets the same row. With fxDst 1.8, as in buildItem_Coin5,
    /// the offsets are 1.8, 0.9, 0, -0.9 and -1.8 units.
    /// </summary>
    private static void perpendicularM5(ref Vector3 vA, ref Vector3 vB, float fxDst, Vector3[] vOutArray, ref int nArrayIndex, ref Quaternion rot) {
        // Vector3.up matches the upward vector of the R helpers, so a positive fxDst falls on the
        // same side as there.
        Vector3 up = Vector3.up;
        Vector3 direction = (vB - vA);
        rot = Quaternion.LookRotation(direction);

        Vector3 vMid = vA + (direction * 0.5f);
        Vector3 vc = (Vector3.Cross(direction, up));
        vc.Normalize();


        // Exactly five writes per call is what lets buildItem_Coin5 recover each point's segment
        // with i / 5.
        vOutArray[nArrayIndex++] = vMid + (vc * fxDst);

        vOutArray[nArrayIndex++] = vMid + (vc * (fxDst * 0.5f));

        vOutArray[nArrayIndex++] = vMid;

        vOutArray[nArrayIndex++] = vMid + (vc * (fxDst * -0.5f));

        vOutArray[nArrayIndex++] = vMid + (vc * -fxDst);
    }
    /// <summary>
    /// Three-point version of perpendicularM5: the midpoint plus one point fxDst to each side,
    /// identical for every segment because fxDst is passed by value. buildItem_Coin2 passes 0.8,
    /// giving offsets 0.8, 0 and -0.8.
    /// </summary>
    private static void perpendicularM3(ref Vector3 vA, ref Vector3 vB, float fxDst, Vector3[] vOutArray, ref int nArrayIndex, ref Quaternion rot) {
        Vector3 up = Vector3.up;
        Vector3 direction = (vB - vA);
        rot = Quaternion.LookRotation(direction);

        Vector3 half = (direction * 0.5f);
        Vector3 vMid = vA + half;
        Vector3 vc = (Vector3.Cross(direction, up));
        vc.Normalize();


        vOutArray[nArrayIndex++] = vMid + (vc * fxDst);

        vOutArray[nArrayIndex++] = vMid;

        vOutArray[nArrayIndex++] = vMid + (vc * -fxDst);
    }


    /// <summary>
    /// Places 20 small coins in one diagonal line over five consecutive segments starting at wpID's
    /// waypoint. It uses perpendicularL4 with a shared offset that sweeps from 5 to -5 units.
    /// Positions go to tmpMin100[0..19] and segment facings to rotMin12[0..4] before any item is
    /// created.
    /// </summary>
    public static void buildItem_Coin3(ref WayPointID wpID, RoadInfo.BranchInfo[] roadData, List <KartItem> lstItems, Vector3[] tmpMin100, Quaternion[] rotMin12, GameObject[] pCoinMod_smallbig, GameObject pCoinParent) {

        // Resolves the waypoint list. A positive branch ID selects branch1 when that road has one
        // and falls back to branch0 otherwise; zero or negative uses branch0. Every builder below
        // repeats this selection.
        RoadInfo.WPInfo[] wpInfo = null;
        if (wpID.nBranchID > 0) {
            wpInfo = roadData[wpID.nRoadIndex].branch1 != null ? roadData[wpID.nRoadIndex].branch1 : roadData[wpID.nRoadIndex].branch0;
        } else {
            wpInfo = roadData[wpID.nRoadIndex].branch0;
        }

        // The pattern needs six waypoints: the start and five after it. It returns when
        // nWayPtIndex exceeds Length - 6. With 20 waypoints the last accepted start is 14, whose
        // wp5 is index 19. A too-short tail adds nothing.
        if (wpID.nWayPtIndex > wpInfo.Length - 5 -1) {
            return;
        }

        // wp0 to wp5 are the endpoints of the five segments. The helpers read their positions
        // through ref but never assign to them.
        RoadInfo.WPInfo wp0 = wpInfo[wpID.nWayPtIndex];
        RoadInfo.WPInfo wp1 = wpInfo[wpID.nWayPtIndex + 1];
        RoadInfo.WPInfo wp2 = wpInfo[wpID.nWayPtIndex + 2];
        RoadInfo.WPInfo wp3 = wpInfo[wpID.nWayPtIndex + 3];
        RoadInfo.WPInfo wp4 = wpInfo[wpID.nWayPtIndex + 4];
        RoadInfo.WPInfo wp5 = wpInfo[wpID.nWayPtIndex + 5];

        
        // Starting sideways offset in world units. It is passed by ref, so each perpendicularL4
        // call continues from where the previous one stopped: 5, 3, 1, -1 and -3 at the start of
        // each call.
        float l = 5f;


        // n counts points written to tmpMin100 and ends at 20, four per segment.
        int n = 0;
        perpendicularL4(ref wp0.position, ref wp1.position,ref l, tmpMin100, ref n, ref rotMin12[0]);
        perpendicularL4(ref wp1.position, ref wp2.position, ref l, tmpMin100, ref n, ref rotMin12[1]);
        perpendicularL4(ref wp2.position, ref wp3.position, ref l, tmpMin100, ref n, ref rotMin12[2]);
        perpendicularL4(ref wp3.position, ref wp4.position, ref l, tmpMin100, ref n, ref rotMin12[3]);
        perpendicularL4(ref wp4.position, ref wp5.position, ref l, tmpMin100, ref n, ref rotMin12[4]);


        for (int i = 0; i < n; i++) {
            // i / 4 recovers the segment a point came from. Point 9 belongs to segment 2, so it
            // uses rotMin12[2] and is tied to waypoint nWayPtIndex + 2.
            int j= (i / 4);

            var item = new GoldItem(wpInfo, wpID.nWayPtIndex + j, ref tmpMin100[i]);
            // Every coin uses model index 0 of the array BuildItem_Coin loads, with Type.Small.
            item.ItemInitialize(ref rotMin12[j], pCoinMod_smallbig[0],pCoinParent, KartItem.Type.Small);
            lstItems.Add(item);

        }

    }
   

    /// <summary>
    /// Places ten coins in a single line along the waypoint path. perpendicularMM2 puts two points
    /// on each of five segments, at one and two thirds, with no sideways offset.
    /// </summary>
    public static void buildItem_Coin1(ref WayPointID wpID, RoadInfo.BranchInfo[] roadData, List<KartItem> lstItems, Vector3[] tmpMin100, Quaternion[] rotMin12, GameObject[] pCoinMod_smallbig, GameObject pCoinParent) {

        RoadInfo.WPInfo[] wpInfo = null;
        if (wpID.nBranchID > 0) {
            wpInfo = roadData[wpID.nRoadIndex].branch1 != null ? roadData[wpID.nRoadIndex].branch1 : roadData[wpID.nRoadIndex].branch0;
        } else {
            wpInfo = roadData[wpID.nRoadIndex].branch0;
        }

        // This is the same six-waypoint requirement as buildItem_Coin3.
        if (wpID.nWayPtIndex > wpInfo.Length - 5 - 1) {
            return;
        }
        RoadInfo.WPInfo wp0 = wpInfo[wpID.nWayPtIndex];
        RoadInfo.WPInfo wp1 = wpInfo[wpID.nWayPtIndex + 1];
        RoadInfo.WPInfo wp2 = wpInfo[wpID.nWayPtIndex + 2];
        RoadInfo.WPInfo wp3 = wpInfo[wpID.nWayPtIndex + 3];
        RoadInfo.WPInfo wp4 = wpInfo[wpID.nWayPtIndex + 4];
        RoadInfo.WPInfo wp5 = wpInfo[wpID.nWayPtIndex + 5];
       
        GoldItem item = null;

       

        // n reaches 10. The i / 2 below maps points 0–1 to segment 0, 2–3 to segment 1, and so on,
        // so points 8 and 9 take rotMin12[4] and waypoint nWayPtIndex + 4.
        int n = 0;
        perpendicularMM2(ref wp0.position, ref wp1.position, tmpMin100, ref n, ref rotMin12[0]);
        perpendicularMM2(ref wp1.position, ref wp2.position, tmpMin100, ref n, ref rotMin12[1]);
        perpendicularMM2(ref wp2.position, ref wp3.position, tmpMin100, ref n, ref rotMin12[2]);
        perpendicularMM2(ref wp3.position, ref wp4.position, tmpMin100, ref n, ref rotMin12[3]);
        perpendicularMM2(ref wp4.position, ref wp5.position, tmpMin100, ref n, ref rotMin12[4]);


        for (int i = 0; i < n; i++) {
            int j = (i / 2);
            item = new GoldItem(wpInfo, wpID.nWayPtIndex +j , ref tmpMin100[i]);
            item.ItemInitialize(ref rotMin12[j], pCoinMod_smallbig[0],pCoinParent, KartItem.Type.Small);
            lstItems.Add(item);

        }

    }


    /// <summary>
    /// Builds a wedge of 45 coins over nine consecutive waypoints: five rows of seven, then rows of
    /// four, three, two and one. Each row spreads sideways from the waypoint's own position, along
    /// the perpendicular of its stored direction, at multiples of 0.75 units. Every coin in a row
    /// takes that waypoint's stored rotation.
    /// </summary>
    public static void buildItem_Coin6(ref WayPointID wpID, RoadInfo.BranchInfo[] roadData, List<KartItem> lstItems, Vector3[] tmpMin100, Quaternion[] rotMin12, GameObject[] pCoinMod_smallbig, GameObject pCoinParent) {

        RoadInfo.WPInfo[] wpInfo = null;
        if (wpID.nBranchID > 0) {
            wpInfo = roadData[wpID.nRoadIndex].branch1 != null ? roadData[wpID.nRoadIndex].branch1 : roadData[wpID.nRoadIndex].branch0;
        } else {
            wpInfo = roadData[wpID.nRoadIndex].branch0;
        }

        // Returns unless nWayPtIndex + 12 is still inside the array. With 30 waypoints the last
        // accepted start is 17. This also covers the nine waypoints, start to start + 8, that this
        // pattern reads.
        if (wpID.nWayPtIndex > wpInfo.Length - 12 - 1) {
            return;
        }
        GoldItem item;
        RoadInfo.WPInfo wp;


        // l walks the waypoints one row at a time and is also the index each coin is tied to.
        int l = wpID.nWayPtIndex;
        // Spacing between neighbouring coins in a row, in world units. Rows span up to 3 × 0.75 =
        // 2.25 units on either side.
        float radius = 0.75f;
        for (int i = 0; i < 5; i++) {
            wp = wpInfo[l];
            // Perpendicular from the waypoint's stored direction; for (0,0,1) it is (-1,0,0).
            // Normalizing keeps the spacing independent of the direction's length.
            Vector3 vcRight = (Vector3.Cross(wp.direction, Vector3.up));
            vcRight.Normalize();

            // Seven slots: centre, ±0.75, ±1.5 and ±2.25 from the waypoint. The slots are not in
            // left-to-right order, but each coin only needs its own slot.
            tmpMin100[0] = wp.position + vcRight * (1 * radius);
            tmpMin100[1] = wp.position;
            tmpMin100[2] = wp.position - vcRight * (1 * radius);

            tmpMin100[3] = wp.position + vcRight * (2 * radius);

            tmpMin100[4] = wp.position - vcRight * (2 * radius);

            tmpMin100[5] = wp.position + vcRight * (3 * radius);
            tmpMin100[6] = wp.position - vcRight * (3 * radius);


            // tmpMin100 is reused as scratch for every row. Each row's slots must be written
            // before this loop, and they are overwritten on the next iteration.
            for (int j = 0; j < 7; j++) {
                item = new GoldItem(wpInfo, l, ref tmpMin100[j]);
                item.ItemInitialize(ref wp.rotation, pCoinMod_smallbig[0],pCoinParent, KartItem.Type.Small);
                lstItems.Add(item);
            }
            l++;
        }


        // Sixth waypoint: four coins at ±0.75 and ±1.5 with no centre coin. From here rows
        // alternate between having a centre coin and not.
        wp = wpInfo[l];
        Vector3 vcRight5 = (Vector3.Cross(wp.direction, Vector3.up));
        vcRight5.Normalize();

        tmpMin100[0] = wp.position + vcRight5 * (1 * radius);
        tmpMin100[1] = wp.position - vcRight5 * (1 * radius);
        tmpMin100[2] = wp.position + vcRight5 * (2 * radius);
        tmpMin100[3] = wp.position - vcRight5 * (2 * radius);
        for (int j = 0; j < 4; j++) {
            item = new GoldItem(wpInfo, l, ref tmpMin100[j]);
            item.ItemInitialize(ref wp.rotation, pCoinMod_smallbig[0],pCoinParent, KartItem.Type.Small);
            lstItems.Add(item);
        }
        l++;


        // Seventh waypoint: three coins, at the centre and ±0.75.
        wp = wpInfo[l];
        Vector3 vcRight6 = (Vector3.Cross(wp.direction, Vector3.up));
        vcRight6.Normalize();

        tmpMin100[0] = wp.position + vcRight6 * (1 * radius);
        tmpMin100[1] = wp.position;
        tmpMin100[2] = wp.position - vcRight6 * (1 * radius);
        for (int j = 0; j < 3; j++) {
            item = new GoldItem(wpInfo, l, ref tmpMin100[j]);
            item.ItemInitialize(ref wp.rotation, pCoinMod_smallbig[0],pCoinParent, KartItem.Type.Small);
            lstItems.Add(item);
        }
        l++;


        // Eighth waypoint: two coins at ±0.75.
        wp = wpInfo[l];
        Vector3 vcRight7 = (Vector3.Cross(wp.direction, Vector3.up));
        vcRight7.Normalize();

        tmpMin100[0] = wp.position + vcRight7 * (1 * radius);
        tmpMin100[1] = wp.position - vcRight7 * (1 * radius);
        for (int j = 0; j < 2; j++) {
            item = new GoldItem(wpInfo, l, ref tmpMin100[j]);
            item.ItemInitialize(ref wp.rotation, pCoinMod_smallbig[0],pCoinParent, KartItem.Type.Small);
            lstItems.Add(item);
        }
        l++;


        // Ninth waypoint: a single coin on the waypoint itself, placed from wp.position directly
        // rather than through the scratch buffer.
        wp = wpInfo[l];
        item = new GoldItem(wpInfo, l, ref  wp.position);
        item.ItemInitialize(ref wp.rotation, pCoinMod_smallbig[0],pCoinParent, KartItem.Type.Small);
        lstItems.Add(item);


        l++;

    }


    /// <summary>
    /// Builds a diamond-shaped block over nine consecutive waypoints, with rows of 1, 2, 3, 4, 5,
    /// 4, 3, 2 and 1 items spaced 0.75 units apart. The two single tips and the two inner slots of
    /// the widest row are DiamondItems using model index 2. The other 21 are GoldItems using model
    /// index 0, for 25 items in all.
    /// </summary>
    public static void buildItem_Coin7(ref WayPointID wpID, RoadInfo.BranchInfo[] roadData, List<KartItem> lstItems, Vector3[] tmpMin100, Quaternion[] rotMin12, GameObject[] pMod_coin1_2_diamond, GameObject pCoinParent) {

        RoadInfo.WPInfo[] wpInfo = null;
        if (wpID.nBranchID > 0) {
            wpInfo = roadData[wpID.nRoadIndex].branch1 != null ? roadData[wpID.nRoadIndex].branch1 : roadData[wpID.nRoadIndex].branch0;
        } else {
            wpInfo = roadData[wpID.nRoadIndex].branch0;
        }

        if (wpID.nWayPtIndex > wpInfo.Length - 12 - 1) {
            return;
        }
        // Declared as KartItem so the same variable can hold either a GoldItem or a DiamondItem.
        KartItem item;
        RoadInfo.WPInfo wp;


        int l = wpID.nWayPtIndex;
        float radius = 0.75f;

        {

            // First row: a lone diamond on the starting waypoint.
            wp = wpInfo[l];
            item = new DiamondItem( wpInfo, l, ref wp.position);
            item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[2],pCoinParent, KartItem.Type.Small);
            lstItems.Add(item);

            l++;
        }



        {

            // Second row: two coins at ±0.75, leaving the centre empty below the diamond tip.
            wp = wpInfo[l];
            Vector3 vcRight = (Vector3.Cross(wp.direction, Vector3.up));
            vcRight.Normalize();

            tmpMin100[0] = wp.position + vcRight * (1f * radius);
            tmpMin100[1] = wp.position - vcRight * (1f * radius);


            for (int j = 0; j < 2; j++) {
                item = new GoldItem(wpInfo, l, ref tmpMin100[j]);
                item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[0],pCoinParent, KartItem.Type.Small);
                lstItems.Add(item);
            }
            l++;
        }

        {

            // Third row: the centre plus ±0.75.
            wp = wpInfo[l];
            Vector3 vcRight = Vector3.Cross(wp.direction, Vector3.up);
            vcRight.Normalize();

            tmpMin100[0] = wp.position + vcRight * (1f * radius);
            tmpMin100[1] = wp.position;
            tmpMin100[2] = wp.position - vcRight * (1f * radius);
            for (int j = 0; j < 3; j++) {
                item = new GoldItem(wpInfo, l, ref tmpMin100[j]);
                item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[0],pCoinParent, KartItem.Type.Small);
                lstItems.Add(item);
            }
            l++;
        }

        {


            // Fourth row: ±0.75 and ±1.5, with no centre.
            wp = wpInfo[l];
            Vector3 vcRight = (Vector3.Cross(wp.direction, Vector3.up));
            vcRight.Normalize();

            tmpMin100[0] = wp.position + vcRight * (1f * radius);
            tmpMin100[1] = wp.position + vcRight * (2f * radius);

            tmpMin100[2] = wp.position - vcRight * (1f * radius);
            tmpMin100[3] = wp.position - vcRight * (2f * radius);

            for (int j = 0; j < 4; j++) {
                item = new GoldItem(wpInfo, l, ref tmpMin100[j]);
                item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[0],pCoinParent, KartItem.Type.Small);
                lstItems.Add(item);
            }
            l++;
        }

        {
           
            // Fifth and widest row, at the middle waypoint (start + 4).
            wp = wpInfo[l];
            Vector3 vcRight = (Vector3.Cross(wp.direction, Vector3.up));
            vcRight.Normalize();

            tmpMin100[0] = wp.position + vcRight * (2f * radius);

            tmpMin100[1] = wp.position + vcRight * (1f * radius);


            tmpMin100[2] = wp.position;


            tmpMin100[3] = wp.position - vcRight * (1f * radius);

            tmpMin100[4] = wp.position - vcRight * (2f * radius);
            for (int j = 0; j < 5; j++) {
                // Slots 1 and 3 hold +0.75 and -0.75, so the two diamonds flank the centre coin.
                // Reordering the writes above would move them.
                if (j == 1 ||j==3) {
                    item = new DiamondItem( wpInfo, l, ref tmpMin100[j]);
                    item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[2],pCoinParent, KartItem.Type.Small);
                } else {

                    item = new GoldItem(wpInfo, l, ref tmpMin100[j]);
                    item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[0],pCoinParent, KartItem.Type.Small);
                }
                lstItems.Add(item);
            }
            l++;
        }

        {

            // From here the rows shrink again in reverse order: four, three, two.
            wp = wpInfo[l];
            Vector3 vcRight = (Vector3.Cross(wp.direction, Vector3.up));
            vcRight.Normalize();

            tmpMin100[0] = wp.position + vcRight * (1f * radius);
            tmpMin100[1] = wp.position + vcRight * (2f * radius);

            tmpMin100[2] = wp.position - vcRight * (1f * radius);
            tmpMin100[3] = wp.position - vcRight * (2f * radius);

            for (int j = 0; j < 4; j++) {
                item = new GoldItem(wpInfo, l, ref tmpMin100[j]);
                item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[0],pCoinParent, KartItem.Type.Small);
                lstItems.Add(item);
            }
            l++;
        }

        {

            wp = wpInfo[l];
            Vector3 vcRight = (Vector3.Cross(wp.direction, Vector3.up));
            vcRight.Normalize();

            tmpMin100[0] = wp.position + vcRight * (1f * radius);
            tmpMin100[1] = wp.position;
            tmpMin100[2] = wp.position - vcRight * (1f * radius);
            for (int j = 0; j < 3; j++) {
                item = new GoldItem(wpInfo, l, ref tmpMin100[j]);
                item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[0],pCoinParent, KartItem.Type.Small);
                lstItems.Add(item);
            }
            l++;
        }

        {
            wp = wpInfo[l];
            Vector3 vcRight = (Vector3.Cross(wp.direction, Vector3.up));
            vcRight.Normalize();

            tmpMin100[0] = wp.position + vcRight * (1f * radius);
            tmpMin100[1] = wp.position - vcRight * (1f * radius);
            for (int j = 0; j < 2; j++) {
                item = new GoldItem(wpInfo, l, ref tmpMin100[j]);
                item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[0],pCoinParent, KartItem.Type.Small);
                lstItems.Add(item);
            }
            l++;
        }
        {
            // Last row: a lone diamond at start + 8, closing the shape.
            wp = wpInfo[l];
            item = new DiamondItem(wpInfo, l, ref wp.position);
            item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[2],pCoinParent, KartItem.Type.Small);
            lstItems.Add(item);

        }
        l++;

    }

    /// <summary>
    /// Builds a band of 40 items over eight consecutive waypoints, five per row at +1.5, +0.75, 0,
    /// -0.75 and -1.5 units. In rows 2 and 5, the ±0.75 slots hold DiamondItems (model index 2),
    /// giving four diamonds. Every other slot is a GoldItem (model index 0).
    /// </summary>
    public static void buildItem_Coin8(ref WayPointID wpID, RoadInfo.BranchInfo[] roadData, List<KartItem> lstItems, Vector3[] tmpMin100, Quaternion[] rotMin12, GameObject[] pMod_coin1_2_diamond, GameObject pCoinParent) {


        RoadInfo.WPInfo[] wpInfo = null;
        if (wpID.nBranchID > 0) {
            wpInfo = roadData[wpID.nRoadIndex].branch1 != null ? roadData[wpID.nRoadIndex].branch1 : roadData[wpID.nRoadIndex].branch0;
        } else {
            wpInfo = roadData[wpID.nRoadIndex].branch0;
        }

        // Same twelve-ahead guard as buildItem_Coin6. This pattern reads start to start + 7.
        if (wpID.nWayPtIndex > wpInfo.Length - 12 - 1) {
            return;
        }
        KartItem item;
        RoadInfo.WPInfo wp;


        int l = wpID.nWayPtIndex;
        float radius = 0.75f;

        for (int i = 0; i < 8; i++) {

            wp = wpInfo[l];
            Vector3 vcRight = (Vector3.Cross(wp.direction, Vector3.up));
            vcRight.Normalize();

            tmpMin100[0] = wp.position + vcRight * (2 * radius);
            tmpMin100[1] = wp.position + vcRight * (1 * radius);
            tmpMin100[2] = wp.position;
            tmpMin100[3] = wp.position - vcRight * (1 * radius);

            tmpMin100[4] = wp.position - vcRight * (2 * radius);


            for (int j = 0; j < 5; j++) {
                // Both conditions must hold. i picks the third and sixth rows, and j picks slots 1
                // and 3, which are the +0.75 and -0.75 positions written above.
                if((i==2||i==5)&&(j==1||j==3)) {
                    item = new DiamondItem(wpInfo, l, ref tmpMin100[j]);
                    item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[2],pCoinParent, KartItem.Type.Small);
                }
                else {

                    item = new GoldItem(wpInfo, l, ref tmpMin100[j]);
                    item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[0],pCoinParent, KartItem.Type.Small);
                }
                lstItems.Add(item);
            }


            l++;
        }

    }

    /// <summary>
    /// Builds 39 items over eleven consecutive waypoints in three blocks: four rows of three (0,
    /// ±0.75), three rows of five (adding ±1.5), then four rows of three. l keeps counting across
    /// blocks while i restarts in each. The diamond test i == 1 therefore hits absolute rows 1, 5
    /// and 8.
    /// </summary>
    public static void buildItem_Coin9(ref WayPointID wpID, RoadInfo.BranchInfo[] roadData, List<KartItem> lstItems, Vector3[] tmpMin100, Quaternion[] rotMin12, GameObject[] pMod_coin1_2_diamond, GameObject pCoinParent) {

        RoadInfo.WPInfo[] wpInfo = null;
        if (wpID.nBranchID > 0) {
            wpInfo = roadData[wpID.nRoadIndex].branch1 != null ? roadData[wpID.nRoadIndex].branch1 : roadData[wpID.nRoadIndex].branch0;
        } else {
            wpInfo = roadData[wpID.nRoadIndex].branch0;
        }

        // Start + 12 must be inside the array. This pattern reads start to start + 10.
        if (wpID.nWayPtIndex > wpInfo.Length - 12 - 1) {
            return;
        }
        KartItem item;
        RoadInfo.WPInfo wp;


        int l = wpID.nWayPtIndex;
        float radius = 0.75f;


        for (int i = 0; i < 4; i++) {

            wp = wpInfo[l];
            Vector3 vcRight = (Vector3.Cross(wp.direction, Vector3.up));
            vcRight.Normalize();

            tmpMin100[0] = wp.position + vcRight * (1*radius);
            tmpMin100[1] = wp.position;
            tmpMin100[2] = wp.position - vcRight * (1 * radius);

            for (int j = 0; j < 3; j++) {
                // The second row's slot 1 becomes a diamond. Slot 1 is the centre because the
                // slots were written +0.75, 0, -0.75.
                if (i == 1 && j == 1) {
                    item = new DiamondItem(wpInfo, l, ref tmpMin100[j]);
                    item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[2],pCoinParent, KartItem.Type.Small);
                }
                else {

                    item = new GoldItem(wpInfo, l, ref tmpMin100[j]);
                    item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[0],pCoinParent, KartItem.Type.Small);
                }
                lstItems.Add(item);
            }


            l++;
        }

        for (int i = 0; i < 3; i++) {

            wp = wpInfo[l];
            Vector3 vcRight = (Vector3.Cross(wp.direction, Vector3.up));
            vcRight.Normalize();

            tmpMin100[0] = wp.position + vcRight * (2 * radius);
            tmpMin100[1] = wp.position + vcRight * (1 * radius);
            tmpMin100[2] = wp.position;
            tmpMin100[3] = wp.position - vcRight * (1 * radius);

            tmpMin100[4] = wp.position - vcRight * (2 * radius);


            for (int j = 0; j < 5; j++) {
                // In the wide block's second row, both ±0.75 slots become diamonds, with gold
                // coins at the centre and ±1.5.
                if (i == 1 && (j == 1||j==3)) {
                    item = new DiamondItem(wpInfo ,l, ref tmpMin100[j]);
                    item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[2],pCoinParent, KartItem.Type.Small);
                }
                else {

                    item = new GoldItem(wpInfo, l, ref tmpMin100[j]);
                    item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[0],pCoinParent, KartItem.Type.Small);
                }
                lstItems.Add(item);
            }


            l++;
        }

        for (int i = 0; i < 4; i++) {

            wp = wpInfo[l];
            Vector3 vcRight = (Vector3.Cross(wp.direction, Vector3.up));
            vcRight.Normalize();

            tmpMin100[0] = wp.position + vcRight * (1 * radius);
            tmpMin100[1] = wp.position;
            tmpMin100[2] = wp.position - vcRight * (1 * radius);

            for (int j = 0; j < 3; j++) {
                // Mirrors the first block, with one centre diamond in this block's second row.
                if (i == 1 && j == 1) {
                    item = new DiamondItem( wpInfo,l, ref tmpMin100[j]);
                    item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[2],pCoinParent, KartItem.Type.Small);
                }
                else {

                    item = new GoldItem(wpInfo, l, ref tmpMin100[j]);
                    item.ItemInitialize(ref wp.rotation, pMod_coin1_2_diamond[0],pCoinParent, KartItem.Type.Small);
                }
                lstItems.Add(item);
            }


            l++;
        }

    }


    /// <summary>
    /// Places 15 coins as five rows of three across the midpoints of five consecutive segments.
    /// perpendicularM3 gives a fixed 0.8-unit spacing, and each row takes its segment's facing.
    /// </summary>
    public static void buildItem_Coin2(ref WayPointID wpID, RoadInfo.BranchInfo[] roadData, List<KartItem> lstItems, Vector3[] tmpMin100, Quaternion[] rotMin12, GameObject[] pCoinMod_smallbig, GameObject pCoinParent) {


        RoadInfo.WPInfo[] wpInfo = null;
        if (wpID.nBranchID > 0) {
            wpInfo = roadData[wpID.nRoadIndex].branch1 != null ? roadData[wpID.nRoadIndex].branch1 : roadData[wpID.nRoadIndex].branch0;
        } else {
            wpInfo = roadData[wpID.nRoadIndex].branch0;
        }

        if (wpID.nWayPtIndex > wpInfo.Length - 5 - 1) {
            return;
        }

        RoadInfo.WPInfo wp0 = wpInfo[wpID.nWayPtIndex];
        RoadInfo.WPInfo wp1 = wpInfo[wpID.nWayPtIndex + 1];
        RoadInfo.WPInfo wp2 = wpInfo[wpID.nWayPtIndex + 2];
        RoadInfo.WPInfo wp3 = wpInfo[wpID.nWayPtIndex + 3];
        RoadInfo.WPInfo wp4 = wpInfo[wpID.nWayPtIndex + 4];
        RoadInfo.WPInfo wp5 = wpInfo[wpID.nWayPtIndex + 5];


        // Fixed sideways distance for the outer coins. It is passed by value, so every segment
        // gets the same row.
        float l = 0.8f;


        int n = 0;
        perpendicularM3(ref wp0.position, ref wp1.position, l, tmpMin100, ref n, ref rotMin12[0]);
        perpendicularM3(ref wp1.position, ref wp2.position, l, tmpMin100, ref n, ref rotMin12[1]);
        perpendicularM3(ref wp2.position, ref wp3.position, l, tmpMin100, ref n, ref rotMin12[2]);
        perpendicularM3(ref wp3.position, ref wp4.position, l, tmpMin100, ref n, ref rotMin12[3]);
        perpendicularM3(ref wp4.position, ref wp5.position, l, tmpMin100, ref n, ref rotMin12[4]);



        GoldItem item = null;
        for (int i = 0; i < n; i++) {

            // i / 3 maps each trio back to its segment. Point 7 is in segment 2, so it uses
            // rotMin12[2] and waypoint nWayPtIndex + 2.
            item = new GoldItem(wpInfo, wpID.nWayPtIndex + (i / 3), ref tmpMin100[i]);
            item.ItemInitialize(ref rotMin12[(i / 3)], pCoinMod_smallbig[0],pCoinParent, KartItem.Type.Small);
            lstItems.Add(item);

        }

    }
    

    /// <summary>
    /// Places 25 coins as five rows of five across the midpoints of five consecutive segments via
    /// perpendicularM5, at offsets 1.8, 0.9, 0, -0.9 and -1.8. This fills tmpMin100 indices 0 to
    /// 24.
    /// </summary>
    public static void buildItem_Coin5(ref WayPointID wpID, RoadInfo.BranchInfo[] roadData, List <KartItem > lstItems, Vector3[] tmpMin100, Quaternion[] rotMin12, GameObject[] pCoinMod_smallbig, GameObject pCoinParent) {


        RoadInfo.WPInfo[] wpInfo = null;
        if (wpID.nBranchID > 0) {
            wpInfo = roadData[wpID.nRoadIndex].branch1 != null ? roadData[wpID.nRoadIndex].branch1 : roadData[wpID.nRoadIndex].branch0;
        } else {
            wpInfo = roadData[wpID.nRoadIndex].branch0;
        }

        if (wpID.nWayPtIndex > wpInfo.Length - 5 - 1) {
            return;
        }

        RoadInfo.WPInfo wp0 = wpInfo[wpID.nWayPtIndex];
        RoadInfo.WPInfo wp1 = wpInfo[wpID.nWayPtIndex + 1];
        RoadInfo.WPInfo wp2 = wpInfo[wpID.nWayPtIndex + 2];
        RoadInfo.WPInfo wp3 = wpInfo[wpID.nWayPtIndex + 3];
        RoadInfo.WPInfo wp4 = wpInfo[wpID.nWayPtIndex + 4];
        RoadInfo.WPInfo wp5 = wpInfo[wpID.nWayPtIndex + 5];


        float l = 1.8f;

        int n = 0;
        perpendicularM5(ref wp0.position, ref wp1.position, l, tmpMin100, ref n, ref rotMin12[0]);
        perpendicularM5(ref wp1.position, ref wp2.position, l, tmpMin100, ref n, ref rotMin12[1]);
        perpendicularM5(ref wp2.position, ref wp3.position, l, tmpMin100, ref n, ref rotMin12[2]);
        perpendicularM5(ref wp3.position, ref wp4.position, l, tmpMin100, ref n, ref rotMin12[3]);
        perpendicularM5(ref wp4.position, ref wp5.position, l, tmpMin100, ref n, ref rotMin12[4]);


        GoldItem item = null;
        for (int i = 0; i < n; i++) {
            // i / 5 recovers the segment; point 13, for example, is in segment 2.
            item = new GoldItem(wpInfo, wpID.nWayPtIndex + (i / 5), ref tmpMin100[i]);
            item.ItemInitialize(ref rotMin12[(i / 5)], pCoinMod_smallbig[0],pCoinParent, KartItem.Type.Small);
            lstItems.Add(item);

        }

    }

      
    /// <summary>
    /// Places 20 coins in one diagonal line across five segments with perpendicularR4. The
    /// perpendicular is mirrored relative to buildItem_Coin3, and the start offset is 3 instead of
    /// 5, so the line runs from 3 to -7 units.
    /// </summary>
    public static void buildItem_Coin4(ref WayPointID wpID, RoadInfo.BranchInfo[] roadData, List <KartItem> lstItems, Vector3[] tmpMin100, Quaternion[] rotMin12, GameObject[] pCoinMod_smallbig, GameObject pCoinParent) {

        RoadInfo.WPInfo[] wpInfo = null;
        if (wpID.nBranchID > 0) {
            wpInfo = roadData[wpID.nRoadIndex].branch1 != null ? roadData[wpID.nRoadIndex].branch1 : roadData[wpID.nRoadIndex].branch0;
        } else {
            wpInfo = roadData[wpID.nRoadIndex].branch0;
        }

        if (wpID.nWayPtIndex > wpInfo.Length - 5 - 1) {
            return;
        }

        RoadInfo.WPInfo wp0 = wpInfo[wpID.nWayPtIndex];
        RoadInfo.WPInfo wp1 = wpInfo[wpID.nWayPtIndex + 1];
        RoadInfo.WPInfo wp2 = wpInfo[wpID.nWayPtIndex + 2];
        RoadInfo.WPInfo wp3 = wpInfo[wpID.nWayPtIndex + 3];
        RoadInfo.WPInfo wp4 = wpInfo[wpID.nWayPtIndex + 4];
        RoadInfo.WPInfo wp5 = wpInfo[wpID.nWayPtIndex + 5];



        // Starting offset. After the five ref-chained calls it has dropped by 10, to -7.
        float l = 3;


        int n = 0;
        perpendicularR4(ref wp0.position, ref wp1.position, ref l, tmpMin100, ref n, ref rotMin12[0]);
        perpendicularR4(ref wp1.position, ref wp2.position, ref l, tmpMin100, ref n, ref rotMin12[1]);
        perpendicularR4(ref wp2.position, ref wp3.position, ref l, tmpMin100, ref n, ref rotMin12[2]);
        perpendicularR4(ref wp3.position, ref wp4.position, ref l, tmpMin100, ref n, ref rotMin12[3]);
        perpendicularR4(ref wp4.position, ref wp5.position, ref l, tmpMin100, ref n, ref rotMin12[4]);


        for (int i = 0; i < n; i++) {

            // i / 4 maps each group of four points to its segment, as in buildItem_Coin3.
            var item = new GoldItem(wpInfo, wpID.nWayPtIndex + (i / 4), ref tmpMin100[i]);
            item.ItemInitialize(ref rotMin12[(i / 4)], pCoinMod_smallbig[0],pCoinParent, KartItem.Type.Small);
            lstItems.Add(item);

        }

    }


    /// <summary>
    /// Places three nitros in a row across one waypoint: the middle one Big and the two outer ones
    /// Small, 5 units to each side. Only the start waypoint is read, and there is no length check,
    /// so nWayPtIndex must already be a valid index into the chosen list.
    /// </summary>
    public static void buildItem_Nitro1(ref WayPointID wpID, RoadInfo.BranchInfo[] roadData, List <KartItem > lstItems, Vector3[] tmpMin100, Quaternion[] rotMin_12, GameObject[] pNitroMod_smallbig, GameObject pNitroParent) {

        RoadInfo.WPInfo[] wpInfo = null;
        if (wpID.nBranchID > 0) {
            wpInfo = roadData[wpID.nRoadIndex].branch1 != null ? roadData[wpID.nRoadIndex].branch1 : roadData[wpID.nRoadIndex].branch0;
        } else {
            wpInfo = roadData[wpID.nRoadIndex].branch0;
        }

        RoadInfo.WPInfo wp1 = wpInfo[wpID.nWayPtIndex];
        
        // Perpendicular from the waypoint's stored direction, normalized so the ±5 offsets are in
        // world units.
        Vector3 vc = (Vector3.Cross(wp1.direction, Vector3.up)).normalized;

        // The row centre sits half of wp1.direction ahead of the waypoint. The direction is not
        // normalized here, so its length sets that distance.
        Vector3 vMid = wp1.position+ (wp1.direction * 0.5f)  ;

        // The slots are filled out of order so that slot 1 is the centre. The loop below uses j ==
        // 1 to give only that centre item the Big type.
        tmpMin100[0] = vMid+ (vc * 5);
        tmpMin100[2] = vMid+ (vc * -5f);
        tmpMin100[1] = vMid;


        for (int j = 0; j < 3; j++) {
            NitroItem item = new NitroItem(wpInfo, wpID.nWayPtIndex, ref tmpMin100[j]);
            KartItem.Type type = j == 1 ? KartItem.Type.Big : KartItem.Type.Small;
            // The model is chosen by casting the type to int. pNitroMod_smallbig must be ordered
            // to match KartItem.Type's values; BuildItem_Nitro supplies Nitro, then BigNitro.
            item.ItemInitialize(ref wp1.rotation, pNitroMod_smallbig[(int)type], pNitroParent,type);
            lstItems.Add(item);
        }

    }

    /// <summary>
    /// Same three-across row as buildItem_Nitro1, but all three nitros are Big and use the Big
    /// model.
    /// </summary>
    public static void buildItem_Nitro2(ref WayPointID wpID, RoadInfo.BranchInfo[] roadData, List <KartItem > lstItems, Vector3[] tmpMin100, Quaternion[] rotMin_12, GameObject[] pNitroMod_smallbig, GameObject pNitroParent) {

        RoadInfo.WPInfo[] wpInfo = null;
        if (wpID.nBranchID > 0) {
            wpInfo = roadData[wpID.nRoadIndex].branch1 != null ? roadData[wpID.nRoadIndex].branch1 : roadData[wpID.nRoadIndex].branch0;
        } else {
            wpInfo = roadData[wpID.nRoadIndex].branch0;
        }

        RoadInfo.WPInfo wp1 = wpInfo[wpID.nWayPtIndex];


        Vector3 vc = (Vector3.Cross(wp1.direction, Vector3.up)).normalized;



        Vector3 vMid = wp1.position + (wp1.direction * 0.5f);

        tmpMin100[0] = vMid + (vc * 5);
        tmpMin100[2] = vMid + (vc * -5f);
        tmpMin100[1] = vMid;


        for (int j = 0; j < 3; j++) {
            NitroItem item = new NitroItem(wpInfo, wpID.nWayPtIndex, ref tmpMin100[j]);
            KartItem.Type type =  KartItem.Type.Big;
            item.ItemInitialize(ref wp1.rotation, pNitroMod_smallbig[(int)type], pNitroParent, type);
            lstItems.Add(item);

        }

    }
    /// <summary>
    /// Same three-across row as buildItem_Nitro1, with all three nitros Small.
    /// </summary>
    public static void buildItem_Nitro3(ref WayPointID wpID, RoadInfo.BranchInfo[] roadData, List <KartItem > lstItems, Vector3[] tmpMin100, Quaternion[] rotMin12, GameObject[] pNitroMod_smallbig, GameObject pNitroParent) {

        RoadInfo.WPInfo[] wpInfo = null;
        if (wpID.nBranchID > 0) {
            wpInfo = roadData[wpID.nRoadIndex].branch1 != null ? roadData[wpID.nRoadIndex].branch1 : roadData[wpID.nRoadIndex].branch0;
        } else {
            wpInfo = roadData[wpID.nRoadIndex].branch0;
        }

        RoadInfo.WPInfo wp1 = wpInfo[wpID.nWayPtIndex];
        Vector3 vc = (Vector3.Cross(wp1.direction, Vector3.up)).normalized;



        Vector3 vMid = wp1.position + (wp1.direction * 0.5f);

        tmpMin100[0] = vMid + (vc * 5);
        tmpMin100[2] = vMid + (vc * -5f);
        tmpMin100[1] = vMid;


        for (int j = 0; j < 3; j++) {
            NitroItem item = new NitroItem(wpInfo, wpID.nWayPtIndex, ref tmpMin100[j]);
            KartItem.Type type =  KartItem.Type.Small;
            item.ItemInitialize(ref wp1.rotation, pNitroMod_smallbig[(int)type], pNitroParent,type);
            lstItems.Add(item);

        }

    }



    /// <summary>
    /// Places four nitros directly on four consecutive waypoints, each with that waypoint's
    /// rotation. The first three are Small and the fourth is Big.
    /// </summary>
    public static void buildItem_Nitro4(ref WayPointID wpID, RoadInfo.BranchInfo[] roadData, List <KartItem > lstItems, Vector3[] tmpMin100, Quaternion[] rotMin_12, GameObject[] pNitroMod_smallbig, GameObject pNitroParent) {

        RoadInfo.WPInfo[] wpInfo = null;
        if (wpID.nBranchID > 0) {
            wpInfo = roadData[wpID.nRoadIndex].branch1 != null ? roadData[wpID.nRoadIndex].branch1 : roadData[wpID.nRoadIndex].branch0;
        } else {
            wpInfo = roadData[wpID.nRoadIndex].branch0;
        }

        // Returns when nWayPtIndex exceeds Length - 5. With 10 waypoints the last accepted start
        // is 5, and the loop reads indices 5 to 8.
        if (wpID.nWayPtIndex > wpInfo.Length - 5) {
            return;
        }

        for (int i = 0; i < 4; i++) {
            RoadInfo.WPInfo wp2 = wpInfo[wpID.nWayPtIndex + i];
            // Each item here is tied to its own waypoint, nWayPtIndex + i.
            NitroItem item = new NitroItem(wpInfo, wpID.nWayPtIndex + i, ref wp2.position);
            KartItem.Type type = i == 3 ? KartItem.Type.Big : KartItem.Type.Small;
            item.ItemInitialize(ref wp2.rotation, pNitroMod_smallbig[(int)type], pNitroParent, type);
            lstItems.Add(item);

        }

    }

 
    /// <summary>
    /// Places four Small nitros on the midpoints of four consecutive segments via perpendicularMM1,
    /// each facing along its segment.
    /// </summary>
    public static void buildItem_Nitro5(ref WayPointID wpID, RoadInfo.BranchInfo[] roadData, List <KartItem > lstItems, Vector3[] tmpMin100, Quaternion[] rotMin12, GameObject[] pNitroMod_smallbig, GameObject pNitroParent) {

        RoadInfo.WPInfo[] wpInfo = null;
        if (wpID.nBranchID > 0) {
            wpInfo = roadData[wpID.nRoadIndex].branch1 != null ? roadData[wpID.nRoadIndex].branch1 : roadData[wpID.nRoadIndex].branch0;
        } else {
            wpInfo = roadData[wpID.nRoadIndex].branch0;
        }

        // Needs five waypoints, start to start + 4. With 10 waypoints the last accepted start is
        // 5, whose wp4 is index 9.
        if (wpID.nWayPtIndex > wpInfo.Length - 5) {
            return;
        }

        RoadInfo.WPInfo wp0 = wpInfo[wpID.nWayPtIndex];
        RoadInfo.WPInfo wp1 = wpInfo[wpID.nWayPtIndex + 1];
        RoadInfo.WPInfo wp2 = wpInfo[wpID.nWayPtIndex + 2];
        RoadInfo.WPInfo wp3 = wpInfo[wpID.nWayPtIndex + 3];
        RoadInfo.WPInfo wp4 = wpInfo[wpID.nWayPtIndex + 4];


        int n = 0;
        perpendicularMM1(ref wp0.position, ref wp1.position, tmpMin100, ref n, ref rotMin12[0]);
        perpendicularMM1(ref wp1.position, ref wp2.position, tmpMin100, ref n, ref rotMin12[1]);
        perpendicularMM1(ref wp2.position, ref wp3.position, tmpMin100, ref n, ref rotMin12[2]);
        perpendicularMM1(ref wp3.position, ref wp4.position, tmpMin100, ref n, ref rotMin12[3]);


        // With one point per segment, i indexes both tmpMin100 and rotMin12 directly. Every item
        // is tied to the start waypoint index.
        for (int i = 0; i < n; i++) {


            NitroItem item = new NitroItem(wpInfo, wpID.nWayPtIndex,ref tmpMin100[i]);
            KartItem.Type type =  KartItem.Type.Small;
            item.ItemInitialize(ref rotMin12[i], pNitroMod_smallbig[(int)type], pNitroParent, type);
            lstItems.Add(item);

        }

    }
    /// <summary>
    /// Places four nitros, one per segment, along a staggered line from perpendicularL1 with
    /// sideways offsets 5, 2, -1 and -4 units. The first, at offset 5, is Big; the rest are Small.
    /// </summary>
    public static void buildItem_Nitro6(ref WayPointID wpID, RoadInfo.BranchInfo[] roadData, List <KartItem > lstItems, Vector3[] tmpMin100, Quaternion[] rotMin12, GameObject[] pNitroMod_smallbig, GameObject pNitroParent) {

        RoadInfo.WPInfo[] wpInfo = null;
        if (wpID.nBranchID > 0) {
            wpInfo = roadData[wpID.nRoadIndex].branch1 != null ? roadData[wpID.nRoadIndex].branch1 : roadData[wpID.nRoadIndex].branch0;
        } else {
            wpInfo = roadData[wpID.nRoadIndex].branch0;
        }

        if (wpID.nWayPtIndex > wpInfo.Length - 5) {
            return;
        }

        RoadInfo.WPInfo wp0 = wpInfo[wpID.nWayPtIndex];
        RoadInfo.WPInfo wp1 = wpInfo[wpID.nWayPtIndex + 1];
        RoadInfo.WPInfo wp2 = wpInfo[wpID.nWayPtIndex + 2];
        RoadInfo.WPInfo wp3 = wpInfo[wpID.nWayPtIndex + 3];
        RoadInfo.WPInfo wp4 = wpInfo[wpID.nWayPtIndex + 4];


        int n = 0;
        // Starting offset for the ref chain. Each perpendicularL1 call subtracts 3 after using it.
        float l = 5f;
        perpendicularL1(ref wp0.position, ref wp1.position, ref l, tmpMin100, ref n, ref rotMin12[0]);
        perpendicularL1(ref wp1.position, ref wp2.position, ref l, tmpMin100, ref n, ref rotMin12[1]);
        perpendicularL1(ref wp2.position, ref wp3.position, ref l, tmpMin100, ref n, ref rotMin12[2]);
        perpendicularL1(ref wp3.position, ref wp4.position, ref l, tmpMin100, ref n, ref rotMin12[3]);


        for (int i = 0; i < n; i++) {
            NitroItem item = new NitroItem(wpInfo, wpID.nWayPtIndex, ref tmpMin100[i]);
            // i == 0 is the first segment's point, the one at offset 5.
            KartItem.Type type = (i == 0 ? KartItem.Type.Big : KartItem.Type.Small);
            item.ItemInitialize(ref rotMin12[i], pNitroMod_smallbig[(int)type], pNitroParent,type);
            lstItems.Add(item);

        }

    }

    /// <summary>
    /// Mirror of buildItem_Nitro6 using perpendicularR1: the same offsets 5, 2, -1, -4 and a Big
    /// first item. For the same values, the line lies on the opposite side of the path.
    /// </summary>
    public static void buildItem_Nitro7(ref WayPointID wpID, RoadInfo.BranchInfo[] roadData, List <KartItem > lstItems, Vector3[] tmpMin100, Quaternion[] rotMin12, GameObject[] pNitroMod_smallbig, GameObject pNitroParent) {


        RoadInfo.WPInfo[] wpInfo = null;
        if (wpID.nBranchID > 0) {
            wpInfo = roadData[wpID.nRoadIndex].branch1 != null ? roadData[wpID.nRoadIndex].branch1 : roadData[wpID.nRoadIndex].branch0;
        } else {
            wpInfo = roadData[wpID.nRoadIndex].branch0;
        }

        if (wpID.nWayPtIndex > wpInfo.Length - 5) {
            return;
        }

        RoadInfo.WPInfo wp0 = wpInfo[wpID.nWayPtIndex];
        RoadInfo.WPInfo wp1 = wpInfo[wpID.nWayPtIndex + 1];
        RoadInfo.WPInfo wp2 = wpInfo[wpID.nWayPtIndex + 2];
        RoadInfo.WPInfo wp3 = wpInfo[wpID.nWayPtIndex + 3];
        RoadInfo.WPInfo wp4 = wpInfo[wpID.nWayPtIndex + 4];


        int n = 0;
        float l = 5f;
        perpendicularR1(ref wp0.position, ref wp1.position, ref l, tmpMin100, ref n, ref rotMin12[0]);
        perpendicularR1(ref wp1.position, ref wp2.position, ref l, tmpMin100, ref n, ref rotMin12[1]);
        perpendicularR1(ref wp2.position, ref wp3.position, ref l, tmpMin100, ref n, ref rotMin12[2]);
        perpendicularR1(ref wp3.position, ref wp4.position, ref  l, tmpMin100, ref n, ref rotMin12[3]);


        for (int i = 0; i < n; i++) {
            NitroItem item = new NitroItem(wpInfo, wpID.nWayPtIndex, ref tmpMin100[i]);
            KartItem.Type type = (i == 0 ? KartItem.Type.Big : KartItem.Type.Small);
            item.ItemInitialize(ref rotMin12[i], pNitroMod_smallbig[(int)type], pNitroParent,type);
            lstItems.Add(item);

        }

    }



    /// <summary>
    /// Entry point for coin patterns. It loads the three prefabs once, creates one new parent
    /// GameObject per call, then runs, for each WayPointID, the pattern chosen by the matching
    /// pArrangeType entry. pArrangeType must be at least as long as pItemID. Codes 1–6 and 100–102
    /// are handled; any other code places nothing.
    /// </summary>
    public static void BuildItem_Coin(WayPointID[] pItemID, RoadInfo.BranchInfo[] roadData, int[] pArrangeType, List <KartItem > lstItems, Vector3[] tmpMin100) {
        // Rotation scratch shared by all patterns in this call. The segment-based patterns use
        // slots 0 to 4.
        Quaternion[] rotMin_12 = new Quaternion[12];

        GameObject pCoinParent = new GameObject("coin_item");
        // Order matters: builders use index 0 for gold coins and index 2 for diamonds.
        // Resources.Load returns null for a missing asset, and the as cast keeps that null.
        GameObject[] pCoinModel = new GameObject[] {
            Resources.Load("GameInProp/Coin") as GameObject,
            Resources.Load("GameInProp/BigCoin") as GameObject,
            Resources.Load("GameInProp/Diamond") as GameObject
        };

        for (int i = 0; i < pItemID.Length; i++) {
            WayPointID wpID = pItemID[i];
            // Codes map to builders by this switch, not by name: 3 runs buildItem_Coin4 and 4 runs
            // buildItem_Coin3.
            switch (pArrangeType[i]) {

                case 1:
                    // pItemID[i] is passed by ref, but the builders only read it.
                    buildItem_Coin1(ref pItemID[i], roadData, lstItems, tmpMin100, rotMin_12, pCoinModel, pCoinParent);
                    break;
                case 2:
                    buildItem_Coin2(ref pItemID[i], roadData, lstItems, tmpMin100, rotMin_12, pCoinModel, pCoinParent);
                    break;
                case 3:
                    buildItem_Coin4(ref pItemID[i], roadData, lstItems, tmpMin100, rotMin_12, pCoinModel, pCoinParent);
                    break;
                case 4:
                    buildItem_Coin3(ref pItemID[i], roadData, lstItems, tmpMin100, rotMin_12, pCoinModel, pCoinParent);
                    break;
                case 5:
                    buildItem_Coin5(ref pItemID[i], roadData, lstItems, tmpMin100, rotMin_12, pCoinModel, pCoinParent);
                    break;
                case 6:
                    buildItem_Coin6(ref pItemID[i], roadData, lstItems, tmpMin100, rotMin_12, pCoinModel, pCoinParent);
                    break;


                case 100:
                    buildItem_Coin7(ref pItemID[i], roadData, lstItems, tmpMin100, rotMin_12, pCoinModel, pCoinParent);
                    break;
                case 101:
                    buildItem_Coin8(ref pItemID[i], roadData, lstItems, tmpMin100, rotMin_12, pCoinModel, pCoinParent);
                    break;
                case 102:
                    buildItem_Coin9(ref pItemID[i], roadData, lstItems, tmpMin100, rotMin_12, pCoinModel, pCoinParent);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// For each WayPointID, places two NitroItem2 objects 5 units to either side of a point half
    /// the waypoint's direction ahead. All of them share one new parent GameObject per call. There
    /// is no bounds check, so each nWayPtIndex must be valid for its branch list.
    /// </summary>
    public static void BuildItem_NitroX2( WayPointID[] pItemID, RoadInfo.BranchInfo[] roadData, List <KartItem > lstItems, Vector3[] tmpMin100) {
        
        GameObject pItemParent = new GameObject("nitro2_item");
        GameObject pItemModel = Resources.Load("GameInProp/Nitro Flash") as GameObject;
        int n = pItemID.Length ;
        for (int i = 0; i < n; i++) {
            WayPointID itemID = pItemID[i];
            RoadInfo.WPInfo[] wpInfo = null;
            if (itemID.nBranchID > 0) {
                wpInfo = roadData[itemID.nRoadIndex].branch1 != null ? roadData[itemID.nRoadIndex].branch1 : roadData[itemID.nRoadIndex].branch0;
            }
            else {
                wpInfo = roadData[itemID.nRoadIndex].branch0;
            }


            RoadInfo.WPInfo wp = wpInfo[itemID.nWayPtIndex];
            Vector3 vc = (Vector3.Cross(wp.direction, Vector3.up)).normalized;

            Vector3 vMid = wp.position + (wp.direction * 0.5f);

            tmpMin100[0] = vMid + (vc * 5);
            tmpMin100[1] = vMid + (vc * -5f);
           
      // Both sides are always filled, unlike the bonus cards, which pick one.
      for (int j = 0; j < 2; j++) {
                NitroItem2 item = new NitroItem2(wpInfo, itemID.nWayPtIndex, ref tmpMin100[j]);

                item.ItemInitialize(ref wp.rotation, pItemModel, pItemParent, KartItem.Type.Small);
                lstItems.Add(item);

            }
        }
    }

    /// <summary>
    /// Places one item per WayPointID, offset sideways from the waypoint itself rather than from a
    /// point ahead of it. The matching pArrangeType entry sets the offset: 0 moves it +3 units
    /// along the cross-product axis, 2 moves it -3, and 1 or any other value leaves it on the
    /// waypoint.
    /// </summary>
    public static void BuildItem_GhostNitro(WayPointID[] pItemID, RoadInfo.BranchInfo[] roadData, int[] pArrangeType, List<KartItem> lstItems, Vector3[] tmpMin100) {

        GameObject pItemParent = new GameObject("ghost_item");
        GameObject pItemModel = Resources.Load("GameInProp/Ghost_virtical") as GameObject;
        for (int i = 0, n = pItemID.Length; i < n; i++) {
            WayPointID itemID = pItemID[i];
            int type = pArrangeType[i];
            RoadInfo.WPInfo[] wpInfo = null;
            if (itemID.nBranchID > 0) {
                wpInfo = roadData[itemID.nRoadIndex].branch1 != null ? roadData[itemID.nRoadIndex].branch1 : roadData[itemID.nRoadIndex].branch0;
            } else {
                wpInfo = roadData[itemID.nRoadIndex].branch0;
            }


            RoadInfo.WPInfo wp = wpInfo[itemID.nWayPtIndex];
            switch (type) {
                case 0: {
                        //left                  
                        Vector3 vc = (Vector3.Cross(wp.direction, Vector3.up)).normalized;
                        tmpMin100[0] = wp.position + (vc * 3);
                    }
                    break;
                case 1: //mid
                    {

                        Vector3 vc = (Vector3.Cross(wp.direction, Vector3.up)).normalized;


                        tmpMin100[0] = wp.position;
                    }
                    break;
                case 2: //right
                    {
                        Vector3 vc = (Vector3.Cross(wp.direction, Vector3.up)).normalized;
                        tmpMin100[0] = wp.position + (vc * -3);
                    }
                    break;
                default:
                    Vector3 vc1 = (Vector3.Cross(wp.direction, Vector3.up)).normalized;


                    tmpMin100[0] = wp.position ;

                    break;
            }



            // Only slot 0 of tmpMin100 is used, so each iteration overwrites the previous item's
            // scratch position.
            GhostNitroItem item = new GhostNitroItem(wpInfo, itemID.nWayPtIndex, ref tmpMin100[0]);

            item.ItemInitialize(ref wp.rotation, pItemModel, pItemParent, KartItem.Type.Small);
            lstItems.Add(item);
        }
    }
    /// <summary>
    /// For each WayPointID, computes two candidate spots 5 units either side of a point half the
    /// waypoint's direction ahead. It places one card on one of them, chosen at random.
    /// </summary>
    public static void BuildItem_BonusTime( WayPointID[] pItemID, RoadInfo.BranchInfo[] roadData, List <KartItem > lstItems, Vector3[] tmpMin100) {
        GameObject pItemParent = new GameObject("time_point_pair_item");
        GameObject pItemModel = Resources.Load("GameInProp/AddTime_Card") as GameObject;
        int n = pItemID.Length;
        for (int i = 0; i < n; i++) {
            WayPointID itemID = pItemID[i];
            RoadInfo.WPInfo[] wpInfo = null;
            if (itemID.nBranchID > 0) {
                wpInfo = roadData[itemID.nRoadIndex].branch1 != null ? roadData[itemID.nRoadIndex].branch1 : roadData[itemID.nRoadIndex].branch0;
            }
            else {
                wpInfo = roadData[itemID.nRoadIndex].branch0;
            }


            RoadInfo.WPInfo wp = wpInfo[itemID.nWayPtIndex];
            Vector3 vc = (Vector3.Cross(wp.direction, Vector3.up)).normalized;

            Vector3 vMid = wp.position + (wp.direction * 0.5f);

            tmpMin100[0] = vMid + (vc * 5);
            tmpMin100[1] = vMid + (vc * -5f);
            // Random.value lies in [0, 1]. A value above 0.5 picks slot 0, and anything up to and
            // including 0.5 picks slot 1, which is close to an even split that varies from run to
            // run.
            int type = UnityEngine.Random.value > 0.5f ? 0 : 1;
            BonusTimeItem item = new BonusTimeItem(wpInfo, itemID.nWayPtIndex, ref tmpMin100[type]);

            item.ItemInitialize(ref wp.rotation, pItemModel, pItemParent, KartItem.Type.Small);
            lstItems.Add(item);
           
           
        }
    }
    /// <summary>
    /// Uses the same randomly chosen side placement as BuildItem_BonusTime, with a different
    /// prefab. It creates its own parent GameObject with the same name as BonusTime's, so a scene
    /// holding both has two separate objects of that name.
    /// </summary>
    public static void BuildItem_BonusPoint(WayPointID[] pItemID, RoadInfo.BranchInfo[] roadData, List <KartItem > lstItems, Vector3[] tmpMin100) {
        GameObject pItemParent = new GameObject("time_point_pair_item");
        GameObject pItemModel = Resources.Load("GameInProp/Integral_Card") as GameObject;
        int n = pItemID.Length;
        for (int i = 0; i < n; i++) {
            WayPointID itemID = pItemID[i];
            RoadInfo.WPInfo[] wpInfo = null;
            if (itemID.nBranchID > 0) {
                wpInfo = roadData[itemID.nRoadIndex].branch1 != null ? roadData[itemID.nRoadIndex].branch1 : roadData[itemID.nRoadIndex].branch0;
            }
            else {
                wpInfo = roadData[itemID.nRoadIndex].branch0;
            }


            RoadInfo.WPInfo wp = wpInfo[itemID.nWayPtIndex];
            Vector3 vc = (Vector3.Cross(wp.direction, Vector3.up)).normalized;

            Vector3 vMid = wp.position + (wp.direction * 0.5f);

            tmpMin100[0] = vMid + (vc * 5);
            tmpMin100[1] = vMid + (vc * -5f);
            int type = UnityEngine.Random.value > 0.5f ? 0 : 1;
            BonusPointItem item = new BonusPointItem(wpInfo, itemID.nWayPtIndex, ref tmpMin100[type]);

            item.ItemInitialize(ref wp.rotation, pItemModel, pItemParent, KartItem.Type.Small);
            lstItems.Add(item);


        }
    }
    /// <summary>
    /// Places a pair of items per WayPointID, 5 units either side of the point half the waypoint's
    /// direction ahead. All of them share one new parent per call.
    /// </summary>
    public static void BuildItem_Accelerator( WayPointID[] pItemID, RoadInfo.BranchInfo[] roadData, List <KartItem > lstItems, Vector3[] tmpMin100) {
        GameObject pItemParent = new GameObject("accelerator_item");
        GameObject pItemModel = Resources.Load("GameInProp/SpeedBord") as GameObject;
        int n = pItemID.Length ;
        for (int i = 0; i < n; i++) {
            WayPointID itemID = pItemID[i];
            RoadInfo.WPInfo[] wpInfo = null;
            if (itemID.nBranchID > 0) {
                wpInfo = roadData[itemID.nRoadIndex].branch1 != null ? roadData[itemID.nRoadIndex].branch1 : roadData[itemID.nRoadIndex].branch0;
            }
            else {
                wpInfo = roadData[itemID.nRoadIndex].branch0;
            }


            RoadInfo.WPInfo wp = wpInfo[itemID.nWayPtIndex];
            Vector3 vc = (Vector3.Cross(wp.direction, Vector3.up)).normalized;

            Vector3 vMid = wp.position + (wp.direction * 0.5f);

            tmpMin100[0] = vMid + (vc * 5);
            tmpMin100[1] = vMid + (vc * -5f);
            for (int j = 0; j < 2; j++) {
               AcceleratorItem item = new AcceleratorItem(wpInfo, itemID.nWayPtIndex, ref tmpMin100[j]);

                item.ItemInitialize(ref wp.rotation, pItemModel, pItemParent, KartItem.Type.Small);
                lstItems.Add(item);

            }
        }
    }

    /// <summary>
    /// Entry point for nitro patterns. It loads the small and big prefabs, creates one parent
    /// GameObject, and dispatches each WayPointID by its pArrangeType code. Codes 1–7 are handled,
    /// with 6 running buildItem_Nitro7 and 7 running buildItem_Nitro6; other codes add nothing.
    /// </summary>
    public static void BuildItem_Nitro(WayPointID[] pItemID, RoadInfo.BranchInfo[] roadData, int[] pArrangeType, List <KartItem > lstItems, Vector3[] tmpMin100) {
        Quaternion[] rotMin_12 = new Quaternion[12];

        GameObject pNitroParent = new GameObject("nitro_item");
        // Index 0 is the small model and index 1 the big one. The nitro builders index this array
        // with (int)KartItem.Type, so this order has to match the enum's values.
        GameObject[] pNitroModel = new GameObject[] {
            Resources.Load("GameInProp/Nitro") as GameObject,
            Resources.Load("GameInProp/BigNitro") as GameObject
        };

        for (int i = 0; i < pItemID.Length; i++) {
            WayPointID wpID = pItemID[i];
            switch (pArrangeType[i]) {
                case 1:
                    buildItem_Nitro1(ref wpID, roadData, lstItems, tmpMin100, rotMin_12, pNitroModel, pNitroParent);
                    break;
                case 2:
                    buildItem_Nitro2(ref wpID, roadData, lstItems, tmpMin100, rotMin_12, pNitroModel, pNitroParent);
                    break;
                case 3:
                    buildItem_Nitro3(ref wpID, roadData, lstItems, tmpMin100, rotMin_12, pNitroModel, pNitroParent);
                    break;
                case 4:
                    buildItem_Nitro4(ref wpID, roadData, lstItems, tmpMin100, rotMin_12, pNitroModel, pNitroParent);
                    break;
                case 5:
                    buildItem_Nitro5(ref wpID, roadData, lstItems, tmpMin100, rotMin_12, pNitroModel, pNitroParent);
                    break;
                case 6:
                    buildItem_Nitro7(ref wpID, roadData, lstItems, tmpMin100, rotMin_12, pNitroModel, pNitroParent);
                    break;
                case 7:
                    buildItem_Nitro6(ref wpID, roadData, lstItems, tmpMin100, rotMin_12, pNitroModel, pNitroParent);
                    break;
                default:
                    break;
            }
        }
    }


}
