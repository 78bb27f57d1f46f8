using UnityEngine;
using System;
using System.Collections;

public static class MyLocalization
{
	private static Hashtable allMessage=null;
	
	private static void getAllMessage ()
	{
		if(allMessage==null){
			allMessage=new Hashtable();
			
			TextAsset textasset= Resources.Load<TextAsset>("Localization/allLanguageMessage");
			
			string fullText=textasset.text;
			
			string[] rowsText=fullText.Split('\n');
			
			// Every row must be tab-separated with the key first; Hashtable.Add throws on a
			// repeated key, including two empty lines.
			for(int i=0;i<rowsText.Length;i++){
				// Turns the two-character escape backslash-n in the file into a real newline.
				rowsText[i]=rowsText[i].Replace("\\n","\n");
				
				string[] lines=rowsText[i].Split('\t');
				
				allMessage.Add(lines[0],lines);
			}
		}
	}
	
	/// <summary>
	/// Gets the message by key.
	/// </summary>
	/// <returns>The message by key.</returns>
	/// <param name="key">Key.</param>
	/// <param name="language">Language.</param>
	public static string getMessageByKey (string key, Language language = Language.chinese)
	{

		string returnText=string.Empty;

		getAllMessage();
		
		// Unknown keys return an empty string rather than throwing.
		if(allMessage[key]==null){
			return returnText;
		}
		
		string[] lines=(string[])allMessage[key];
		
		// The column index is the enum value: column 0 is the key, so chinese (1) reads column 1;
		// a row with fewer columns than the language index returns an empty string.
		if((int)language<lines.Length){
			returnText=lines[(int)language];
		}
		return returnText;
	}
}
