/*
 * Loads component definitions from database.db and the player's owned components from
 * userdatabase.db, and merges the two. Base rows are cached once in a static list, and lookups by
 * id return clones from that cache. Writes to the owned table set only baseId,
 * componentStrongLevel and isUsed, with id assigned on insert. initUserMessage copies id, baseId,
 * strong level and isUsed from an owned row onto a clone of its base row, so owned objects carry
 * the full definition. checekComponentDataMessage checks that a definition's parallel arrays agree
 * in length.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComponentData
{
	/// <summary>
	/// In a base row this is the definition id; on an owned component it is the row id in
	/// userdatabase.db, and baseId then points at the definition.
	/// </summary>
	public int id;
	/// <summary>
	/// The name of the component.
	/// 部件名称
	/// </summary>
	public string componentName;

	/// <summary>
	/// The type of the component.
	/// 部件类型 0 普通部件 1 VIP或者客服赠送部件
	/// </summary>
	public int componentType;
	/// <summary>
	/// The component strong level.
	/// 强度等级 部件初始值代表该部件最大可强化等级
	/// 如果是玩家获取了该部件，若componentStrongLevel等于0则代表未强化 如果大于0代表该部件已强化的等级
	/// </summary>
	public int componentStrongLevel;

	/// <summary>
	/// The component attribute ID.
	/// 属性id
	/// </summary>
	public int[] componentAttributeID;

	/// <summary>
	/// The component attribute.
	/// 部件属性
	/// </summary>
	public float[][] componentAttribute;

	/// <summary>
	/// 强化代币
	/// The component strong token I.
	/// </summary>
	public int[] componentStrongTokenID;
	/// <summary>
	/// 强化消耗
	/// The component strong comsume.
	/// </summary>
	public int[] componentStrongConsume;

	/// <summary>
	/// One inner array per strengthening step, like componentStrongConsume;
	/// checekComponentDataMessage requires that step count and that every id resolves in PartData's
	/// base table.
	/// </summary>
	public int[][] materialIds;

	/// <summary>
	/// Counts paired by position with materialIds; outer and inner lengths must equal those of
	/// materialIds.
	/// </summary>
	public int[][] materialNumbers;

	/// <summary>
	/// The getedComponentLevelUpConsume.
	/// 升级该零件到下一等级 需要该零件的数量 如果该值等于暂为0则代表该零件可以合成 否则两个该零件才可以合成
	/// </summary>
	public int[] getedComponentLevelUpConsume;
	
	/// <summary>
	/// The component sale token I.
	/// 零件出售获得代币类型 gold
	/// </summary>
	public int componentSaleTokenID;
	/// <summary>
	/// The component sale price.
	/// 零件出售获得代币数量
	/// </summary>
	public int componentSalePrice;

	/// <summary>
	/// The star level.
	/// 星级
	/// </summary>
	public float starLevel;
	/// <summary>
	/// The gradeDataId.
	/// 等级id 可合成的下一级id
	/// </summary>
	public int canEquipLevel;


	public float[] componentColor;

	/// <summary>
	/// The level number.
	/// 显示零件等阶 传递值为登记数量
	/// </summary>
	public float levelNumber;

	/// <summary>
	/// The component descript.
	/// 零件合成目标的简介
	/// </summary>
	public string componentDescript;

	/**
	 * 零件的穿戴状态 默认为未穿戴 false为未穿戴
	 */
	public bool isUsed;

	/// <summary>
	/// On an owned component, this is the id of the base definition it was created from;
	/// initUserMessage uses it to fetch the clone that supplies every field not kept per player.
	/// </summary>
	public int baseId;

	/// <summary>
	/// Filled lazily on the first getBaseComponentDataList call and never reset by this class, so
	/// the base table is read at most once per process.
	/// </summary>
	private static List<ComponentData> baseComponentDataList;

	public ComponentData ()
	{
	}
	
	/// <summary>
	/// Shallow copy: value fields become independent, but array fields such as componentAttribute
	/// stay shared with the source, so writing into an array element of a clone also changes the
	/// cached base row.
	/// </summary>
	public ComponentData Clone ()
	{
		return (ComponentData)this.MemberwiseClone ();
	}
	
	public override string ToString ()
	{
		return "id=" + id + ",componentName=" + componentName + ",componentDescript=" + componentDescript 
				+ ",componentType=" + componentType + ",componentStrongLevel=" + componentStrongLevel
				+ ",componentAttributeID=" + ToolsUtil.paresObjectArrayToString<int> (componentAttributeID)
				+ ",componentAttribute=" + ToolsUtil.paresObjectArraysToString<float> (componentAttribute)
				+ ",componentStrongTokenID=" + ToolsUtil.paresObjectArrayToString<int> (componentStrongTokenID) 
				+ ",componentStrongConsume=" + ToolsUtil.paresObjectArrayToString<int> (componentStrongConsume)  
				+ ",componentSaleTokenID=" + componentSaleTokenID + ",componentSalePrice="
				+ ToolsUtil.paresObjectArrayToString<float> (componentColor) 
				+ componentSalePrice + ",starLevel=" + starLevel  + ",canEquipLevel="+ canEquipLevel + ",levelNumber="
				+ levelNumber + ",isUsed=" + isUsed;
		
	}
	/// <summary>
	/// The connection is closed before the list is cached. Callers receive the shared list itself,
	/// so adding or removing entries changes the cache for every later lookup.
	/// </summary>
	public static List<ComponentData> getBaseComponentDataList ()
	{
		if (null == baseComponentDataList) {
			SQLiteHelper sqliteHelper = new SQLiteHelper ("database.db");

			List<ComponentData> tempList = ToolsUtil.parseDataTableToList<ComponentData> (new ComponentData (), ToolsUtil.paresSqliteDataReaderToDataTable (sqliteHelper.ReadFullTable ("ComponentDataTable"), false));
			sqliteHelper.CloseConnection ();
			baseComponentDataList = tempList;
		}
		return baseComponentDataList;
	}

	/// <summary>
	/// Linear search of the cached list. It returns a clone, so callers can set id, strong level or
	/// isUsed without altering the cache, and it returns null when no definition has that id.
	/// </summary>
	public static ComponentData getBaseComponentDataById(int componentId){
		List<ComponentData> tempList = getBaseComponentDataList ();

		for (int i = 0; i < tempList.Count; i++) {
			if(tempList[i].id==componentId){
				return tempList[i].Clone();
			}
		}
		
		return null;
	}

	/// <summary>
	/// Matches on the owned row id, not baseId, and reloads and merges the whole owned table on
	/// every call; returns null when nothing matches.
	/// </summary>
	public static ComponentData getUserHaveComponentById(int id){
		List<ComponentData> allUserComponentDataList = ComponentData.getAllUserComponentDataList ();

		for (int i = 0; i < allUserComponentDataList.Count; i++) {
			if(id==allUserComponentDataList[i].id){
				return allUserComponentDataList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Gets the user have component data list.
	/// 获取所有玩家所有没有穿戴起来的零件 零件背包里装的零件
	/// </summary>
	/// <returns>
	/// The user have component data list.
	/// </returns>
	public static List<ComponentData> getAllUserComponentDataList ()
	{
		SQLiteUserHelper sqliteUserHelper = new SQLiteUserHelper ("userdatabase.db");
		List<ComponentData> pm = ToolsUtil.parseDataTableToList<ComponentData> (new ComponentData (), ToolsUtil.paresSqliteDataReaderToDataTable (sqliteUserHelper.ReadFullTable ("ComponentDataTable"), true));

		// Each raw row is replaced by its merged object. Every baseId must exist in the base
		// table, because initUserMessage uses the lookup result without a null check.
		for (int i = 0; i < pm.Count; i++) {
			ComponentData item=pm[i];
			pm [i] = initUserMessage (item);
		}

		sqliteUserHelper.CloseConnection ();
		return pm;
	}
	/// <summary>
	/// Updates the user message.
	/// </summary>
	/// <returns>
	/// The user message.
	/// </returns>
	/// <param name='componentData'>
	/// Data.
	/// </param>
	static ComponentData initUserMessage (ComponentData componentData)
	{
		// Starting from a fresh clone means every field not copied below, such as name, attributes
		// and prices, comes from database.db rather than from the user row.
		ComponentData pm = ComponentData.getBaseComponentDataById (componentData.baseId);

		pm.id = componentData.id;
		pm.baseId = componentData.baseId;

		pm.componentStrongLevel = componentData.componentStrongLevel;
		pm.isUsed = componentData.isUsed;
		return pm;
	}

	public static ComponentData getUserComponentDataById(int componentId){
		SQLiteUserHelper sqliteUserHelper = new SQLiteUserHelper ("userdatabase.db");


		List<ComponentData> pm0 = ToolsUtil.parseDataTableToList<ComponentData> (new ComponentData (), ToolsUtil.paresSqliteDataReaderToDataTable (sqliteUserHelper.ReadFullTable ("ComponentDataTable"), true));
		
		// The full owned table is read here only to log each row; the result comes from the
		// separate id query below.
		for (int i = 0; i < pm0.Count; i++) {
			ComponentData item=pm0[i];
			
			ToolsUtil.debugLog("@#$ UserComponentData=" + item.ToString ());

		}

		List<ComponentData> pm = ToolsUtil.parseDataTableToList<ComponentData> (new ComponentData (), ToolsUtil.paresSqliteDataReaderToDataTable (sqliteUserHelper.ReadTableById ("ComponentDataTable", componentId.ToString ()), true));
		// The id must exist in the owned table: with no rows returned, pm[0] throws
		// ArgumentOutOfRangeException.
		ComponentData oldData = pm [0];
		
		ComponentData resultComponentData = initUserMessage (oldData);

		sqliteUserHelper.CloseConnection ();
		return resultComponentData;
	}
	/// <summary>
	/// 部件背包里删除这个部件
	/// Deletes the compont message.
	/// </summary>
	public void deleteCompontMessage(){
		// Deletes by this object's id, which on an owned component is its user-table row id. On an
		// unmerged base clone, the id is the definition id instead.
		SQLiteUserHelper sqliteUserHelper = new SQLiteUserHelper ("userdatabase.db");
		
		string[] _cols = {"id"};
		
		string[] _values = {id.ToString()};
		
		string[] _operationArray = {"="};
		
		sqliteUserHelper.DeleteValuesAND ("ComponentDataTable", _cols, _operationArray, _values);
		
		sqliteUserHelper.CloseConnection ();

	}
	/// <summary>
	/// Gets the last step component message.
	/// </summary>
	/// <returns>
	/// The last step component message.
	/// </returns>
	public static ComponentData getUpComponentData(int gradeToId){
		// Reads straight from database.db by id instead of the cache and returns that row itself,
		// not a clone. A missing id throws, unlike getBaseComponentDataById, which returns null.
		SQLiteHelper sqliteHelper = new SQLiteHelper ("database.db");
		List<ComponentData> pm = ToolsUtil.parseDataTableToList<ComponentData> (new ComponentData (), ToolsUtil.paresSqliteDataReaderToDataTable (sqliteHelper.ReadTableById ("ComponentDataTable", gradeToId.ToString()), false));
		sqliteHelper.CloseConnection ();	
		if (pm.Count > 0) {
			return pm [0];
		}
		
		throw new UnityException("基础数据表中id值为"+gradeToId+"的值不存在");
	}
	/// <summary>
	/// Gets the component power.
	/// 获取部件的战力
	/// </summary>
	/// <returns>
	/// The component power.
	/// </returns>
	public float getComponentPower(){
		float power = 0;

		// Power is element 0 of the attribute row for the current strong level; for example,
		// componentStrongLevel 2 yields componentAttribute[2][0].
		power = getStrongAttribute ()[0];
		
		return power;
	}

	/// <summary>
	/// Gets the max strong attribute.
	/// 获取该零件的最大强化属性
	/// </summary>
	/// <returns>
	/// The max strong attribute.
	/// </returns>
	public float[] getStrongAttribute ()
	{
		// Row 0 holds the unstrengthened values, so with N consume steps the valid levels are 0 to
		// N, matching the N+1 rows that checekComponentDataMessage requires.
		return componentAttribute [componentStrongLevel];
	}
	/// <summary>
	/// 获取合成后到达最大强化等级的属性
	/// </summary>
	/// <returns>
	/// The max strong attribute.
	/// </returns>
	public float[] getMaxStrongAttribute ()
	{
		// Always the last attribute row, whatever componentStrongLevel is.
		return componentAttribute [componentAttribute.Length-1];
	}



	public ComponentData updataComponentMessage(ComponentData upComponentData){

		// The update below is keyed on upComponentData.id, so the id is overwritten first. This
		// puts the target's baseId, strong level and isUsed on this component's existing row
		// instead of adding a row, and the passed object is modified and returned.
		upComponentData.id=this.id;

		SQLiteUserHelper sqliteUserHelper = new SQLiteUserHelper ("userdatabase.db");
		
		string[] _cols = {"baseId", "componentStrongLevel", "isUsed"};
		
		string[] _values = {upComponentData.baseId.ToString(), upComponentData.componentStrongLevel.ToString(), upComponentData.isUsed.ToString()};
		
		sqliteUserHelper.UpdateEncryptValuesByIdValue("ComponentDataTable", _cols, _values, upComponentData.id.ToString());
		
		sqliteUserHelper.CloseConnection ();

		return upComponentData;

	}
	
	/// <summary>
	/// Inserts addComponentNum copies of the same three values, each with a new auto-increment id;
	/// a count of zero or less inserts nothing. With isForceAddComponent true, pack capacity is
	/// ignored.
	/// </summary>
	public static void addComponentMessage (ComponentData componentData, int addComponentNum, bool isForceAddComponent)
	{
		SQLiteUserHelper sqliteUserHelper = new SQLiteUserHelper ("userdatabase.db");
		
		string[] _cols = {"baseId", "componentStrongLevel", "isUsed"};
		
		string[] _values = {componentData.baseId.ToString(), componentData.componentStrongLevel.ToString(), componentData.isUsed.ToString()};

		if (isForceAddComponent) {
			for (int i = 0; i < addComponentNum; i++) {
				sqliteUserHelper.InsertValuesIdAutoIncrement ("ComponentDataTable", _cols, _values);
			}
		} else {
			
			for (int i = 0; i < addComponentNum; i++) {
				List<ComponentData> tempList = ComponentData.getAllUserComponentDataList ();
				UserHelper userHelper=new UserHelper();
				userHelper.initUserMessage();
				// Capacity is rechecked before each insert because each insert grows the table.
				// With >=, a pack holding exactly packComponentCapacity items takes no more, so
				// asking for 5 with 2 free slots inserts 2 and then shows the toast.
				if (tempList.Count >= userHelper.packComponentCapacity) {
					ToolsUtil.pushToast (MyLocalization.getMessageByKey ("PACKFULL", Language.chinese));
					break;
				}
				sqliteUserHelper.InsertValuesIdAutoIncrement ("ComponentDataTable", _cols, _values);
			}
		}
		
		sqliteUserHelper.CloseConnection ();
		
	}
	/// <summary>
	/// Checeks the component data message.
	/// </summary>
	public void checekComponentDataMessage(){

		// The checks run in a fixed order, and the first failure logs and throws a UnityException.
		// The length N of componentStrongConsume is the reference, so componentStrongTokenID,
		// materialIds and materialNumbers must each have N entries.
		if (componentStrongTokenID.Length != componentStrongConsume.Length) {
			string tempStr="ComponentDataTable表id值为" + id + "的升级代币componentStrongTokenID=" + componentStrongTokenID.Length + 
				"与强化消耗数组长度componentStrongConsume.length=" + componentStrongConsume.Length + "不一致";
			ToolsUtil.debugLog (tempStr);
			throw new UnityException(tempStr);
		}
		if (materialIds.Length != componentStrongConsume.Length) {
			string tempStr="ComponentDataTable表id值为" + id + "的材料ids materialIds.Length=" + materialIds.Length +  
				"与强化消耗数组长度componentStrongConsume.length=" + componentStrongConsume.Length + "不一致";
			ToolsUtil.debugLog (tempStr);
			throw new UnityException(tempStr);
		}

		if (materialNumbers.Length != componentStrongConsume.Length) {
			string tempStr="ComponentDataTable表id值为" + id + "的材料消耗数量数组 materialNumbers.Length=" + materialNumbers.Length +  
				"与强化消耗数组长度componentStrongConsume.length=" + componentStrongConsume.Length + "不一致";
			ToolsUtil.debugLog (tempStr);
			throw new UnityException(tempStr);
		}
		
		for (int i = 0; i < materialNumbers.Length; i++) {
			if(materialNumbers[i].Length!=materialIds[i].Length){
				string tempStr="ComponentDataTable表id值为" + id + "的材料消耗数量数组 materialNumbers["+i+"].Length=" + materialNumbers[i].Length +  
					"与材料ids materialIds["+i+"].Length=" + materialIds[i].Length +  "长度不一致";
				ToolsUtil.debugLog (tempStr);
				throw new UnityException(tempStr);
			}
		}

		// Attribute rows must number one more than the consume steps; for example, 3 steps need 4
		// rows, for levels 0 through 3.
		if (componentStrongConsume.Length + 1 != componentAttribute.Length) {
			string tempStr="ComponentDataTable表id值为" + id + "的强化消耗数组长度componentStrongConsume.Length=" + componentStrongConsume.Length +  
					"与强化属性数组componentAttribute.length=" + componentAttribute.Length +  "长度不一致";
			ToolsUtil.debugLog (tempStr);
			throw new UnityException(tempStr);
		}

		for (int i = 0; i < componentAttribute.Length; i++) {
			// Each attribute row holds one value per entry of componentAttributeID, aligned by
			// position.
			if(componentAttribute[i].Length!=componentAttributeID.Length){
				string tempStr="ComponentDataTable表id值为" + id + "的强化id数组componentAttribute["+i+"]=" + componentAttribute[i].Length +  
					"与强化属性数组componentAttributeID.Length=" + componentAttributeID.Length +  "长度不一致";
				ToolsUtil.debugLog (tempStr);
				throw new UnityException(tempStr);
			}
		}

		//判断lottery数据库中的零件id和material下的零件的id在零件数据库中都存在
		for (int i = 0; i < materialIds.Length; i++) {
			for (int j = 0; j < materialIds[i].Length; j++) {
				int needMaterialId=materialIds[i][j];
				// Material ids are resolved against PartData's base table, not this class's
				// component table.
				if(null==PartData.getBasePartDataById(needMaterialId)){
					string tempStr="ComponentDataTable表id值为" + id + "的材料needMaterialId=" + needMaterialId +  ",在基础零件表中不存在，强化属性数组materialIds=" +
					ToolsUtil.paresObjectArraysToString(materialIds) + ",i=" + i + ",j=" + j ;
					ToolsUtil.debugLog (tempStr);
					throw new UnityException(tempStr);

				}
			}
		}

	}

}
