using UnityEngine;
using System.Collections.Generic;
using System.Data;
using LitJson;

/**
 * 
 * 解析json数据 转换为List<xx>
 * 
 */

public class JsonManagerHelper : MonoBehaviour
{

	public JsonManagerHelper ()
	{
	}
	/// <summary>
	/// Parses the string to data table.
	/// </summary>
	/// <returns>
	/// The string to data table.
	/// </returns>
	/// <param name='jsonString'>
	/// Json string.
	/// </param>
	public static DataTable parseStringToDataTable (string jsonString)
	{
		DataTable returntable = new DataTable ();

		JSONNode tmpJsonNode = JSON.Parse (jsonString);

		JSONArray tempArray = tmpJsonNode.AsArray;

		if (null != tempArray) {

			ToolsUtil.debugLog ("@#$ jsonNode.count=" + tempArray.Count);

			for (int i = 0; i < tempArray.Count; i++) {

				JSONClass tempJsonClass = tempArray [i].AsObject;

				parseJsonClassToDataTable (tempJsonClass, returntable);

			}

		} else {
			
			JSONClass tempJsonClass = JSON.Parse (jsonString).AsObject;
			
			parseJsonClassToDataTable (tempJsonClass, returntable);
		}

		return returntable;
	}

	/// <summary>
	/// Parses the json class to data table.
	/// </summary>
	/// <param name='jsonObject'>
	/// Json object.
	/// </param>
	/// <param name='returntable'>
	/// Returntable.
	/// </param>
	private static DataTable parseJsonClassToDataTable (JSONClass jsonObject, DataTable returntable)
	{

		Dictionary<string, JSONNode> jsonDictionary = jsonObject.getAllChildDictionary ();
		
		// Columns are added for the first object. A later object with a key that is not among
		// those columns gets that column added when its row is filled.
		if (returntable.Columns.Count == 0) {
			//添加Columns
			foreach (KeyValuePair<string, JSONNode> item in jsonDictionary) {
				returntable.Columns.Add (item.Key, typeof(string));
			}
		}		
		//添加DataRow
		DataRow datarow = returntable.NewRow ();
		foreach (KeyValuePair<string, JSONNode> item in jsonDictionary) {
			// Values are stored as their ToString text: a plain value as it is, an array or object
			// as JSON.
			if (!returntable.Columns.Contains (item.Key)) {
				returntable.Columns.Add (item.Key, typeof(string));
			}
			datarow [item.Key] = item.Value.ToString ();
		}
		returntable.Rows.Add (datarow);

		return returntable;
	}
	/// <summary>
	///  Parse string to dictionary.
	/// </summary>
	/// <returns>The string to dictionary.</returns>
	/// <param name="jsonString">Json string.</param>
	public static Dictionary<string,JSONNode> parseStringToDictionary (string jsonString)
	{
		// Non-object JSON makes AsObject give null, and the next call then throws.
		JSONClass tempJsonClass = JSON.Parse (jsonString).AsObject;
		return tempJsonClass.getAllChildDictionary ();
	}


}
