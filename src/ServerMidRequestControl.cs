/*
 * Builds world-championship and team-name requests for the server and applies the matching
 * responses to shared state. Each request method puts a Mid_Definition value under "mid", plus its
 * own fields, into a dictionary. It then hands that dictionary to
 * DataBaseConnectionControl._instance.requestServerMessage, and most of them open a loading
 * indicator first. Each ...Control method acts only when every key it needs is present in the
 * parsed response. It writes the values into ChampionShipsSeverData or RankingData and then, in
 * most cases, refreshes the related UI.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Data;

public class ServerMidRequestControl {
	//更新队名到服务器
	public static void updateTeamName(string nickName){
		// When ToolsUtil.haveIntent() returns true, the rename is dropped silently. The other
		// requests here also push a toast in that case.
		if(ToolsUtil.haveIntent()){
			return;
		}
		Dictionary<string,string> parameter=new Dictionary<string, string>();
		parameter.Add("mid",(int)Mid_Definition.UpdateTeamName_12+"");
		parameter.Add("nickname",nickName);
		DataBaseConnectionControl._instance.requestServerMessage(parameter);
	}

	//获取世界对战战绩从服务器
	public static void getChampionShipsFromServer(){
		if(ToolsUtil.haveIntent()){
			// This is the same guard the requests below use. No loading indicator opens and
			// nothing is sent; only the NETWORKISUNREACHABLE message is shown.
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("NETWORKISUNREACHABLE",Language.chinese));
			return;
		}
		GeneralUtil.OpenLoading();
		Dictionary<string,string> parameter=new Dictionary<string, string>();
		parameter.Add("mid",(int)Mid_Definition.ChampionShipsData_6+"");
		// The team name comes from a fresh UserHelper filled by initUserMessage on every call.
		UserHelper userHelper=new UserHelper();
		userHelper.initUserMessage();
		parameter.Add("nickname",userHelper.carTeamName);  //"暂为空"
		DataBaseConnectionControl._instance.requestServerMessage(parameter);
	}
	//解析服务器军衔段位等战绩信息
	public static void championShipsControl(Dictionary<string,JSONNode> serverMessage){
		// All four keys must be present, otherwise the response is ignored. int.Parse on each
		// node's text throws FormatException if that text is not an integer.
		if(serverMessage.ContainsKey("alevelnum") && serverMessage.ContainsKey("mypoint") && serverMessage.ContainsKey("highnum") && serverMessage.ContainsKey("juniornum")){
			JSONNode alevelnum=serverMessage["alevelnum"];  //当前将级允许参赛次数
			JSONNode mypoint=serverMessage["mypoint"];  //你的当前世界对战总积分
			JSONNode highnum=serverMessage["highnum"];  //获得高级段位的次数
			JSONNode juniornum=serverMessage["juniornum"];  //获得初级段位的次数
			// The argument order is juniornum, highnum, alevelnum, mypoint, which differs from the
			// order the keys are read above.
			ChampionShipsSeverData.setChampionShipsServerData(int.Parse(juniornum.ToString()),int.Parse(highnum.ToString()),int.Parse(alevelnum.ToString()),int.Parse(mypoint.ToString()));
		}
	}


	//玩家上传个人积分到服务器
	public static void upLoadIntegral(int addPoint,int gameMode){
		if(ToolsUtil.haveIntent()){
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("NETWORKISUNREACHABLE",Language.chinese));
			return;
		}
		Dictionary<string,string> parameter=new Dictionary<string, string>();
		parameter.Add("mid",(int)Mid_Definition.UploadIntegral_7+"");
		parameter.Add("point",addPoint+"");
		UserHelper userHelper=new UserHelper();
		userHelper.initUserMessage();
		parameter.Add("nickname",userHelper.carTeamName);//"暂为空"
		parameter.Add("gametype",gameMode+"");
		DataBaseConnectionControl._instance.requestServerMessage(parameter);
	}
	//解析服务器返回是否成功上传积分
	public static void upLoadeIntegralControl(Dictionary<string ,JSONNode> serverMessage){
		if(serverMessage.ContainsKey("stat")){
			JSONNode stat=serverMessage["stat"];
			// Only the text "1" counts as success; anything else stores false.
			ChampionShipsSeverData.getChampionShipsServerData().serverResponseState = stat.ToString().Equals("1");
		}
	}
	/*------------------------------------------      2.7.1世界军衔排行榜奖励      -------------------------------------------*/
	//获取世界对战排行榜数据从服务器
	public static void getChampionShipsRankingListFromServer(){
		if(ToolsUtil.haveIntent()){
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("NETWORKISUNREACHABLE",Language.chinese));
			return;
		}
		GeneralUtil.OpenLoading();
		Dictionary<string,string> parameter=new Dictionary<string, string>();
		parameter.Add("mid",(int)Mid_Definition.ChampionShipsRankingList_8+"");
		DataBaseConnectionControl._instance.requestServerMessage(parameter);
	}
	//解析服务器返回的排行榜数据
	public static void getChampionShipsRankingListControl(Dictionary<string,JSONNode> serverMessage){
		if(serverMessage.ContainsKey("mytotalpoint") && serverMessage.ContainsKey("myplace") && serverMessage.ContainsKey("ranklist")){
			JSONNode mytotalpoint=serverMessage["mytotalpoint"];  //玩家总积分
			JSONNode myplace=serverMessage["myplace"];  //玩家排名
			JSONNode ranklist=serverMessage["ranklist"];  //排行榜数据(json)
			// myplace and mytotalpoint are static on RankingData, so they hold the player's own
			// values apart from the per-row list.
			RankingData.myplace = int.Parse(myplace.ToString());
			RankingData.mytotalpoint = int.Parse(mytotalpoint.ToString());
			// ranklist is turned back into text, parsed into a DataTable, and mapped row by row to
			// RankingData objects before being stored.
			List<RankingData> rankingDatas=ToolsUtil.parseDataTableToList<RankingData>(new RankingData(),JsonManagerHelper.parseStringToDataTable(ranklist.ToString()));
			ChampionShipsSeverData.setRankingDataList(rankingDatas);
			if(WorldChampionManager.instance!=null){
				WorldChampionManager.instance.RankMessage();
			}
		}
	}

	//玩家领取世界排行榜奖励从服务器
	public static void receiveChampionShipsRewardFromServer(){
		if(ToolsUtil.haveIntent()){
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("NETWORKISUNREACHABLE",Language.chinese));
			return;
		}
		GeneralUtil.OpenLoading();
		Dictionary<string,string> parameter=new Dictionary<string, string>();
		parameter.Add("mid",(int)Mid_Definition.ReceiveChampionShipsReward_9+"");
		DataBaseConnectionControl._instance.requestServerMessage(parameter);
	}
	//解析服务器世界排行榜奖励
	public static void receiveChampionShipsRewardControl(Dictionary<string,JSONNode> serverMessage){
		if(serverMessage.ContainsKey("stat") && serverMessage.ContainsKey("rewardlist") && serverMessage.ContainsKey("desc")){
			JSONNode desc=serverMessage["desc"];   //领取奖励信息描述
			JSONNode stat=serverMessage["stat"];   //领取状态
			JSONNode rewardlist=serverMessage["rewardlist"];   //领取奖励列表（json格式）
			DataTable dataTable=JsonManagerHelper.parseStringToDataTable(rewardlist.ToString());
			// Builds three parallel arrays with one entry per reward row. With two rows, row 0's
			// type, id and num go to index 0 and row 1's go to index 1. An empty list gives
			// zero-length arrays.
			int[] exchangeTypes=new int[dataTable.Rows.Count];
			int[] exchangeIds=new int[dataTable.Rows.Count];
			int[] exchangeNums=new int[dataTable.Rows.Count];
			for(int i=0;i<dataTable.Rows.Count;i++){
				DataRow row = dataTable.Rows [i];
				exchangeTypes [i] = int.Parse (row ["type"] + "");
				exchangeIds [i] = int.Parse (row ["id"] + "");
				exchangeNums [i] = int.Parse (row ["num"] + "");
			}
			// The rewards go to ToolsUtil.exchangeCode before stat is checked, so this call runs
			// whatever value stat holds.
			ToolsUtil.exchangeCode(exchangeTypes,exchangeIds,exchangeNums);
			// The player's own rank slot is marked as claimed only when stat is "1" and that slot
			// exists.
			if(stat.ToString().Equals("1") && WorldChampionRankSlot.myselfRankSlot!=null){   //1为领取成功
				WorldChampionRankSlot.myselfRankSlot.GetComponent<WorldChampionRankSlot>().SetGetedRewardState();
			}
		}
	}
	/*------------------------------------------   ----------------------------------------------------	*/


	/*------------------------------------------      2.7.2世界军衔积分商店      -------------------------------------------*/
	//玩家使用积分兑换道具从服务器
	public static void useIntegralExchange(int consumpoint,string extype){
		if(ToolsUtil.haveIntent()){
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("NETWORKISUNREACHABLE",Language.chinese));
			return;
		}
		GeneralUtil.OpenLoading();
		Dictionary<string,string> parameter=new Dictionary<string, string>();
		parameter.Add("mid",(int)Mid_Definition.UseIntegralExchange_10+"");
		parameter.Add("consumpoint",consumpoint+"");
		parameter.Add("extype",extype);
		DataBaseConnectionControl._instance.requestServerMessage(parameter);
	}
	//解析积分兑换的结果
	public static void useIntegralExchangeControl(Dictionary<string,JSONNode> serverMessage){
		if(serverMessage.ContainsKey("stat") && serverMessage.ContainsKey("nowmypoint") && serverMessage.ContainsKey("extype")){
			JSONNode stat=serverMessage["stat"];
			JSONNode nowmypoint=serverMessage["nowmypoint"];
			JSONNode extype=serverMessage["extype"];
			// The state, the new point balance and the exchanged type are all written before
			// GeneralUtil.IntegralShopExchange is called.
			ChampionShipsSeverData.getChampionShipsServerData().serverResponseState = stat.ToString().Equals("1");
			ChampionShipsSeverData.getChampionShipsServerData().mypoint = int.Parse(nowmypoint.ToString());
			ChampionShipsSeverData.getChampionShipsServerData().exchangeExType = extype.ToString();
			GeneralUtil.IntegralShopExchange();
		}
	}
	/*------------------------------------------   ----------------------------------------------------	*/

	/*------------------------------------------      2.7.3世界军衔引导      -------------------------------------------*/
	//获取我的积分从服务器
	public static void getMyPointFromServer(){
		if(ToolsUtil.haveIntent()){
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("NETWORKISUNREACHABLE",Language.chinese));
			return;
		}
		GeneralUtil.OpenLoading();
		Dictionary<string,string> parameter=new Dictionary<string, string>();
		parameter.Add("mid",(int)Mid_Definition.GetMyPoint_11+"");
		DataBaseConnectionControl._instance.requestServerMessage(parameter);
	}
	//解析服务器返回的积分结果
	public static void getMyPointControl(Dictionary<string,JSONNode> serverMessage){
		if(serverMessage.ContainsKey("mypoint")){
			JSONNode mypoint=serverMessage["mypoint"];
			ChampionShipsSeverData.setMyPoint(int.Parse(mypoint.ToString()));
			// After the points are stored, the integral shop view is refreshed through
			// WorldChampionManager.instance.
			WorldChampionManager.instance.IntegralShopData();
		}
	}
	/*------------------------------------------   ----------------------------------------------------	*/
}
