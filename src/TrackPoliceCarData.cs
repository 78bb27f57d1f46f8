/*
 * Holds one PoliceCarDataTable row, tied to a track by map_id, with three parameter arrays;
 * ToString prints every field for logging.
 */
using UnityEngine;

public class TrackPoliceCarData  {

    public int id;
    public int map_id;
    public string police_1;
    public int[] parameter_1;
    public float[] parameter_2;
    public float[] parameter_3;
    public override string ToString()
    {
        return "id=" + id + ",map_id=" + map_id+",police_1="+police_1
            +",parameter_1="+ToolsUtil.paresObjectArrayToString(parameter_1)
            +",parameter_2="+ ToolsUtil.paresObjectArrayToString(parameter_2)
            +",parameter_3=" + ToolsUtil.paresObjectArrayToString(parameter_3);
    }
}
