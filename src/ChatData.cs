/*
 * One chat line with speaker id, icon, text and bubble side. getChatList passes JSON text through
 * JsonManagerHelper and ToolsUtil to build a list of these.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatData:MonoBehaviour {

	//ID
	public int peopleId;
	//头像
	public string peopleIcon;
	//聊天内容
	public string peopleChatWord;
	//聊天框方向
	public bool isLeft;

	public ChatData(){}

	public List<ChatData> getChatList(string jsontext){
		List<ChatData> list = ToolsUtil.parseDataTableToList(
			new ChatData(),
			JsonManagerHelper.parseStringToDataTable(jsontext));

		return list;
	}
	
	public override string ToString ()
	{
		return "peopleId="+peopleId
		+"|peopleIcon="+peopleIcon
		+"|peopleChatWord="+peopleChatWord
		+"|isLeft="+isLeft;
	}
}
