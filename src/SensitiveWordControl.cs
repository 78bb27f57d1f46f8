/*
 * Masks listed words in text with asterisks. The word list is loaded once from the
 * Localization/sensitiveword text resource and split on commas. Each entry is lowercased, trimmed
 * and mapped to asterisks of the same length. Empty and repeated entries are skipped.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class SensitiveWordControl {

	private static Hashtable sensitiveWordHashtable;

	public static string getSensitiveWordHashTableControlWord(string text){
		if(sensitiveWordHashtable==null){
			sensitiveWordHashtable=new Hashtable();
			TextAsset sensitiveWordTxt=Resources.Load<TextAsset>("Localization/sensitiveword");
			string txtCharacter=sensitiveWordTxt.text;
			string[] linesMessage=txtCharacter.Split(new char[]{','});
			for(int i=0;i<linesMessage.Length;i++){
				linesMessage[i]=linesMessage[i].ToLower().Trim();
				StringBuilder asterisk=new StringBuilder();
				for(int j=0;j<linesMessage[i].Length;j++){
					asterisk.Append("*");
				}
				if(linesMessage[i].Length>0&&!sensitiveWordHashtable.ContainsKey(linesMessage[i])){
					sensitiveWordHashtable.Add(linesMessage[i],asterisk.ToString());
				}
			}

			ToolsUtil.debugLog("@#$ linesMessage.Length="+linesMessage.Length);
		}

		//key==linesMessage[i]      value==asterisk.ToString() 
		foreach(string key in sensitiveWordHashtable.Keys){
			// Every pass lowercases the whole text, so when the table has entries the result is
			// all lower case. For example, with the entry "abc", "xAbCy" becomes "x***y".
			// Hashtable key order is unspecified, so overlapping entries may be masked differently
			// from run to run.
			text=text.ToLower().Replace(key,(string)sensitiveWordHashtable[key]);   //此时转化为小写，最后与文件中保持一致
		}
		return text;
	}
}
