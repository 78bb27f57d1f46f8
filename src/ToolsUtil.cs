/*
 * Static helpers for a Unity racing game, in four groups. The first converts between ',' and '|'
 * joined strings and typed arrays. The second turns SQLite query results into DataTables and then
 * into objects by matching public field names to column names, and writes objects back the same
 * way. String cells in the user database are DES-encrypted as uppercase hex, using one key from
 * getMD5KeyString for both directions. Server requests are dictionaries tagged with a numeric
 * "mid"; getConnectionServerParams signs them, and serverMessageControl parses the JSON reply and
 * dispatches on the same mid to grant rewards, apply activity switches and update sign-in state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.Text;
using System.Data;
using System.Reflection;
using System.Security.Cryptography;
using System.IO;
using LitJson;

/**
 * 这个类主要是一些公用的数据处理方法类
 */
public class ToolsUtil : MonoBehaviour
{
	public const string PRIVATE_KEY = "YOUR_KEY";
	public const int MAXDECRYPTSIZE = 128;
	public static string TALKINGDATA_APPID="YOUR_TALKINGDATA_APPID";


	public const string SERVER_URL="http://gameserver.example:1286/GameServer/newclient/index.jsp";//连接服务器的地址
	
	public static bool isLoadingOver = false;//读取表的进度

	/// <summary>
	/// 服务器连接MD5安全钥匙
	/// </summary>
	public static string SECURITYKEY="YOUR_SECURITY_KEY";

	/// <summary>
	/// Returned by getMD5KeyString and used for both encrypting and decrypting user-database text.
	/// Its UTF-8 bytes serve as both DES key and IV, so it must encode to exactly eight bytes.
	/// </summary>
	private static string md5keycode = "\u001C?\"03??&";

	/// <summary>
	/// Reset to false at the start of every activityMessageControl call. Only an open activity of
	/// type 15 in the same reply turns it back on, so it stays true only until the first activity
	/// list is applied.
	/// </summary>
	public static bool isPopup = true;
	/// <summary>
	/// Follows the open flag of activity type 19. The same flag also toggles the chat button's
	/// GameObject when the main screen button manager and its button exist.
	/// </summary>
	public static bool isShowScialButton = false;
	/// <summary>
	/// Overwritten with the time taken just before each saveUserDiamondGoldToServer request is
	/// sent.
	/// </summary>
	private static DateTime lastPushTime = DateTime.Now;
	
	#region Start 几个gameobject的常量
	public const string GAMEIN_UIROOT = "GameInUI Root";//游戏内的面板的root
	public const string GAMEIN_ALLCARS = "GameInAllCars";//所用的小车的root变成了
	#endregion
	
	#region 通过小车id获取小车的名字
	/// <summary>
	/// 通过小车id获取小车的名字
	/// </summary>
	/// <param name="id">小车的id</param>
	/// <returns>小车的名字</returns>
	public static string CARIDTONAME(int id){
		// Ids are 1-based: id 1 gives the first name and id 10 the last. An id of 0, a negative id
		// or any id above 10 falls outside the array and throws IndexOutOfRangeException.
		string[] names={"HOTWHEELS","BMWi8","Vulcano","Survolt","Tuatara","HanMaHX","VIPERSRT_10","Furai","NOBLEM15","LMP_F"};
		return names[id-1];
	}
	#endregion
	
	#region 打印debug信息
	/// <summary>
	/// 打印debug信息
	/// </summary>
	public static void debugLog(string log){
	}
	#endregion
	
	#region 将字符串分割为int[]
	/// <summary>
	/// 将字符串分割为int[]
	/// </summary>
	/// <param name="arraystring">存储int的字符串</param>
	/// <returns>分割后获取的int数组</returns>
	public static int[] paresStringArrayToIntArray(string arraystring){
		// Null or empty input yields a zero-length array rather than one element. This lets
		// callers pass an unset field or cell straight through.
		if(arraystring==null || arraystring.Length==0){
			return new int[0];
		}
		
		// Each piece goes through int.Parse, so surrounding spaces are accepted, but an empty
		// piece throws FormatException, as in "1,,2" or a trailing comma. Example: "4,7,12" gives
		// {4,7,12}.
		string[] arrayBySpaceCharacter=arraystring.Split(',');
		
		int[] temparray=new int[arrayBySpaceCharacter.Length];
		for (int i = 0; i<arrayBySpaceCharacter.Length; i++) {
			temparray[i]=int.Parse(arrayBySpaceCharacter[i]);
		}
		
		return temparray;

	}
	#endregion
	
	#region 把String数组转化为指定类型的数组 仅仅好用于一维数组转换
	/// <summary>
	/// 把String数组转化为指定类型的数组
	/// 仅仅好用于一维数组转换
	/// </summary>
	/// <param name="stringarray">strings array.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T[] paresStringArrayToTargetTypeArray <T>(string[] stringarray){
		// Converts element by element with Convert.ChangeType, which parses with the current
		// culture. For T float, "2.5" becomes 2.5f; for T bool, "True" or "false" become booleans.
		// The result always has the input's length, and a null array throws.
		T[] tlist = new T[stringarray.Length];
		for (int i = 0; i<stringarray.Length; i++) {
			tlist[i]=(T)Convert.ChangeType(stringarray[i], typeof(T));
		}
		return tlist;
	}
	#endregion
	
	#region 把String数组转化为指定类型的数组 仅仅进行类型转换，不进行创建其他显示类型的转换（用type参数看是什么类型）仅仅好用于一维数组转换
	/// <summary>
	/// 把String数组转化为指定类型的数组
	/// 仅仅进行类型转换，不进行创建其他显示类型的转换（用type参数看是什么类型）
	/// 仅仅好用于一维数组转换
	/// </summary>
	/// <param name="stringarray">strings array.</param>
	/// <param name="type">Type.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T[] paresStringArrayToTargetTypeArray <T>(string[] stringarray,Type type){
		// Works like the one-argument form, but the conversion target comes from type and the
		// boxed result is then unboxed to T. For value types, type must be exactly T or the cast
		// throws InvalidCastException; parseDataTableToList always passes typeof(T).
		T[] tlist = new T[stringarray.Length];
		for (int i = 0; i<stringarray.Length; i++) {
			tlist[i]=(T)Convert.ChangeType(stringarray[i], type);
		}
		return tlist;
	}
	#endregion
	
	#region 把String数组数组转化为指定类型的数组 仅仅进行类型转换，不进行创建其他显示类型的转换（用type参数看是什么类型）仅仅好用于二维数组转换
	/// <summary>
	/// 把String数组数组转化为指定类型的数组
	/// 仅仅进行类型转换，不进行创建其他显示类型的转换（用type参数看是什么类型）
	/// 仅仅好用于二维数组转换
	/// </summary>
	/// <param name="stringarray">Stringarray.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T[][] paresStringArraysToTargetTypeArray <T>(string[][] stringarray,Type type){
		// Builds a jagged result row by row, so each row keeps its own length: {{"1","2"},{"3"}}
		// with int becomes {{1,2},{3}}. A null row makes the inner call throw.
		T[][] tlist = new T[stringarray.Length][];
		for (int i = 0; i<stringarray.Length; i++) {
			tlist[i]=paresStringArrayToTargetTypeArray<T>(stringarray[i],type);
		}
		return tlist;
	}
	#endregion
	
	#region 经类解析为字符串
	/// <summary>
	/// 经类解析为字符串
	/// </summary>
	/// <param name="input">Input.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static string paresToString<T>(T input){
		// Starts from input.ToString(), which stays the answer for anything that is not a
		// recognised array. A null input throws here before any type check. For arrays, the
		// runtime type name such as System.Int32[] or System.Int32[][] picks the format.
		string result=string.Empty+input.ToString();
		Type myType=input.GetType();
		
		// The two-level check must come first because "[][]" also contains "[]". A jagged array
		// becomes rows joined by '|' with items joined by ',', so int[][] {{1,2},{3}} gives
		// "1,2|3".
		if(myType.ToString().Contains("[][]")){
			// Element types are matched by a substring of their full name. ChangeType to the
			// array's own runtime type hands back the same array, so the cast only changes the
			// static type. Arrays of unlisted element types, such as byte[], keep the plain
			// ToString text "System.Byte[]".
			if(myType.ToString().Contains(typeof(string).ToString())){
				result=paresObjectArraysToString<string>((string[][])Convert.ChangeType(input, myType));
			}else if(myType.ToString().Contains(typeof(int).ToString())){
				result=paresObjectArraysToString<int>((int[][])Convert.ChangeType(input, myType));
			}else if(myType.ToString().Contains(typeof(float).ToString())){
				result=paresObjectArraysToString<float>((float[][])Convert.ChangeType(input, myType));
			}
			else if(myType.ToString().Contains(typeof(double).ToString())){
				result=paresObjectArraysToString<double>((double[][])Convert.ChangeType(input, myType));
			}
			else if(myType.ToString().Contains(typeof(bool).ToString())){
				result=paresObjectArraysToString<bool>((bool[][])Convert.ChangeType(input, myType));
			}
			else if(myType.ToString().Contains(typeof(char).ToString())){
				result=paresObjectArraysToString<char>((char[][])Convert.ChangeType(input, myType));
			}
			else if(myType.ToString().Contains(typeof(long).ToString())){
				result=paresObjectArraysToString<long>((long[][])Convert.ChangeType(input, myType));
			}
			
		}else if(myType.ToString().Contains("[]")){
			if(myType.ToString().Contains(typeof(string).ToString())){
				result=paresObjectArrayToString<string>((string[])Convert.ChangeType(input, myType));
			}else if(myType.ToString().Contains(typeof(int).ToString())){
				result=paresObjectArrayToString<int>((int[])Convert.ChangeType(input, myType));
			}else if(myType.ToString().Contains(typeof(float).ToString())){
				result=paresObjectArrayToString<float>((float[])Convert.ChangeType(input, myType));
			}
			else if(myType.ToString().Contains(typeof(double).ToString())){
				result=paresObjectArrayToString<double>((double[])Convert.ChangeType(input, myType));
			}
			else if(myType.ToString().Contains(typeof(bool).ToString())){
				result=paresObjectArrayToString<bool>((bool[])Convert.ChangeType(input, myType));
			}
			else if(myType.ToString().Contains(typeof(char).ToString())){
				result=paresObjectArrayToString<char>((char[])Convert.ChangeType(input, myType));
			}
			else if(myType.ToString().Contains(typeof(long).ToString())){
				result=paresObjectArrayToString<long>((long[])Convert.ChangeType(input, myType));
			}
		}
		return result;
	}
	
	#endregion
	
	#region 把对象的String解析为字符串数据
	/// <summary>
	///把对象的String解析为字符串数据
	/// </summary>
	/// <param name="array">Array.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static string[] paresObjectArrayToStringArray <T>(T[] array){
		// Uses each element's own ToString, so a null element throws NullReferenceException. The
		// output array has the same length and order as the input.
		string[] tString = new string[array.Length];
		for (int i = 0; i<array.Length; i++) {
			tString[i]=array[i].ToString();
		}
		return tString;
	}
	#endregion
	
	/// <summary>
	/// 把Int数组解析为字符串
	/// </summary>
	/// <returns>The array to strings.</returns>
	/// <param name="intarray">Intarray.</param>
	public static string paresIntArrayToStringArray(int[] intarray){
		// Despite the name, returns one string rather than an array. Joins with ',' and no
		// trailing separator: {3,0,9} gives "3,0,9", while null or empty input gives an empty
		// string.
		string result=string.Empty;
		if(intarray!=null){
			for (int i=0; i<intarray.Length; i++) {
				result+=i!=intarray.Length-1?intarray[i]+","
					:intarray[i]+string.Empty;
			}
		}
		
		return result;
	}

	#region 把String[]解析为字符串
	/// <summary>
	/// 把String[]解析为字符串
	/// </summary>
	/// <returns>The string array to string.</returns>
	/// <param name="stringarray">Stringarray.</param>
	public static string paresStringArrayToString(string[] stringarray){
		// Joins with ',' and no trailing comma; null input gives an empty string. A null entry
		// adds no text but still gets its comma, so {"a",null,"b"} gives "a,,b".
		string result=string.Empty;
		if(stringarray!=null){
			for (int i=0; i<stringarray.Length; i++) {
				result+=i!=stringarray.Length-1?stringarray[i]+","
					:stringarray[i]+string.Empty;
			}
		}
		
		return result;
	}
	#endregion
	
	#region 把对象的类型解析为字符串
	/// <summary>
	/// 把对象的类型解析为字符串
	/// </summary>
	/// <returns>The object array to string.</returns>
	/// <param name="stringarray">Stringarray.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static string paresObjectArrayToString<T>(T[] stringarray){
		// Generic form of the join above: each element's ToString is joined with ',', so a null
		// element throws. {1.5,2} as double[] gives "1.5,2" under a culture that uses '.' as
		// decimal point.
		string result=string.Empty;
		if(stringarray!=null){
			for (int i=0; i<stringarray.Length; i++) {
				result+=i!=stringarray.Length-1?stringarray[i].ToString()+","
					:stringarray[i].ToString()+string.Empty;
			}
		}
		
		return result;
	}
	#endregion
	
	#region 把任意对象类型解析为字符串
	/// <summary>
	/// 把任意对象类型解析为字符串
	/// </summary>
	/// <returns>The object arrays to string.</returns>
	/// <param name="objectarrays">Objectarrays.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static string paresObjectArraysToString <T>(T[][] objectarrays){
		// Each non-null row is joined with ',' and the rows are joined with '|', the inverse of
		// the split in parseDataTableToList. For example {{1,2},{3}} gives "1,2|3". An empty inner
		// row adds nothing between its bars, so {{1},{},{2}} gives "1||2".
		string result=string.Empty;
		if(objectarrays!=null){
			for (int i=0; i< objectarrays.Length; i++) {
				if(objectarrays[i]!=null){
					result+=i!=objectarrays.Length-1?paresStringArrayToString(paresObjectArrayToStringArray<T>(objectarrays[i]))+"|"
						:paresStringArrayToString(paresObjectArrayToStringArray<T>(objectarrays[i]))+string.Empty;
				}
			}
		}
		return result;
	}
	#endregion

	#region 将SqliteDataReader转换为DataTable
	/// <summary>
	/// 将SqliteDataReader转换为DataTable
	/// </summary>
	/// <returns>The table message.</returns>
	/// <param name="sqlitedataReader">Sqlitedata reader.</param>
	public static DataTable paresSqliteDataReaderToDataTable(SqliteDataReader sqlitedataReader,bool isNeedDecrypt=false){
		// Columns are created from the first row read, taking each field's name and declared type.
		// A reader with no rows therefore yields a table with no columns as well as no rows, and
		// callers that Select on it must check Columns first, as checkUserTableIsNew does.
		DataTable dt = new DataTable();
		if(sqlitedataReader!=null){
			while (sqlitedataReader.Read()) {
				if(dt.Columns.Count==0){
					for (int i = 0; i < sqlitedataReader.FieldCount; i++) {
						dt.Columns.Add(sqlitedataReader.GetName(i), sqlitedataReader.GetFieldType(i));
					}
				}
				DataRow dr = dt.NewRow();
				for (int i = 0; i < dt.Columns.Count; i++) {
					var type = sqlitedataReader.GetFieldType(i);
					var obj = sqlitedataReader.GetValue(i);
					// With isNeedDecrypt, only cells whose declared field type is string go
					// through MD5DecryptString with getMD5KeyString's key. They must be hex text
					// written by MD5EncryptString with that key, or the decryption throws. Cells
					// of other types are stored as read.
					if(isNeedDecrypt){
						string s = obj.ToString();
						if (type.Equals(typeof(string)))
						{
							obj = MD5DecryptString(s, getMD5KeyString(DATABASE_USER,false));
						}
					}
					
					// DBNull is stored as is, because Convert.ChangeType cannot turn it into a
					// value type. Every other value is converted to the column's declared type so
					// the DataRow accepts it.
					dr[sqlitedataReader.GetName(i)] = obj is DBNull ? obj : Convert.ChangeType(obj, type);
				}
				dt.Rows.Add(dr);
			}
			// The reader is closed and disposed here, so the caller must not use it after this
			// call. A null reader just yields an empty table.
			sqlitedataReader.Close();
			sqlitedataReader.Dispose();
		}
		return dt;
	}
	#endregion
	
	


	/// <summary>
	/// Builds one line per row from name=value pairs written back to back with no separator, such
	/// as "id=1gold=50", prefixed with "@#$". debugLog has an empty body, so the text is built but
	/// nothing is printed.
	/// </summary>
	public static void showTableMessage(DataTable dt){
		for (int i=0; i<dt.Rows.Count; i++) {
			DataRow dr=dt.Rows[i];
			StringBuilder tempstr=new StringBuilder();
			for (int j=0;j<dt.Columns.Count; j++) {
				tempstr.Append(dt.Columns[j].ColumnName);
				tempstr.Append("=");
				tempstr.Append(dr[j].ToString());
			}
			debugLog("@#$"+tempstr.ToString());
		}
	}

	#region 将datatable转化为实际的类
	/// <summary>
	/// 将datatable转化为实际的类
	/// </summary>
	/// <param name="myclass">Myclass.</param>
	/// <param name="datatable">Datatable.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static List<T> parseDataTableToList<T>(T myclass,DataTable datatable){
		// myclass is only used for its runtime type, so it must not be null. Each row gets a fresh
		// instance from Activator.CreateInstance with nonPublic true, which also reaches a private
		// parameterless constructor. Only public fields whose names match a column are set; all
		// other fields keep their defaults.
		List<T> tresults=new List<T>();
		Assembly assembly=Assembly.GetExecutingAssembly();
		FieldInfo[] myclassFieldInfoArray=myclass.GetType().GetFields();
		for (int i=0; i<datatable.Rows.Count; i++) {
			DataRow dr=datatable.Rows[i];
			object tempt=Activator.CreateInstance(myclass.GetType(),true);
			for (int j=0; j<myclassFieldInfoArray.Length; j++) {
				FieldInfo myclassFieldInfo=myclassFieldInfoArray[j];
				string fieldName=myclassFieldInfo.Name;
				if(datatable.Columns.Contains(fieldName)){
					
					// Scalars are always rebuilt from the cell's text. A DBNull cell therefore
					// becomes "", which string fields accept as empty, but Convert.ChangeType
					// throws FormatException on it for numeric and bool fields.
					if(myclassFieldInfo.FieldType.Equals(typeof(string))
					   ||myclassFieldInfo.FieldType.Equals(typeof(double))
					   ||myclassFieldInfo.FieldType.Equals(typeof(float))
					   ||myclassFieldInfo.FieldType.Equals(typeof(int))
					   ||myclassFieldInfo.FieldType.Equals(typeof(char))
					   ||myclassFieldInfo.FieldType.Equals(typeof(long))
					   ||myclassFieldInfo.FieldType.Equals(typeof(bool))
					   ||myclassFieldInfo.FieldType.Equals(typeof(string))){
						string tempstring=dr[fieldName].ToString();
						myclassFieldInfo.SetValue(tempt, Convert.ChangeType(tempstring,myclassFieldInfo.FieldType));
					}else if(myclassFieldInfo.FieldType.ToString().Contains("[][]")){
						string tempstring=dr[fieldName].ToString();
						string[] strlist=tempstring.Split('|');
						int num=strlist.Length;
						if(tempstring.Equals(String.Empty)){
							num=0;
						}
						string[][] stringarray=new string[num][];
						for (int k = 0; k<stringarray.Length; k++) {
							stringarray[k]=strlist[k].Split(',');
						}
						// The element type is picked by a substring of the field's type name, as
						// in paresToString. Element types outside the seven listed leave the field
						// at its default.
						if(myclassFieldInfo.FieldType.ToString().Contains(typeof(string).ToString())){
							myclassFieldInfo.SetValue(tempt, paresStringArraysToTargetTypeArray<string>(stringarray, typeof(string)));
						}else if(myclassFieldInfo.FieldType.ToString().Contains(typeof(int).ToString())){
							myclassFieldInfo.SetValue(tempt, paresStringArraysToTargetTypeArray<int>(stringarray, typeof(int)));
						}else if(myclassFieldInfo.FieldType.ToString().Contains(typeof(float).ToString())){
							myclassFieldInfo.SetValue(tempt, paresStringArraysToTargetTypeArray<float>(stringarray, typeof(float)));
						}else if(myclassFieldInfo.FieldType.ToString().Contains(typeof(double).ToString())){
							myclassFieldInfo.SetValue(tempt, paresStringArraysToTargetTypeArray<double>(stringarray, typeof(double)));
						}else if(myclassFieldInfo.FieldType.ToString().Contains(typeof(bool).ToString())){
							myclassFieldInfo.SetValue(tempt, paresStringArraysToTargetTypeArray<bool>(stringarray, typeof(bool)));
						}else if(myclassFieldInfo.FieldType.ToString().Contains(typeof(char).ToString())){
							myclassFieldInfo.SetValue(tempt, paresStringArraysToTargetTypeArray<char>(stringarray, typeof(char)));
						}else if(myclassFieldInfo.FieldType.ToString().Contains(typeof(long).ToString())){
							myclassFieldInfo.SetValue(tempt, paresStringArraysToTargetTypeArray<long>(stringarray, typeof(long)));
						}
					}else if(myclassFieldInfo.FieldType.ToString().Contains("[]")){
						// One-level arrays split on ','. The extra test turns an empty cell into a
						// zero-length array, since "".Split(',') gives one empty string that
						// numeric conversion would reject. string[] fields receive the split
						// pieces directly with no conversion.
						string tempstring=dr[fieldName].ToString();
						string[] strlist=tempstring.Split(',');
						if(!tempstring.Contains(",") && tempstring.Equals(string.Empty)){
							strlist=new string[0];
						}
						if(myclassFieldInfo.FieldType.ToString().Contains(typeof(string).ToString())){
							myclassFieldInfo.SetValue(tempt, strlist);
						}else if(myclassFieldInfo.FieldType.ToString().Contains(typeof(int).ToString())){
							myclassFieldInfo.SetValue(tempt, paresStringArrayToTargetTypeArray<int>(strlist, typeof(int)));
						}else if(myclassFieldInfo.FieldType.ToString().Contains(typeof(float).ToString())){
							myclassFieldInfo.SetValue(tempt, paresStringArrayToTargetTypeArray<float>(strlist, typeof(float)));
						}else if(myclassFieldInfo.FieldType.ToString().Contains(typeof(double).ToString())){
							myclassFieldInfo.SetValue(tempt, paresStringArrayToTargetTypeArray<double>(strlist, typeof(double)));
						}else if(myclassFieldInfo.FieldType.ToString().Contains(typeof(bool).ToString())){
							myclassFieldInfo.SetValue(tempt, paresStringArrayToTargetTypeArray<bool>(strlist, typeof(bool)));
						}else if(myclassFieldInfo.FieldType.ToString().Contains(typeof(char).ToString())){
							myclassFieldInfo.SetValue(tempt, paresStringArrayToTargetTypeArray<char>(strlist, typeof(char)));
						}else if(myclassFieldInfo.FieldType.ToString().Contains(typeof(long).ToString())){
							myclassFieldInfo.SetValue(tempt, paresStringArrayToTargetTypeArray<long>(strlist, typeof(long)));
						}
					}
					
				}
			}
			// The instance is added even when no field matched, so the list always has exactly one
			// entry per row, in row order.
			tresults.Add((T)tempt);
		}
		
		return tresults;
	}
	#endregion
	
	#region 对字符串进行MD5进行加密
	/// <summary>
	/// 对字符串进行MD5进行加密
	/// </summary>
	/// <returns>The MD5e necrypt string.</returns>
	/// <param name="inputstring">Inputstring.</param>
	/// <param name="skey">Skey.</param>
	public static string MD5EncryptString(string inputstring,string skey){
		// Despite the name, this is DES in the default CBC mode with PKCS7 padding. The UTF-8
		// bytes of skey serve as both key and IV, so skey must encode to exactly eight bytes or
		// setting Key throws.
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(inputstring);
		DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
		DES.Key = System.Text.Encoding.UTF8.GetBytes(skey);
		DES.IV = System.Text.Encoding.UTF8.GetBytes(skey);
		MemoryStream _MemoryStream = new MemoryStream();
		CryptoStream _CryptoStream = new CryptoStream(_MemoryStream, DES.CreateEncryptor(), CryptoStreamMode.Write);
		_CryptoStream.Write(bytes, 0, bytes.Length);
		// FlushFinalBlock writes the last padded block, so the buffer must be read after it.
		// Padding always adds between one and eight bytes: a 5-byte input yields 8 bytes and an
		// 8-byte input yields 16.
		_CryptoStream.FlushFinalBlock();
		StringBuilder result = new StringBuilder();
		foreach (byte b in _MemoryStream.ToArray())
		{
			// Each ciphertext byte becomes two uppercase hex digits, so 16 encrypted bytes give 32
			// characters; MD5DecryptString reads this format back.
			result.AppendFormat("{0:X2}", b);
		}
		_CryptoStream.Flush();
		_CryptoStream.Clear();
		_CryptoStream.Close();
		_CryptoStream = null;
		_MemoryStream.Flush();
		_MemoryStream.Dispose();
		_MemoryStream.Close();
		_MemoryStream = null;
		return result.ToString();
	}
	#endregion
	
	#region 对字符串进行MD5解密
	/// <summary>
	/// 对字符串进行MD5解密
	/// </summary>
	/// <returns>The MD5d ecrypt string.</returns>
	/// <param name="todecryptstring">Todecryptstring.</param>
	/// <param name="skey">Skey.</param>
	public static string MD5DecryptString(string todecryptstring, string skey)
	{
		DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
		// Reads the input as hex pairs; base-16 Convert.ToInt32 accepts upper or lower case.
		// Integer division means an odd trailing character is ignored, and any pair that is not
		// hex throws FormatException.
		byte[] inputByteArray = new byte[todecryptstring.Length / 2];
		for (int x = 0; x < todecryptstring.Length / 2; x++)
		{
			int i = (Convert.ToInt32(todecryptstring.Substring(x * 2, 2), 16));
			inputByteArray[x] = (byte)i;
		}
		// Key and IV must be the same eight-byte value used to encrypt, since both come from skey
		// in MD5EncryptString.
		DES.Key = System.Text.Encoding.UTF8.GetBytes(skey);
		DES.IV = System.Text.Encoding.UTF8.GetBytes(skey);

		MemoryStream _MemoryStream = new MemoryStream();
		CryptoStream _CryptoStream = new CryptoStream(_MemoryStream, DES.CreateDecryptor(), CryptoStreamMode.Write);
		_CryptoStream.Write(inputByteArray, 0, inputByteArray.Length);
		// FlushFinalBlock checks and strips the PKCS7 padding. Data encrypted with a different key
		// usually fails that check and throws CryptographicException here.
		_CryptoStream.FlushFinalBlock();

		byte[] toDecryptByteArray = _MemoryStream.ToArray();
		_CryptoStream.Flush();
		_CryptoStream.Clear();
		_CryptoStream.Close();
		_CryptoStream= null;
		_MemoryStream.Flush();
		_MemoryStream.Dispose();
		_MemoryStream.Close();
		_MemoryStream= null;
		// The plaintext bytes are decoded as UTF-8, matching how MD5EncryptString encoded the
		// input string.
		return System.Text.Encoding.UTF8.GetString(toDecryptByteArray);
	}
	#endregion

	#region 获取md5加密密钥
	/// <summary>
	/// 获取md5加密密钥
	/// </summary>
	/// <returns>The M d5 key string.</returns>
	/// <param name="databaseName">Database name.</param>
	/// <param name="isReset">If set to <c>true</c> is reset.</param>
	public static string getMD5KeyString(string databaseName="userdatabase.db",bool isReset=false){
		// Both parameters are ignored, so every caller gets md5keycode whatever database name or
		// reset flag it passes.
		return md5keycode;
	} 
	#endregion

	#region 检测用户表结构是否已经更新
	/// <summary>
	/// 检测用户表结构是否已经更新
	/// </summary>
	public static void checkUserTableIsNew(string referenceDataBaseName,string mydatabase){
		// Brings the database named by mydatabase in line with the one named by
		// referenceDataBaseName, table by table. A table absent locally is created, and a table
		// present locally gets any columns it lacks. Afterwards, reference rows whose id is not
		// yet present locally are inserted.
		SQLiteHelper referenceSqLiteHelper=new SQLiteHelper(referenceDataBaseName);
		SQLiteHelper mySQLiteHelper=new SQLiteHelper(mydatabase);
		// sqlite_master holds each table's own CREATE statement in its sql column. Reusing that
		// statement gives a locally created table the reference's exact schema.
		string queryCommondText="select name,sql from sqlite_master where type='table'";
		DataTable referenceTableNamesDataTable = paresSqliteDataReaderToDataTable(referenceSqLiteHelper.ExecuteQuery(queryCommondText));
		foreach (DataRow dr in referenceTableNamesDataTable.Rows) {
			string tablename=dr["name"].ToString();
			debugLog("@#$ tableName="+tablename);
			if(!mySQLiteHelper.TableNameIsExit(tablename)){//如果本地数据库里不存在这个表，那么直接就创建表格
				debugLog("@#$ dr[sql].ToString()="+dr["sql"].ToString());
				mySQLiteHelper.ExecuteQuery(dr["sql"].ToString());//创建一个同样的表格
			}else{
				string getTableInfoCommondText = "PRAGMA table_info('"+tablename.Replace("'","''")+"')";
				DataTable referenceTableInfoDataTable=paresSqliteDataReaderToDataTable(referenceSqLiteHelper.ExecuteQuery(getTableInfoCommondText));
				DataTable mySqliteTableInfoDataTable=paresSqliteDataReaderToDataTable(mySQLiteHelper.ExecuteQuery(getTableInfoCommondText));
				//开始对比两个表格的信息，如果添加了新的字段那么需要对比原来的表格进行处理
				foreach (DataRow dr2 in referenceTableInfoDataTable.Rows) {
					string columnName=dr2["name"].ToString();
					debugLog("@#$ columnName="+columnName);
					// DataTable.Select with LIKE and no wildcard acts as a name comparison. No
					// matching row means the local table lacks that column.
					if(mySqliteTableInfoDataTable.Select("name like '"+columnName.Replace("'","''")+"'").Length<=0){
						// The new column takes the reference's declared type text. Table and
						// column names are wrapped in double quotes, with embedded quotes doubled.
						string addNewColumnCommandText="ALTER TABLE \""+tablename.Replace("\"","\"\"")+"\" ADD \""+columnName.Replace("\"","\"\"")+"\" "+dr2["type"].ToString();
						debugLog("@#$ addNewColumnCommandText="+addNewColumnCommandText);
						mySQLiteHelper.ExecuteQuery(addNewColumnCommandText);
						string[] columns=new string[]{columnName};
						//通过查询渠版的表来获取数据更新新表的数据
						DataTable oldVerColumnNameInfoDatatable=paresSqliteDataReaderToDataTable(referenceSqLiteHelper.ReadFullTable(tablename));
						foreach (DataRow dr3 in oldVerColumnNameInfoDatatable.Rows) {
							debugLog("@#$ columnvalue="+dr3[columnName].ToString()+",id="+dr3["id"].ToString());
							mySQLiteHelper.UpdateValuesById(tablename, columns, new string[]{dr3[columnName].ToString()}, dr3["id"].ToString()).Close();
						}
					}
				}
			}
			//遍历更新表，将老版本数据库里面出有的值的给加入到这个新的本地数据库里面去
			DataTable oldVerTableMessage=paresSqliteDataReaderToDataTable(referenceSqLiteHelper.ReadFullTable(tablename));
			DataTable newVerTableMessage=paresSqliteDataReaderToDataTable(mySQLiteHelper.ReadFullTable(tablename));
			string[] columnNames=new string[oldVerTableMessage.Columns.Count];
			for(int k=0;k<columnNames.Length;k++){
				columnNames[k]=oldVerTableMessage.Columns[k].ColumnName;
				debugLog("@#$ columnNames["+k+"]="+columnNames[k]);
			}
			foreach (DataRow dr2 in oldVerTableMessage.Rows) {
				// Text ids are matched with a LIKE literal with quotes doubled. Integer or long
				// ids use '=' instead, so that id 7 is compared as the number 7.
				string id_like="id like '"+dr2["id"].ToString().Replace("'","''")+"'";
				debugLog("@#$ userAllMessageTable.Columns[id].DataType="+oldVerTableMessage.Columns["id"].DataType);
				if(oldVerTableMessage.Columns["id"].DataType.Equals(typeof(int)) || oldVerTableMessage.Columns["id"].DataType.Equals(typeof(long))){
					id_like="id = "+dr2["id"].ToString();
				}
				// A table just created here is empty, and its DataTable has no columns to select on.
				if(!newVerTableMessage.Columns.Contains("id") || newVerTableMessage.Select(id_like).Length<=0){
					string[] values=new string[columnNames.Length];
					for (int l=0; l<columnNames.Length; l++) {
						values[l]=dr2[columnNames[l]].ToString();
						if(oldVerTableMessage.Columns[l].DataType.Equals(typeof(int))||oldVerTableMessage.Columns[l].DataType.Equals(typeof(long))){
							// Both branches only build debug text. Argument expressions still run
							// even though debugLog prints nothing, so the other branch also
							// decrypts each text value with the user-database key.
							debugLog("@#$ values["+columnNames[l]+"]="+values[l]+",ToolsUtil.MD5DecryptString(values["+columnNames[l]+"])="+values[l]);
						}else{
							debugLog("@#$ values["+columnNames[l]+"]="+values[l]+",ToolsUtil.MD5DecryptString(values["+columnNames[l]+"])="+MD5DecryptString(values[l],getMD5KeyString(DATABASE_USER,false)));
						}
					}
					// Inserts every column of the reference row, id included, in the column order
					// of the reference table. The returned reader is closed straight away.
					mySQLiteHelper.InsertValues(tablename, columnNames, values).Close();
				}
				
			}
			newVerTableMessage.Clear();
			oldVerTableMessage.Clear();
			// The local table is re-read after the inserts only to pass it to showTableMessage.
			newVerTableMessage=paresSqliteDataReaderToDataTable(mySQLiteHelper.ReadFullTable(tablename));
			showTableMessage(newVerTableMessage);
			newVerTableMessage.Clear();
		}
		// Both connections are closed and both helpers destroyed once, after every reference table
		// has been processed.
		mySQLiteHelper.CloseConnection();
		referenceSqLiteHelper.CloseConnection();
		mySQLiteHelper.destroy();
		referenceSqLiteHelper.destroy();
	}
	#endregion
	
	#region 通过一个type类型来获取这个type在Sqlite下的类型
	/// <summary>
	/// 通过一个type类型来获取这个type在Sqlite下的类型
	/// </summary>
	/// <returns>The sqlite data type from type.</returns>
	/// <param name="s_type">S_type.</param>
	public static string getSqliteDataTypeFromType(string s_type){
		// s_type must be a name that Type.GetType can resolve, such as "System.Int32"; an
		// unresolved name yields null and the Equals call throws. Integer types map to "INTERGER "
		// and floating types to "REAL ". SQLite gives integer affinity to any declared type
		// containing "INT", so those columns still behave as integers. Every other resolved type
		// maps to "TEXT".
		Type type=Type.GetType(s_type);
		string tempstr="TEXT";
		if(type.Equals(typeof(string))){
			tempstr="TEXT";
		}else if(type.Equals(typeof(bool))){
			tempstr="TEXT";
		}else if(type.Equals(typeof(short))){
			tempstr="INTERGER ";
		}else if(type.Equals(typeof(int))){
			tempstr="INTERGER ";
		}else if(type.Equals(typeof(long))){
			tempstr="INTERGER ";
		}else if(type.Equals(typeof(float))){
			tempstr="REAL ";
		}else if(type.Equals(typeof(double))){
			tempstr="REAL ";
		}else if(type.Equals(typeof(decimal))){
			tempstr="REAL ";
		}else if(type.Equals(typeof(char))){
			tempstr="TEXT";
		}else if(type.Equals(typeof(DateTime))){
			tempstr="TEXT";
		}else if(type.Equals(typeof(byte))){
			tempstr="TEXT";
		}

		return tempstr;
	}
	#endregion
	
	#region 向数据库表中插入数据
	/// <summary>
	/// 向数据库表中插入数据
	/// </summary>
	public static void insertMessageToDataBase<T>(T inputClass,SQLiteHelper sqliteHelper,string tableName){
		string sql="PRAGMA table_info('"+tableName.Replace("'","''")+"')";
		DataTable dtColumnInfo=paresSqliteDataReaderToDataTable(sqliteHelper.ExecuteQuery(sql));
		string[] columns=new string[dtColumnInfo.Rows.Count];
		string[] values=new string[columns.Length];
		for (int i=0; i<dtColumnInfo.Rows.Count; i++) {
			columns[i] = dtColumnInfo.Rows[i]["name"].ToString();
			FieldInfo fieldInfo=inputClass.GetType().GetField(columns[i]);
			// Values are serialized with paresToString, so arrays are stored as ',' and '|' joined
			// text that parseDataTableToList can split again.
			values[i] = paresToString<System.Object>(fieldInfo.GetValue(inputClass));
		}
		//结束将内存中的值存入本地数据库
		sqliteHelper.InsertValues(tableName, columns, values);
		// Closes the helper's connection once the insert has been issued, so each call ends with
		// that connection closed.
		sqliteHelper.CloseConnection();
	}

	#region add new 加密插入信息

	/// <summary>
	/// Uses the same column-to-field mapping as insertMessageToDataBase. The values go to
	/// SQLiteUserHelper.InsertEncryptValues instead of a plain insert.
	/// </summary>
	public static void insertEncryptMessageToDataBase<T>(T inputClass,SQLiteUserHelper sqliteHelper,string tableName){
		string sql="PRAGMA table_info('"+tableName.Replace("'","''")+"')";
		DataTable dtColumnInfo=paresSqliteDataReaderToDataTable(sqliteHelper.ExecuteQuery(sql));
		string[] columns=new string[dtColumnInfo.Rows.Count];
		string[] values=new string[columns.Length];
		for (int i=0; i<dtColumnInfo.Rows.Count; i++) {
			columns[i] = dtColumnInfo.Rows[i]["name"].ToString();
			FieldInfo fieldInfo=inputClass.GetType().GetField(columns[i]);
			values[i] = paresToString<System.Object>(fieldInfo.GetValue(inputClass));
		}
		//结束将内存中的值存入本地数据库
		sqliteHelper.InsertEncryptValues(tableName, columns, values);
		sqliteHelper.CloseConnection();
	}
	#endregion

	#region add new 加密插入信息

	/// <summary>
	/// Works like insertEncryptMessageToDataBase, except that InsertValuesIdAutoIncrement receives
	/// every column except id.
	/// </summary>
	public static void insertEncryptIdAutoIncrementMessageToDataBase<T>(T inputClass,SQLiteUserHelper sqliteHelper,string tableName){
		string sql="PRAGMA table_info('"+tableName.Replace("'","''")+"')";
		DataTable dtColumnInfo=paresSqliteDataReaderToDataTable(sqliteHelper.ExecuteQuery(sql));
		string[] columns=new string[dtColumnInfo.Rows.Count];
		string[] values=new string[columns.Length];
		for (int i=0; i<dtColumnInfo.Rows.Count; i++) {
			columns[i] = dtColumnInfo.Rows[i]["name"].ToString();
			FieldInfo fieldInfo=inputClass.GetType().GetField(columns[i]);
			values[i] = paresToString<System.Object>(fieldInfo.GetValue(inputClass));
		}
		//add new ,用于去掉插入字符串中的主键字段
		if(dtColumnInfo.Select("name like 'id'").Length>0){
			string[] tc=new string[columns.Length-1];
			string[] tv=new string[columns.Length-1];
			int istart=0;
			for (int j = 0; j < columns.Length; j++) {
				if(!columns[j].Equals("id")){
					tc[j-istart]=columns[j];
					tv[j-istart]=values[j];
				}else{
					istart=1;
				}
			}
			columns=tc;
			values=tv;
		}
		//结束将内存中的值存入本地数据库
		sqliteHelper.InsertValuesIdAutoIncrement(tableName, columns, values);
		sqliteHelper.CloseConnection();
	}
	#endregion

	#endregion
	
	#region 两个int数组相加
	/// <summary>
	/// 两个int数组相加
	/// </summary>
	/// <param name="addArray">Add array.</param>
	/// <param name="addArray1">Add array1.</param>
	public static int[] intArraysAdd(int[] addArray,int[] addArray1){
		// Adds element by element into a new array, so {1,2} plus {10,20} gives {11,22}. Arrays of
		// different lengths throw UnityException, and a null array throws before the check. Sums
		// run unchecked, so int overflow wraps around.
		if(addArray.Length==addArray1.Length){
			int[] result=new int[addArray.Length];
			for (int i = 0; i < result.Length; i++) {
				result[i]=addArray[i]+addArray1[i];
			}
			return result;
		}else{
			throw new UnityException("intArraysAdd 两个相加的数组长度不一致");
		}
	}
	#endregion
	
	#region 两个float数组相加
	/// <summary>
	/// 两个float数组相加
	/// </summary>
	public static float[] floatArraysAdd(float[] addArray,float[] addArray1){
		// Float version of intArraysAdd with the same length rule. Sums too large for float become
		// infinity instead of throwing.
		if(addArray.Length==addArray1.Length){
			float[] result=new float[addArray.Length];
			for (int i = 0; i < result.Length; i++) {
				result[i]=addArray[i]+addArray1[i];
			}
			return result;
		}else{
			throw new UnityException("floatArraysAdd 两个相加的数组长度不一致");
		}
	}
	#endregion
	
	#region 更新数据库里面的值
	/// <summary>
	/// 更新数据库里面的值
	/// </summary>
	/// <param name="inputClass">Input class.</param>
	/// <param name="tableName">Table name.</param>
	/// <param name="idValue">Identifier.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static void updateMessageToDataBaseById<T>(T inputClass,SQLiteHelper sqliteHelper,string tableName,string idValue){
		// Builds the full column and value lists from the object as insertMessageToDataBase does,
		// id included. idValue is passed separately to UpdateValuesById.
		string sql="PRAGMA table_info('"+tableName.Replace("'","''")+"')";
		
		DataTable dtColumnInfo=paresSqliteDataReaderToDataTable(sqliteHelper.ExecuteQuery(sql));
		string[] columns=new string[dtColumnInfo.Rows.Count];
		string[] values=new string[columns.Length];
		for (int i=0; i<dtColumnInfo.Rows.Count; i++) {
			columns[i] = dtColumnInfo.Rows[i]["name"].ToString();
			FieldInfo fieldInfo=inputClass.GetType().GetField(columns[i]);
			values[i] = paresToString<System.Object>(fieldInfo.GetValue(inputClass));
		}
		
		sqliteHelper.UpdateValuesById(tableName,columns,values,idValue);
		sqliteHelper.CloseConnection();
	}

	#region add new
	/// <summary>
	/// 更新数据库里面的值
	/// </summary>
	/// <param name="inputClass">Input class.</param>
	/// <param name="tableName">Table name.</param>
	/// <param name="idValue">Identifier.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static void updateEncryptMessageToDataBaseById<T>(T inputClass,SQLiteUserHelper sqliteHelper,string tableName,string idValue){
		// Same mapping as updateMessageToDataBaseById, but the values go through the encrypting
		// update of SQLiteUserHelper.
		string sql="PRAGMA table_info('"+tableName.Replace("'","''")+"')";
		
		DataTable dtColumnInfo=paresSqliteDataReaderToDataTable(sqliteHelper.ExecuteQuery(sql));
		string[] columns=new string[dtColumnInfo.Rows.Count];
		string[] values=new string[columns.Length];
		for (int i=0; i<dtColumnInfo.Rows.Count; i++) {
			columns[i] = dtColumnInfo.Rows[i]["name"].ToString();
			FieldInfo fieldInfo=inputClass.GetType().GetField(columns[i]);
			values[i] = paresToString<System.Object>(fieldInfo.GetValue(inputClass));
		}
		
		sqliteHelper.UpdateEncryptValuesById(tableName,columns,values,idValue);
		sqliteHelper.CloseConnection();
	}
	#endregion

	#region add new
	/// <summary>
	/// 更新数据库里面的值
	/// </summary>
	/// <param name="inputClass">Input class.</param>
	/// <param name="tableName">Table name.</param>
	/// <param name="idValue">Identifier.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static void updateEncryptMessageToDataBaseByIdValue<T>(T inputClass,SQLiteUserHelper sqliteHelper,string tableName,string idValue){
		// Differs from updateEncryptMessageToDataBaseById by dropping the id column from the
		// written columns. idValue is still passed separately, to UpdateEncryptValuesByIdValue.
		string sql="PRAGMA table_info('"+tableName.Replace("'","''")+"')";
		
		DataTable dtColumnInfo=paresSqliteDataReaderToDataTable(sqliteHelper.ExecuteQuery(sql));
		string[] columns=new string[dtColumnInfo.Rows.Count];
		string[] values=new string[columns.Length];
		for (int i=0; i<dtColumnInfo.Rows.Count; i++) {
			columns[i] = dtColumnInfo.Rows[i]["name"].ToString();
			FieldInfo fieldInfo=inputClass.GetType().GetField(columns[i]);
			values[i] = paresToString<System.Object>(fieldInfo.GetValue(inputClass));
		}

		//add new,用于去掉插入字符串中的主键字段
		if(dtColumnInfo.Select("name like 'id'").Length>0){
			string[] tc=new string[columns.Length-1];
			string[] tv=new string[columns.Length-1];
			int istart=0;
			for (int j = 0; j < columns.Length; j++) {
				if(!columns[j].Equals("id")){
					tc[j-istart]=columns[j];
					tv[j-istart]=values[j];
				}else{
					istart=1;
				}
			}
			columns=tc;
			values=tv;
		}

		sqliteHelper.UpdateEncryptValuesByIdValue(tableName,columns,values,idValue);
		sqliteHelper.CloseConnection();
	}
	#endregion

	#endregion
	
	#region 获取标点到直线投影的点
	/// <summary>
	/// 获取标点到直线投影的点
	/// </summary>
	/// <returns>The projection point.</returns>
	/// <param name="linePoint">Line point.</param>
	/// <param name="intersectionPoint">Intersection point.</param>
	/// <param name="projectionPoint">Projection point.</param>
	public static Vector2 getProjectionPoint(Vector2 linePoint,Vector2 intersectionPoint,Vector2 projectionPoint){
		// Projects projectionPoint onto the line through intersectionPoint and linePoint. Example:
		// linePoint (2,0), intersectionPoint (0,0) and projectionPoint (1,1) give cos = 2/(2·√2),
		// a length of 1 and the result (1,0).
		float horizDalta=linePoint.x-intersectionPoint.x;
		float vertDalta=linePoint.y-intersectionPoint.y;
		float horizProjectHeightDalta=projectionPoint.x-intersectionPoint.x;
		float vertProjectHeightDalta=projectionPoint.y-intersectionPoint.y;
		float cosLightHeight=(horizDalta*horizProjectHeightDalta+vertDalta*vertProjectHeightDalta)
			/(Mathf.Sqrt(horizDalta*horizDalta+vertDalta*vertDalta)*Mathf.Sqrt(horizProjectHeightDalta*horizProjectHeightDalta+vertProjectHeightDalta*vertProjectHeightDalta));
		// Cosine times the distance to projectionPoint equals the dot product over the line
		// length, so this is the signed distance along the line. A point behind intersectionPoint
		// gives a negative length and lands on the opposite side.
		float lightHightValue=cosLightHeight*Mathf.Sqrt(horizProjectHeightDalta*horizProjectHeightDalta+vertProjectHeightDalta*vertProjectHeightDalta);
		
		float lightDaltaValue=Mathf.Sqrt(horizDalta*horizDalta+vertDalta*vertDalta);
		// Scaling the direction vector by length over its own magnitude turns it into a unit step
		// times the projected distance. If either point coincides with intersectionPoint, a zero
		// magnitude is divided by and the result is not finite.
		float horizDaltaProjectValue=(lightHightValue/lightDaltaValue)*horizDalta;
		float vertDaltaProjectValue =(lightHightValue/lightDaltaValue)*vertDalta;
		
		horizDaltaProjectValue+=intersectionPoint.x;
		vertDaltaProjectValue+=intersectionPoint.y;
		return new Vector2(horizDaltaProjectValue,vertDaltaProjectValue);
	}
	#endregion
	
	/// <summary>
	/// 这个枚举用于后台使用
	/// </summary>
	public enum SignType{
		/// <summary>
		/// getMessageTypeById maps ComponentData.componentType 0 to 3 onto Component_0 to
		/// Component_3 and PartData.partType 1 to 9 onto Part_1 to Part_9. Coid, Diamonid and Exp
		/// stand for ids 100003, 100002 and 100008.
		/// </summary>
		Component_0,
		Component_1,
		Component_2,
		Component_3,
		Part_1,
		Part_2,
		Part_3,
		Part_4,
		Part_5,
		Part_6,
		Part_7,
		Part_8,
		Part_9,
		Coid,
		Diamonid,
		Exp}
	#region 调用android方法
	#region 在主UI线程显示toast提示
	/// <summary>
	/// 在主UI线程显示toast提示
	/// </summary>
	public static void pushToast(string msg){
		// This and the other methods in this region forward straight to JNI and add no checks,
		// caching or fallback.
		JNI.pushToast(msg);
	}
	#endregion
	#region 获取android包名
	/// <summary>
	/// 获取android包名
	/// </summary>
	public static string getGamePackageName(){
		return JNI.getGamePackageName();
	}
	#endregion
	#region 打开应用推荐详情页
	/// <summary>
	/// 打开应用推荐详情页
	/// </summary>
	public static void showMore(){
		JNI.showMore();
	}
	#endregion
	#region 获取版本名称
	/// <summary>
	/// 获取版本名称
	/// </summary>
	public static string getVserionName(){
		return JNI.getVserionName();
	}
	#endregion
	#region 获取版本码
	/// <summary>
	/// 获取版本码
	/// </summary>
	public static int getVserionCode(){
		return JNI.getVserionCode();
	}
	#endregion
	
	#region 获取AndroidId

	public static string getAppid(){
		return JNI.getAppid();
	}
	#endregion

	#region 获取当前运营商
	public static int getImsi(){
		return JNI.getImsi();
	}
	#endregion

	#region 获取当前设备的mac地址
	/// <summary>
	/// 获取当前设备的mac地址
	/// </summary>
	public static string getImei(){
		return JNI.getImei();
	}
	
	#endregion
	
	#region 用户统计事件统计事件
	/// <summary>
	/// 用户统计事件统计事件
	/// </summary>
	/// <param name="eventNum">明确eventId的层级关系：页面事件或独立事件ID。</param>
	/// <param name="subevent">子事件ID，默认为空。(WCH_SJ_QUXIAO_GENG_XIN,取消升级)</param>
	/// <param name="param">关于map中key-value参数的具体说明：</param>
	/// <param name="sucflag">sucflag：操作成功标志 取值范围：0、操作失败；1、操作成功默认为1</param>
	public static void userEvent(string eventNum,string subevent, string param, string sucflag="0"){
		// Reports the event three ways, in order: first JNI.userEvent with the four arguments as
		// given. Next, TalkingDataGA.OnEvent with subevent as the event id and a map of
		// number=param and state=sucflag, sent only when getTalkingDataState returns true. Last,
		// JNI.TCAgentOnEvent with the same four arguments. sucflag defaults to "0".
		JNI.userEvent(eventNum,subevent,param,sucflag);
		//TalkingData app统计
		debugLog("@#$ begin talkingData game");
		Dictionary<string, System.Object> datatemp=new Dictionary<string, System.Object>();
		datatemp.Add("number",param);
		datatemp.Add("state",sucflag);
		if(getTalkingDataState()){
			TalkingDataGA.OnEvent(subevent,datatemp);
		}
		
		
		debugLog("@#$ begin talkingData app");
		JNI.TCAgentOnEvent(eventNum,subevent,param,sucflag);
	}
	#endregion
	
	#region 获取TalkingData是否可用状态
	/// <summary>
	/// 获取TalkingData是否可用状态
	/// </summary>
	public static bool getTalkingDataState(){
		return JNI.getTalkingDataState();
	}
	#endregion
	
	#region 调用时产币计费
	/// <summary>
	/// 调用时产币计费
	/// </summary>
	/// <param name="productID">计费点ID.</param>
	/// <param name="rmb">计费点价格，单位：元.</param>
	/// <param name="className">The class name.</param>
	/// <param name="classNameMathod">Class name mathod.</param>
	public static void Buy(string productID,int rmb,string className,string classNameMathod){
		// Passes the product id, the price in yuan and the class and method names straight to
		// JNI.Buy. The method below does the same through its own JNI entry point.
		JNI.Buy(productID,rmb,className,classNameMathod);
	}
	public static void BuyUseXiaoMiWX(string productID,int rmb,string className,string classNameMathod){
		JNI.BuyXiaoMiWX(productID,rmb,className,classNameMathod);
	}
	#endregion
	
	#region 调用webView    调出自定义链接
	/// <summary>
	/// 调用webView    调出自定义链接
	/// </summary>
	public static void showWebView(){
		string url="http://gameserver.example:1286/GameServer/car5Huodong/index.jsp?mac="+getImei()+
			"&cid="+getAppid()+
				"&vid="+getVserionCode();
		JNI.showWebView();
	}
	#endregion
	
	#region 退出游戏时调用确认对话框
	/// <summary>
	/// 退出游戏时调用确认对话框
	/// </summary>
	public static void showQuitGameConfirmDialog(){
		JNI.showQuitGameConfirmDialog();
	}
	#endregion
	
	#region 震动方法
	public static void phoneShake(long shakeDuration=50){
		// Vibrates at most once per second of Time.time. After a shake at 3.2 s, calls are ignored
		// until Time.time passes 4.2 s, and ignored calls do not move the timer.
		if(Time.time-lastPhoneShakeTime>1){
			JNI.phoneShake(shakeDuration);
			lastPhoneShakeTime=Time.time;
		}
		
	}

	/// <summary>
	/// Starts at 0, so no vibration fires until Time.time passes one second.
	/// </summary>
	private static float lastPhoneShakeTime=0;
	#endregion
	#endregion



	#region 简单的数学算法自定义随机（通过pow的方式）
	/// <summary>
	/// Weighted random picking with optional per-id caps. The result always has needNumber slots;
	/// with maxNumber null, ids can repeat any number of times, and otherwise maxNumber[j] caps how
	/// often ids[j] appears. weights must not be longer than ids.
	/// </summary>
	public static  T[] getArrayByPow <T>(T[] ids,float[] weights,int needNumber,int[] maxNumber=null){
		debugLog("@#$ ToolsUtil getArrayByPow");
		T[] ttemp=new T[needNumber];
		T[] tIds=ids;
		
		float[] tempWeights=new float[ids.Length];
		int[] tonumber=new int[ids.Length];
		int[] keynumber=maxNumber;
		float[] tweights=new float[weights.Length];
		float weightsum=0;
		int position=0;
		// Builds cumulative bounds from the copied weights; for example, weights {2,3,5} give
		// bounds {2,5,10} and a weightsum of 10. The copy lets caps zero weights without touching
		// the caller's array.
		for (int i=0; i<weights.Length; i++) {
			tweights[i]=weights[i];
			weightsum+=tweights[i];
			tempWeights[i]=weightsum;
		}

		for (int i=0; i<needNumber; i++) {
			// Random.Range with float arguments returns a value from 1 to weightsum inclusive, and
			// the first bound at or above it picks the id. With bounds {2,5,10}, a draw of 4.2
			// picks index 1.
			float tempf=UnityEngine.Random.Range(1,weightsum);
			for (int j = 0; j < tempWeights.Length; j++) {
				if(tempf<=tempWeights[j]){
					// A zero weight has the same bound as the entry before it. The scan passes
					// such entries without a break, so they are never picked.
					if(tweights[j]!=0){
						
						if(keynumber==null){
							tonumber[j]+=1;
							ttemp[position]=ids[j];
							position++;
						}else{
							if(tonumber[j]<keynumber[j]){
								tonumber[j]+=1;
								ttemp[position]=ids[j];
								position++;
							}else{
								// Once an id reaches its cap, its weight is zeroed and the bounds
								// and sum are rebuilt. Decrementing i draws the same output slot
								// again from the remaining ids.
								tweights[j]=0;
								weightsum=0;
								for (int k=0; k<tweights.Length; k++) {
									weightsum+=tweights[k];
									tempWeights[k]=weightsum;
								}
								i--;
							}
						}
						
						
						break;
					}
				}
			}
		}
		return ttemp;
	}
	#endregion

	#region 以前CYRIRA账号登录的方法
	/// <summary>
	/// 以前CYRIRA账号登录的方法
	/// </summary>
	/// <param name="isOpenCyriRa">If set to <c>true</c> Cyrira按钮可点击</param>
	public static void loginCYRIRA(bool isOpenCyriRa=true){
		// Passes the name of DataBaseConnectionControl._instance's GameObject and the method name
		// "loginAutoThinkCallBack", so that instance must exist before this is called.
		// isOpenCyriRa is forwarded unchanged.
		JNI.loginAUTOTHINK(DataBaseConnectionControl._instance.gameObject.name,"loginAutoThinkCallBack",isOpenCyriRa);
	}
	#endregion


	#region add new 独立游戏的渠道平台

	#region 获取游戏ID
	/// <summary>
	/// 获取游戏ID
	/// </summary>
	/// <returns>The game identifier.</returns>
	public static string getGameId(){
		return JNI.getGameId();
	}
	#endregion
	#region 跳转实名认证界面


	/// <summary>
	/// 跳转实名认证界面
	/// </summary>
	public static void RealNameBtn(){
		JNI.RealName();
	}
	#endregion
	#region 跳转用户协议界面

	
	/// <summary>
	/// 跳转用户协议界面
	/// </summary>
	public static void UserAgreementBtn(){
		JNI.UserAgreement();
	}
	#endregion


	public static void UnderAgeCheckProjectBtn(){
		JNI.UnderAgeCheckProject();
	}
	#region 判断是否开启实名认证
	/// <summary>
	/// 判断是否开启实名认证
	/// </summary>
	/// <returns>Whether open real name.</returns>
	public static bool isUtilOpenRealName(){
		return JNI.isOpenRealName();
	}
	#endregion
	#region 判断是否显示新手指引


	public static bool isShowNewPlayerGuide(){
		return JNI.isOpenNewGuide();
	}
	#endregion

	#region 判断游戏中是否可以自定义界面
	/// <summary>
	/// 判断游戏中是否可以自定义界面
	/// </summary>
	/// <returns><c>true</c> if is show custom view; otherwise, <c>false</c>.</returns>
	public static bool isShowCustomView(){
		return JNI.isShowCustomView();
	}
	#endregion

	#region 判断游戏中是否显示其他支付按钮
	/// <summary>
	/// 判断游戏中是否显示其他支付按钮
	/// </summary>
	/// <returns><c>true</c> if is show other pay button; otherwise, <c>false</c>.</returns>
	public static bool isShowOtherPayButton(){
		return JNI.isShowOtherPayButton();
	}
	#endregion
	#region 推出游戏
	/// <summary>
	/// 推出游戏
	/// </summary>
	public static void exitGame(){
		JNI.exitGame();
	}
	#endregion

	#endregion



	#region 服务器连接MD5加密方法
	public static string MD5ServerEncryption(string message){
		// Hashes the UTF-8 bytes with MD5 and writes lowercase hex, padding bytes under 16 with a
		// leading zero. The result is always 32 characters; a byte of 0x0A becomes "0a".
		MD5 md5 = new  MD5CryptoServiceProvider();
		byte[] result1 = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(message));
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i <result1.Length; i++)
		{
			//通过使用循环，将字节类型的数字转换为16进制的字符串
			if ((result1[i] & 0xFF) < 16)
				sb.Append("0");

			sb.Append(Convert.ToString(result1[i] & 0xFF, 16));
		}
		return sb.ToString();
	}
	#endregion
	#region 字典排序 排序_Desc--十万首都是 1,10000-19999,2,3 【中间由于是字符开始排序】
	/// <summary>
	/// Copies the pairs out, sorts them by key in descending order with string.CompareTo, then
	/// clears and refills the same dictionary and returns it, so the caller's instance changes.
	/// Keys compare as text, not numbers, so {"3","2","10000","1"} comes out as
	/// "3","2","10000","1".
	/// </summary>
	public static Dictionary<string, string> SortDictionary_Desc(Dictionary<string, string> dic){
		List<KeyValuePair<string, string>> myList = new List<KeyValuePair<string, string>>();  
		foreach (KeyValuePair<string, string> pair in dic)  
		{  
			myList.Add(pair);  
		}  
		myList.Sort(delegate(KeyValuePair<string, string> s1, KeyValuePair<string, string> s2)  
		            { return s2.Key.CompareTo(s1.Key); }); 
		dic.Clear();  
		foreach (KeyValuePair<string, string> pair in myList)  
		{  
			dic.Add(pair.Key, pair.Value); 
		}  
		return dic;
	}
	#endregion
	
	#region 字典排序 排序_Asc
	/// <summary>
	/// Ascending form of the sort above, which also mutates and returns the caller's dictionary.
	/// Keys compare as text, so {"2","10000","1"} becomes "1","10000","2";
	/// getConnectionServerParams depends on this order for signing.
	/// </summary>
	public static Dictionary<string, string> SortDictionary_Asc(Dictionary<string, string> dic){
		List<KeyValuePair<string, string>> myList = new List<KeyValuePair<string, string>>();  
		foreach (KeyValuePair<string, string> pair in dic)  
		{  
			myList.Add(pair);  
		}  
		myList.Sort( delegate(KeyValuePair<string, string> s1, KeyValuePair<string, string> s2)  
		            { return s1.Key.CompareTo(s2.Key); }); 
		dic.Clear();  
		foreach (KeyValuePair<string, string> pair in myList)  
		{  
			dic.Add(pair.Key, pair.Value); 
		}  
		return dic;
	}
	#endregion
		/// <summary>
		/// Sorts the given list in place by orderSortValue and returns the same list. List.Sort is
		/// not stable, so entries with equal values may change places.
		/// </summary>
		public static List<ShopData> SortShopDataList_Asc(List<ShopData> shopDataList){
		shopDataList.Sort( delegate(ShopData shopData1,ShopData shopData2)  
		                  { return shopData1.orderSortValue.CompareTo(shopData2.orderSortValue); }); 
		
		return shopDataList;
	}
	#region 是否有网络
	/// <summary>
	/// 是否有网络
	/// </summary>
	/// <returns><c>true</c> if have intent; otherwise, <c>false</c>.</returns>
	public static bool haveIntent(){
		// Returns true when Application.internetReachability is NotReachable, that is when there
		// is no network. exchangeCodeToServer stops early on true.
		return Application.internetReachability==NetworkReachability.NotReachable;
	}
	#endregion
	#region 获取联网请求服务器的Url(只是获金币钻石数，后台用)
	/// <summary>
	/// 获取联网请求服务器的Url(只是获金币钻石数，后台用)
	/// </summary>
	public static Dictionary<string, string> getConnectionServerParams(Dictionary<string, string> paramsDictionary){
		//添加用户统一必须信息（游戏独有id（gameid），调用设备的信息）
		urlAddMustInfo(paramsDictionary);
		//对字典进行排序
		paramsDictionary= SortDictionary_Asc(paramsDictionary);
		// Appends pairs as key=value& in ascending key order, skipping null or empty values and
		// keeping the trailing '&'. For example, {b:"2", a:"1", c:""} gives "a=1&b=2&".
		StringBuilder tempUrl=new StringBuilder();
		//进行字符拼接
		foreach (KeyValuePair<string, string> pair in paramsDictionary)  
		{  
			if(pair.Value!=null && pair.Value.Length>0){
				tempUrl.Append(pair.Key);
				tempUrl.Append("=");
				tempUrl.Append(pair.Value);
				tempUrl.Append("&");
			}
		}  
		string srcString=tempUrl.ToString();
		// The signature is the MD5 hex of that string followed by the MD5 hex of SECURITYKEY. It
		// is added after signing, so it is not part of its own input. If the dictionary already
		// holds "signature" or any key that urlAddMustInfo adds, Dictionary.Add throws.
		string md5signature=MD5ServerEncryption(srcString+MD5ServerEncryption(SECURITYKEY));
		//添加签名参数
		paramsDictionary.Add("signature",md5signature);
		return paramsDictionary;
	}
	#endregion
	#region 初始化服务器的连接
	public static void serverInit(){
		Dictionary<string,string> paramsDictionary=new Dictionary<string, string>();
		// mid 3 asks for the start-up data. The reply is handled by the case 3 branch of
		// serverMessageControl, which applies activities and sign-in state.
		paramsDictionary.Add("mid",3.ToString());
		paramsDictionary.Add("isNeedUpdate",isNeedServerInit().ToString());
		DataBaseConnectionControl._instance.requestServerMessage(paramsDictionary);
	}
	
	public static int isNeedServerInit(){
		// PlayerPrefs defaults to 1, so the first call on a fresh install returns 1 and stores 0.
		// Later calls return 0 until the key is cleared. serverMessageControl applies restored
		// vip, diamonds, gold and cars only when the reply's isNeedUpdate is "1".
		if(PlayerPrefs.GetInt("isNeedServerInit",1)==1){
			PlayerPrefs.SetInt("isNeedServerInit",0);
			return 1;
		}
		return 0;
	}
	#endregion
	#region 保存自己小车数据到服务器
	public static void serverSaveCarMessage(){
		Dictionary<string,string> paramsDictionary=new Dictionary<string, string>();
		// mid 4 carries the car string built by UserCarData. serverMessageControl takes no action
		// on the mid 4 reply.
		paramsDictionary.Add("mid",4.ToString());
		paramsDictionary.Add("carstr",UserCarData.getAllUserCarMessageToServer());
		DataBaseConnectionControl._instance.requestServerMessage(paramsDictionary);
	}
	#endregion
	#region 兑换码发送给服务器
	/// <summary>
	/// 兑换码发送给服务器
	/// </summary>
	/// <param name="code">Exchangecode.</param>
	public static void exchangeCodeToServer(string code){
		// When offline, shows the localized network message and returns before
		// GeneralUtil.OpenLoading, so no loading view is opened for a request that is never sent.
		if(haveIntent()){
			pushToast(MyLocalization.getMessageByKey("NETWORKISUNREACHABLE",Language.chinese));
			return;
		}
		GeneralUtil.OpenLoading();
		Dictionary<string,string> paramsDictionary=new Dictionary<string, string>();
		paramsDictionary.Add("mid",2.ToString());
		paramsDictionary.Add("code",code);
		DataBaseConnectionControl._instance.requestServerMessage(paramsDictionary);
	}
	/// <summary>
	/// Adds five game and device fields with Dictionary.Add, so calling it twice on one dictionary
	/// throws ArgumentException on the repeated keys.
	/// </summary>
	public static void urlAddMustInfo(Dictionary<string, string> paramsDictionary){
		paramsDictionary.Add("gameid",getGameId());
		paramsDictionary.Add("appid",getAppid());
		paramsDictionary.Add("versioncode",getVserionCode().ToString());
		paramsDictionary.Add("imei",getImei());
		paramsDictionary.Add("ope",getImsi().ToString());
	}
	#endregion
	#region 保存钻石和金币到服务器
	/// <summary>
	/// 保存钻石和金币到服务器
	/// </summary>
	/// <param name="diamondNumber">钻石数</param>
	/// <param name="goldNumber">金币数</param>
	public static void saveUserDiamondGoldToServer(int diamondNumber,int goldNumber,int vip){
		// Sends mid 1 with diamond, gold and vip as text; serverMessageControl ignores the mid 1
		// reply. The time is taken before the request and stored in lastPushTime after it.
		DateTime currentDateTime=DateTime.Now;
		Dictionary<string,string> paramsDictionary=new Dictionary<string, string>();
		paramsDictionary.Add("mid","1");
		paramsDictionary.Add("diamond",diamondNumber.ToString());
		paramsDictionary.Add("gold",goldNumber.ToString());
		paramsDictionary.Add("vip",vip.ToString());
		DataBaseConnectionControl._instance.requestServerMessage(paramsDictionary);
		lastPushTime=currentDateTime;
		
	}
	#region 服务器通信数据库控制
	public static void serverMessageControl(string json){
		// Null or empty json is ignored without any message. A reply that parses but has no "mid"
		// key shows the network error toast instead.
		if(json!=null && json.Length>0){
			debugLog("@#$ DecryptString() json="+json);
			Dictionary<string , JSONNode> dataanalysisresult =JsonManagerHelper.parseStringToDictionary(json);
			if(dataanalysisresult.ContainsKey("mid")){
				JSONNode mid=dataanalysisresult["mid"];
				// mid selects the branch below, and its values match the SERVER_MID_CODE
				// constants. Mids 1 and 4, and any value not listed, do nothing.
				int midint=int.Parse(mid.ToString());
				switch (midint) {
					case 1:{//保存钻石和金币
						break;
					}
					case 2:{//兑换码
						// The reply's msg, when present, is shown as a toast before the result is
						// checked, so failure messages reach the player too.
						JSONNode stat=dataanalysisresult["stat"];
						if(stat!=null){
							JSONNode msg=dataanalysisresult["msg"];
							if(msg!=null){
								pushToast(msg.ToString());
							}
							// Only a stat of 1 grants rewards. The rows of giftlist must carry
							// type, id and num columns, which become parallel arrays for
							// exchangeCode.
							int getResult = int.Parse(stat.ToString());
							if(getResult==1){
								JSONNode gift=dataanalysisresult["giftlist"];
								DataTable giftArray=JsonManagerHelper.parseStringToDataTable(gift.ToString());
								int[] types=new int[giftArray.Rows.Count];
								int[] ids=new int[giftArray.Rows.Count];
								int[] numbers=new int[giftArray.Rows.Count];
								debugLog("@#$ giftArray.count="+giftArray.Rows.Count);
								for (int i = 0; i < giftArray.Rows.Count; i++) {
									DataRow dr=giftArray.Rows[i];
									types[i]=int.Parse(dr["type"].ToString());
									ids[i]=int.Parse(dr["id"].ToString());
									numbers[i]=int.Parse(dr["num"].ToString());
								}
								exchangeCode(types,ids,numbers);
							}
						}
						break;
					}
					case 3:{//初始化游戏时候的请求
						//如果isNeedUpdate的话就刷新
						if(dataanalysisresult.ContainsKey("isNeedUpdate") && 
						   dataanalysisresult["isNeedUpdate"].ToString().Equals("1")){
							JSONNode isNeedUpdate=dataanalysisresult["isNeedUpdate"];
							// The user record is loaded fresh for this restore. vip is saved as
							// soon as it is read, before the diamond and gold amounts are applied.
							UserHelper userHelper= new UserHelper();
							userHelper.initUserMessage();
							if(dataanalysisresult.ContainsKey("vip")){
								JSONNode vipLevel=dataanalysisresult["vip"];
								userHelper.vipLevel=int.Parse(vipLevel.ToString());
								userHelper.saveUserMessage(false);
							}
							if(dataanalysisresult.ContainsKey("diamond")){
								JSONNode diamond=dataanalysisresult["diamond"];
								int tdiamonNumber=int.Parse(diamond.ToString());
								// With the main screen top bar present, the amount goes through
								// its UpDateDiamonLabel call; otherwise it is added to the loaded
								// user record and saved. Gold below follows the same rule.
								if(MainScreenTopDataManager.instance!=null){
									MainScreenTopDataManager.instance.UpDateDiamonLabel(tdiamonNumber,0);
								}else{
									userHelper.diamondsNumber+=tdiamonNumber;
									userHelper.saveUserMessage(false);
								}
							}
							if(dataanalysisresult.ContainsKey("gold")){
								JSONNode gold=dataanalysisresult["gold"];
								int tgoldNumber=int.Parse(gold.ToString());
								if(MainScreenTopDataManager.instance!=null){
									MainScreenTopDataManager.instance.UpDateCoinLabel(tgoldNumber,true);
								}else{
									userHelper.goldNumber+=tgoldNumber;
									userHelper.saveUserMessage(false);
								}
							}
							if(dataanalysisresult.ContainsKey("car")){
								JSONNode car=dataanalysisresult["car"];
								UserCarData.saveAllUserCarMessageFromServer(car.ToString());
							}
						}
						//保存活动数据
						if(dataanalysisresult.ContainsKey("activitylist")){
							// Each activity row needs typeId, isOpen, startDate and endDate.
							// bool.Parse accepts only "true" or "false" in any letter case, and
							// DateTime.Parse uses the current culture.
							JSONNode sevenDayTaskJson=dataanalysisresult["activitylist"];
							DataTable tempDataTable=JsonManagerHelper.parseStringToDataTable(sevenDayTaskJson.ToString());
							int[] typeids=new int[tempDataTable.Rows.Count];
							bool[] isopens=new bool[tempDataTable.Rows.Count];
							string[][] glists=new string[tempDataTable.Rows.Count][];
							DateTime[] beginTimes=new DateTime[tempDataTable.Rows.Count];
							DateTime[] endTimes=new DateTime[tempDataTable.Rows.Count];
							showTableMessage(tempDataTable);
							for (int i = 0; i < tempDataTable.Rows.Count; i++) {
								DataRow tempDataRow=tempDataTable.Rows[i];
								typeids[i]=int.Parse(tempDataRow["typeId"].ToString());
								isopens[i]=bool.Parse(tempDataRow["isOpen"].ToString());
								beginTimes[i]=DateTime.Parse(tempDataRow["startDate"].ToString());
								endTimes[i]=DateTime.Parse(tempDataRow["endDate"].ToString());
								// g1 to g7 fill a seven-slot row. A column absent from the reply
								// leaves its slot null.
								glists[i]=new string[7];
								for (int j = 0; j < 7; j++) {
									string columnName="g"+(j+1);
									if(tempDataTable.Columns.Contains(columnName)){
										glists[i][j]=tempDataRow[columnName].ToString();
									}
								}
							}
							activityMessageControl(typeids,isopens,glists,beginTimes,endTimes);
						}
						// Sign-in data in the start-up reply is handled with isBegin true, which
						// skips reading stat.
						signInControl(dataanalysisresult,true);
						break;
					}
					case 4:{//请求保存车辆信息到服务器
						break;
					}
					case 5:{//签到
						// A mid 5 reply passes isBegin false, so its stat becomes the sign-in
						// result code.
						signInControl(dataanalysisresult,false);
						break;
					}
						//冠军赛相关 start
					case 6:{
						// Mids 6 to 11 hand the whole parsed reply to ServerMidRequestControl,
						// which does the rest.
						ServerMidRequestControl.championShipsControl(dataanalysisresult);

						break;
					}
					case 7:{//上传积分
						ServerMidRequestControl.upLoadeIntegralControl(dataanalysisresult);
						break;
					}
					case 8:{//获取排名
						ServerMidRequestControl.getChampionShipsRankingListControl(dataanalysisresult);
						break;
					}
					case 9:{//领取奖励
						ServerMidRequestControl.receiveChampionShipsRewardControl(dataanalysisresult);
						break;
					}
					case 10:{//积分兑换
						ServerMidRequestControl.useIntegralExchangeControl(dataanalysisresult);
						break;
					}
					case 11:{
						ServerMidRequestControl.getMyPointControl(dataanalysisresult);
						break;
					}
						//End
				}
			}else{
				//网络不好导致报这个错误如何解决
				pushToast(MyLocalization.getMessageByKey("NETWORKERROR",Language.chinese));
			}
		}
		
	}
	public static void signInControl(Dictionary<string , JSONNode> serverMessage,bool isBegin){
		// Does nothing unless signflag is present, and forwards only when both todayIsSign and
		// signnum exist. signType stays 0 for the start-up reply and comes from stat for a mid 5
		// reply. An absent signlist is passed as an empty string.
		if(serverMessage.ContainsKey("signflag")){
			JSONNode signflag=serverMessage["signflag"];
			int signType=0;
			if(!isBegin){
				if(serverMessage.ContainsKey("stat")){
					JSONNode stat=serverMessage["stat"];
					signType=int.Parse(stat.ToString());
				}
			}
			if(serverMessage.ContainsKey("todayIsSign") && serverMessage.ContainsKey("signnum")){
				JSONNode todayIsSign=serverMessage["todayIsSign"];
				JSONNode signnumber=serverMessage["signnum"];
				string signListArrayStr=string.Empty;
				if(serverMessage.ContainsKey("signlist")){
					JSONNode signlist=serverMessage["signlist"];
					signListArrayStr=signlist.ToString();
				}
				SignInControl.serverMessageControl(signListArrayStr,int.Parse(signflag.ToString()), signType
				                                   , int.Parse(signnumber.ToString()), bool.Parse(todayIsSign.ToString())
				                                   , isBegin);
			}
		}
	}
	
	public static void activityMessageControl(int[] typeids,bool[] isOpnes,string[][] gList,DateTime[] beginTime,DateTime[] endTime){
		// Cleared first so the welcome popup appears only when this list contains an open type 15.
		isPopup=false;
		for (int i = 0 ; i< typeids.Length; i++) {
			// Type ids match the SERVER_ACTIVITY_TYPEID constants, and types not listed are
			// ignored. When a type appears twice, the later row's values win.
			switch (typeids[i]) {
				case 15:{
					//welcomePage是否立马弹出狂送钻石界面
					isPopup=isOpnes[i];
					break;
				}
				case 18:{
					//shopIndex商城排序规则
					int[] orderlist=paresStringArrayToIntArray(gList[i][0]);
					ShopData.sortAllShopDataList(orderlist);
					break;
				}
				case 19:{//微信是否开启
					isShowScialButton=isOpnes[i];
					if(MainScreenTopButtonManager.instance!=null &&
					   MainScreenTopButtonManager.instance.chatButton!=null){
						MainScreenTopButtonManager.instance.chatButton.gameObject.SetActive(isShowScialButton);
					}
					break;
				}
				case 20:{//送礼活动土豪版礼包开启
					ParamsUtil.gift_Set_TuHaoIsCanShow(isOpnes[i]);
					break;
				}
				case 21:{//送礼活动豪华版礼包开启
					ParamsUtil.gift_Set_HaoHuIsCanShow(isOpnes[i]);
					break;
				}
				case 22:{//送礼活动部件版礼包开启
					ParamsUtil.gift_Set_BuJianIsCanShow(isOpnes[i]);
					break;
				}
				case 23:{//七日任务活动礼包
					// g2 must hold an integer. The flag passed second is true only when g1 equals
					// "1", and the dates come from the row's startDate and endDate.
					SevenDayServerData.setSevenDayServerDataMessage(int.Parse(gList[i][1]),gList[i][0]!=null&&gList[i][0].Equals("1"),isOpnes[i],beginTime[i],endTime[i]);
					break;
				}
				case 24:{//充值活动是否开启
					ParamsUtil.rechargeActivity_Set_IsShow(isOpnes[i]);
					break;
				}
				case 25:{//冠军赛不同步活动
					ParamsUtil.championshipsActivity_Set_State(isOpnes[i]);
					break;
				}
				case 26:{//排行榜活动
					// The ranking window is stored even when isOpen is false; only the state flag
					// follows isOpen.
					RankingData.beginTime=beginTime[i];
					RankingData.endTime=endTime[i];
					ParamsUtil.championshipsRankListActivity_Set_State(isOpnes[i]);
					break;
				}
				case 27:{//首充双倍活动
					ParamsUtil.firstChargeDoubled_Set_State(isOpnes[i]);
					break;
				}
				case 28:{//是否支付失败弹出第三方充值界面
					ParamsUtil.isPayFailedPushOtherPaySDKActivity_Set_State(isOpnes[i]);
					break;
				}
				case 29:{//送礼活动特惠版礼包开启
					ParamsUtil.gift_Set_TeHuiIsCanShow(isOpnes[i]);
					break;
				}
				case 30:{
					//是否显示公告板
					ParamsUtil.set_ShowNotictButton_State(isOpnes[i]);
					break;
				}
				case 31:{
					ParamsUtil.set_PushNoticeView_State(isOpnes[i]);
					break;
				}
			}
		}
	}
	#region exchangeCode receiveServerMessage
	/// <summary>
	/// The arrays are parallel: types[i], ids[i] and numbers[i] describe one gift, so ids and
	/// numbers must be at least as long as types. Type 0 covers currency and experience, 1 a car, 2
	/// a part and 3 a component, matching the EXCHANGE_CODE constants; other types add nothing.
	/// </summary>
	public static void exchangeCode(int[] types,int[] ids,int[] numbers){
		StringBuilder showMessage=new StringBuilder();
		showMessage.Append("成功兑换：\n");
		List<ExchangeDataMessage> exchangeDataMessageList=new List<ExchangeDataMessage>();
		for (int i = 0; i < types.Length; i++) {
			int type=types[i];
			int id=ids[i];
			int num=numbers[i];
			string tempString=string.Empty;
			switch (type) {
				case 0:
					tempString=exchangeGolidDiamon(id,num,exchangeDataMessageList);
					break;
				case 1:
					tempString=exchangeCar(id,exchangeDataMessageList);
					break;
				case 2:
					tempString=exchangePart(id,num,exchangeDataMessageList);
					break;
				case 3:
					tempString=exchangeComponent(id,num,exchangeDataMessageList);
					break;
			}
			// Empty results, such as an unknown currency id or a car not found, are left out of
			// the summary text.
			if(tempString.Length>0){
				showMessage.Append(tempString);
				showMessage.Append("\n");
			}
			
		}
		// The summary text only goes to debugLog. GeneralUtil.PreferFrame receives the
		// ExchangeDataMessage list built by the helpers.
		debugLog(showMessage.ToString());
		GeneralUtil.PreferFrame(exchangeDataMessageList,1);
	}
	
	/// <summary>
	/// Loads the user record fresh on each call. Ids match the constants: 100002 diamonds, 100003
	/// gold, 110000 as VIPID and 100008 experience; an unknown id changes nothing and returns an
	/// empty string. The first ExchangeDataMessage argument tags the kind: 0 diamonds, 1 gold, 3
	/// recharge and 6 experience, while 2, 4 and 5 are used for cars, components and parts.
	/// </summary>
	public static string exchangeGolidDiamon (int id,int number,List<ExchangeDataMessage> exchangeDataMessageList){
		UserHelper userHelper= new UserHelper();
		userHelper.initUserMessage();
		string result=string.Empty;
		switch (id) {
			//钻石
			case 100002:{
				if(MainScreenTopDataManager.instance!=null){
					MainScreenTopDataManager.instance.UpDateDiamonLabel(number,0);
				}else{
					userHelper.diamondsNumber+=number;
					userHelper.saveUserMessage(true);
				}
				result=MyLocalization.getMessageByKey("DIAMON_NAME",Language.chinese)+"x"+number;
				exchangeDataMessageList.Add(new ExchangeDataMessage(0,result,id));
				break;
			}
				//金币
			case 100003:{
				if(MainScreenTopDataManager.instance!=null){
					MainScreenTopDataManager.instance.UpDateCoinLabel(number,true);
				}else{
					userHelper.goldNumber+=number;
					userHelper.saveUserMessage(true);
				}
				result=MyLocalization.getMessageByKey("GOLD_NAME",Language.chinese)+"x"+number;
				exchangeDataMessageList.Add(new ExchangeDataMessage(1,result,id));
				break;
			}
				//兑换充值
			case 110000:{
				// rechargeMoney grows by number times 100, so a code worth 6 adds 600.
				userHelper.rechargeMoney+=number*100;
				userHelper.saveUserMessage(true);
				result=MyLocalization.getMessageByKey("RECHARGE_NAME",Language.chinese)+"x"+number;
				exchangeDataMessageList.Add(new ExchangeDataMessage(3,result,id));
				break;
			}
				//经验
			case 100008:{
				userHelper.currentExp+=number;
				userHelper.saveUserMessage(true);
				result=MyLocalization.getMessageByKey("EXP_ADD",Language.chinese)+"x"+number;
				exchangeDataMessageList.Add(new ExchangeDataMessage(6,result,id));
				if(MainScreenTopDataManager.instance!=null){
					// The top bar gets the new experience total, not the amount added, because
					// currentExp has already been updated and saved.
					MainScreenTopDataManager.instance.UpDatePlayerCurrentExp(userHelper.currentExp);
				}
				break;
			}
				
		}
		return result;
	}
	public static string exchangeCar(int id,List<ExchangeDataMessage> exchangeDataMessageList){
		// The car is looked up by its id as a string. A car that is not found returns an empty
		// string and adds nothing to the list.
		UserCarData userCarData=UserCarData.getUserCarDataById(id+string.Empty);
		string result=string.Empty;
		if(userCarData!=null){
			result=userCarData.getCarDataMessage().carShowName+MyLocalization.getMessageByKey("GET_CAR_EXCHANGE",Language.chinese);
			// Only a locked car is unlocked, saved and redrawn in the car selector. An already
			// unlocked car is still listed with the same message.
			if(userCarData.isLocked){
				userCarData.isLocked=false;
				userCarData.saveUserCarDataMessage();
				if(MainScreenSelectCar.instance!=null){
					MainScreenSelectCar.instance.SetCarIsLock();
				}
			}
			exchangeDataMessageList.Add(new ExchangeDataMessage(2,result,id));
		}
		return result;
	}
	public static string exchangeComponent(int id,int number,List<ExchangeDataMessage> exchangeDataMessageList){
		// The id must exist among the base components, because the result is used without a null
		// check. The part version below has the same requirement.
		ComponentData baseComponentData=ComponentData.getBaseComponentDataById(id);
		ComponentData.addComponentMessage(baseComponentData,number,false);
		if(MainScreenPartHouseManager.instance!=null){
			MainScreenPartHouseManager.instance.ShowHouseSlot();
		}
		string result=baseComponentData.componentName+"x"+number;
		exchangeDataMessageList.Add(new ExchangeDataMessage(4,result,id));
		return result;
	}
	public static string exchangePart(int id,int number,List<ExchangeDataMessage> exchangeDataMessageList){
		string result=string.Empty;
		PartData basePartData=PartData.getBasePartDataById(id);
		PartData.addPartDataMessage(basePartData,number,false);
		result=basePartData.partName+"x"+number;
		if(MainScreenPartHouseManager.instance!=null){
			MainScreenPartHouseManager.instance.ShowHouseSlot();
		}
		exchangeDataMessageList.Add(new ExchangeDataMessage(5,result,id));
		return result;
	}
	/// <summary>
	/// Grants one reward by id and returns a list with at most one entry, showing a toast for each
	/// grant. Gold, diamonds and experience have fixed ids. Any other id is tried as a component,
	/// then a part, then a car by base id, and an id that matches none of them is paid out as gold.
	/// </summary>
	public static List<ExchangeDataMessage> saveMessageById(int id,int number){
		List<ExchangeDataMessage> exchangeDataMessageList=new List<ExchangeDataMessage>();
		UserHelper userHelper= new UserHelper();
		userHelper.initUserMessage();
		switch (id) {
				//金币
			case 100003:{
				exchangeDataMessageList.Add(new ExchangeDataMessage(1,MyLocalization.getMessageByKey("GOLD_NAME",Language.chinese)+"x"+number,id));
				if(MainScreenTopDataManager.instance!=null){
					MainScreenTopDataManager.instance.UpDateCoinLabel(number,true);
				}else{
					userHelper.goldNumber+=number;
					userHelper.saveUserMessage(true);
				}
				pushToast("成功得到"+number+"金币");
				break;
			}
				//钻石
			case 100002:{
				exchangeDataMessageList.Add(new ExchangeDataMessage(0,MyLocalization.getMessageByKey("DIAMON_NAME",Language.chinese)+"x"+number,id));
				if(MainScreenTopDataManager.instance!=null){
					MainScreenTopDataManager.instance.UpDateDiamonLabel(number,0);
				}else{
					userHelper.diamondsNumber+=number;
					userHelper.saveUserMessage(true);
				}
				pushToast("成功得到"+number+"钻石");
				break;
			}
				//经验
			case 100008:{
				exchangeDataMessageList.Add(new ExchangeDataMessage(6,MyLocalization.getMessageByKey("CARTEAMLEVEL",Language.chinese)+"x"+number,id));
				userHelper.currentExp+=number;
				userHelper.saveUserMessage(false);
				if(MainScreenTopDataManager.instance!=null){
					MainScreenTopDataManager.instance.UpDatePlayerCurrentExp(userHelper.currentExp);
				}
				pushToast("成功得到"+number+"经验");
				break;
			}
			default:{
				ComponentData comdata=ComponentData.getBaseComponentDataById(id);
				if(comdata!=null){
					exchangeDataMessageList.Add(new ExchangeDataMessage(4,comdata.componentName+"x"+number,id));
					ComponentData.addComponentMessage(comdata,number,false);
					pushToast("成功得到"+number+"个"+comdata.componentName);
				}else{
					PartData partdata=PartData.getBasePartDataById(id);
					if(partdata!=null){
						exchangeDataMessageList.Add(new ExchangeDataMessage(5,partdata.partName+"x"+number,id));
						PartData.addPartDataMessage(partdata,number,false);
						pushToast("成功得到"+number+"个"+partdata.partName);
					}else{
						UserCarData carData=UserCarData.getUserCarDataByBaseId(id);
						if(carData!=null){
							// A car that is already unlocked adds nothing, shows no toast and
							// leaves the list empty.
							if(carData.isLocked){
								carData.isLocked=false;
								carData.saveUserCarDataMessage();
								if(MainScreenSelectCar.instance!=null){
									MainScreenSelectCar.instance.SetCarIsLock();
								}
								exchangeDataMessageList.Add(new ExchangeDataMessage(2,carData.getCarDataMessage().carShowName+MyLocalization.getMessageByKey("GET_CAR_EXCHANGE",Language.chinese),id));
								pushToast("成功解锁一辆"+carData.getCarDataMessage().carShowName);
							}
						}else{
							//金币
							exchangeDataMessageList.Add(new ExchangeDataMessage(1,MyLocalization.getMessageByKey("GOLD_NAME",Language.chinese)+"x"+number,id));
							if(MainScreenTopDataManager.instance!=null){
								MainScreenTopDataManager.instance.UpDateCoinLabel(number,true);
							}else{
								userHelper.goldNumber+=number;
								userHelper.saveUserMessage(true);
							}
							pushToast("成功得到"+number+"金币");
							debugLog("@#$ 签到id="+id+"不知道是什么东西");
						}
					}
				}
				break;
			}
				
		}
		return exchangeDataMessageList;
	}

	public static string getMessageNameById(int id){
		// Starts from the gold text, so unknown ids also read as gold. A component name is
		// preferred over a part name when both lookups could match.
		string result="金币";
		switch (id) {
				//金币
			case 100003:{
				result="金币";
				break;
			}
				//钻石
			case 100002:{
				result="钻石";
				break;
			}
				//经验
			case 100008:{
				result="经验";
				break;
			}
			default:{
				ComponentData comdata=ComponentData.getBaseComponentDataById(id);
				if(comdata!=null){
					result=comdata.componentName;
				}else{
					PartData partdata=PartData.getBasePartDataById(id);
					if(partdata!=null){
						result=partdata.partName;
					}else{
						debugLog("@#$ 签到id="+id+"不知道是什么东西");
					}
				}
				break;
			}
				
		}
		return result;
	}
	public static SignType getMessageTypeById(int id){
		// Starts at Coid, so unknown ids count as gold. The same holds for component types outside
		// 0 to 3 and part types outside 1 to 9.
		SignType typetemp=ToolsUtil.SignType.Coid;
		switch (id) {
				//金币
			case 100003:{
				typetemp=ToolsUtil.SignType.Coid;
				break;
			}
				//钻石
			case 100002:{
				typetemp=ToolsUtil.SignType.Diamonid;
				break;
			}
				//经验
			case 100008:{
				typetemp=ToolsUtil.SignType.Exp;
				break;
			}
			default:{
				ComponentData comdata=ComponentData.getBaseComponentDataById(id);
				if(comdata!=null){
					switch (comdata.componentType) {
						case 0:{
							typetemp=ToolsUtil.SignType.Component_0;
							break;
						}
						case 1:{
							typetemp=ToolsUtil.SignType.Component_1;
							break;
						}
						case 2:{
							typetemp=ToolsUtil.SignType.Component_2;
							break;
						}
						case 3:{
							typetemp=ToolsUtil.SignType.Component_3;
							break;
						}
					}
				}else{
					PartData partdata=PartData.getBasePartDataById(id);
					if(partdata!=null){
						switch (partdata.partType) {
							case 1:{
								typetemp=ToolsUtil.SignType.Part_1;
								break;
							}
							case 2:{
								typetemp=ToolsUtil.SignType.Part_2;
								break;
							}
							case 3:{
								typetemp=ToolsUtil.SignType.Part_3;
								break;
							}
							case 4:{
								typetemp=ToolsUtil.SignType.Part_4;
								break;
							}
							case 5:{
								typetemp=ToolsUtil.SignType.Part_5;
								break;
							}
							case 6:{
								typetemp=ToolsUtil.SignType.Part_6;
								break;
							}
							case 7:{
								typetemp=ToolsUtil.SignType.Part_7;
								break;
							}
							case 8:{
								typetemp=ToolsUtil.SignType.Part_8;
								break;
							}
							case 9:{
								typetemp=ToolsUtil.SignType.Part_9;
								break;
							}
						}
					}else{
						debugLog("@#$ 签到id="+id+"不知道是什么东西");
					}
				}
				break;
			}
				
		}
		return typetemp;
	}
		
	#endregion

	#endregion
	/// <summary>
	/// 获取数据库名
	/// </summary>
	/// <returns>The names.</returns>
	public static string[][] getAllTableNames(){
		// Returns two parallel arrays of 17 entries: result[0][i] is the display name and
		// result[1][i] the table name for the same i. Both lists must keep the same order and
		// length. The VIP entry uses TABLE_NAME_VIP as its display name too.
		string[][] result=new string[2][];
		string[] chinaNames=new string[]{"零件","部件","任务","基础关卡","专家关卡","新车","赛道警车","运货码头","赛道","用户","版本","车队等级","商城","七日任务","积分商城",TABLE_NAME_VIP,"仓库等级礼包"};
		string[] englishNames=new string[]{TABLE_NAME_PART,TABLE_NAME_COMPONENT,missionTableName,LEVEL_DATA_TABLE_NAME,TABLE_NAME_EXPERTCARRER,TABLE_NAME_CAR,TABLE_NAME_TRACK_POLICECAR,TABLE_NAME_CONTAINER,TABLE_NAME_TRACK,TABLE_NAME_USER,TABLE_NAME_VERSION,TABLE_NAME_CARTEAMGRADENEEDNUMBER,TABLE_NAME_SHOPPING,TABLE_NAME_SEVENDAYMISSION,TABLE_NAME_INTEGRATIONMALL,TABLE_NAME_VIP,TABLE_NAME_LEVELPACKAGE};
		result[0]=chinaNames;
		result[1]=englishNames;
		return result;
	}
	public static string getEnglishTableNameByChinaName(string chinaName){
		string[][] names=getAllTableNames();
		string[] chinaNames=names[0];
		 string[] englishNames=names[1];
		for (int i = 0; i < chinaNames.Length; i++) {
			// Matches the display name exactly and with case. An unmatched name, including a table
			// name passed in directly, is returned unchanged.
			if(chinaNames[i].Equals(chinaName)){
				return englishNames[i];
			}
		}
		return chinaName;
	}
	
	#endregion





	public const int LEVEL_PAIWEISAI = 1;//普通
	public const int LEVEL_JISHISAI = 2;//计时
	public const int LEVEL_ZHUIJISAI = 3;//追击
	public const int LEVEL_TAOTAISAI = 4;//掏抬赛


	/// <summary>
	/// These groups reuse small numbers: 1 to 3 here and 0 to 2 below, overlapping the race modes
	/// above. A value only has meaning together with the field it is stored in.
	/// </summary>
	public const int LEVEL_SHANGJIN = 1;//赏金
	public const int LEVEL_GHOST = 2;//幽灵
	public const int LEVEL_POLICE = 3;//警察

	public const int LEVEL_PRO_WINERISKING = 0;
	public const int LEVEL_PRO_OVERLOAD = 1;
	public const int LEVEL_PRO_GHOST = 2;


	/// <summary>
	/// Map names kept as plain strings, so each must match its target name character for character.
	/// </summary>
	public const string MAPLIANYOUCHANG = "GameIn_Map1_LianYouChang";//连油场
	public const string MAPHUANGYUAN = "GameIn_Map2_HuangYuan";//荒原
	public const string MAPKUANGYEDUSHI = "GameIn_Map3_KuangYeDuShi";//矿野都市
	public const string MAPBALI = "GameIn_Map4_BaLi";//巴黎
	public const string MAPZHONGGUOFENG = "GameIn_Map5_ZhongGuoFeng";//中国风
	public const string MAPTAIHU = "GameIn_Map6_TaiHu";//太湖

	#region start 新属性添加

	/// <summary>
	/// 三个关卡赛事类
	/// </summary>
	public const int LEVEL_Type_Career = 0;
	public const int LEVEL_Type_DayInvite = 1;
	public const int LEVEL_Type_WorldChamion = 2;
	public const int LEVEL_Type_LimitChallenge = 3;


	/// <summary>
	/// Level progress states, kept apart from the level type values above although both start at 0.
	/// </summary>
	public const int LEVEL_IsLock = 0;//这个关卡已经锁了
	public const int LEVEL_Passed = 1;
	public const int LEVEL_Passing = 2;//比赛进行中

	#endregion
		
	#region 货币种类数据统一定义
	/// <summary>
	/// 货币种类数据统一定义
	/// </summary>
	public const int TOKENCOINID = 100003;//游戏币id
	/// <summary>
	/// The literal ids 100002, 100003, 100008 and 110000 in the exchange and sign-in switches above
	/// equal TOKENDIAMONID, TOKENCOINID, TOKENEXPID and VIPID.
	/// </summary>
	public const int TOKENDIAMONID = 100002;//钻石id
	public const int TOKENMONTHCARDID = 100009;//通行证Id
	public const int TOKENEXPID = 100008;//经验
	public const int TOKENRMBID = 100001;//人民币
	public const int VIPID = 110000;//VIP
	#endregion

	#region 数据库统一数据
	/// <summary>
	/// getAllTableNames pairs these table names with display names. DATABASE_USER is also the name
	/// passed to getMD5KeyString, which ignores it.
	/// </summary>
	public const string TABLE_NAME_PART = "PartDataTable";//零件数据表格
	public const string TABLE_NAME_COMPONENT = "ComponentDataTable";//部件数据表格
	public const string DATABASE_COMMON="database.db";//数据库名
	public const string TABLE_NAME_LEVELPACKAGE="levelpackageTable";//礼包数据表格
	public const string DATABASE_USER="userdatabase.db";//用户数据库名
	public const string missionTableName="MissionDataTable";
	public const string LEVEL_DATA_TABLE_NAME="CommonLevelDataTable";//关卡数据表格
	public const string TABLE_NAME_EXPERTCARRER="ExpertLevelDataTable";
	public const string TABLE_NAME_CAR="CarDataTable";//新车数据表格
	public const string TABLE_NAME_TRACK_POLICECAR="PoliceCarDataTable";//赛道警车数据表格
	public const string TABLE_NAME_CONTAINER="ContainerDataTable";//运货码头数据表格
	public const string TABLE_NAME_TRACK="TrackDataTable";//赛道数据表格
	public const string TABLE_NAME_USER="UserDataTable" ;//用户数据表格
	public const string TABLE_NAME_VERSION="VersionDataTable";//版本数据表格
	public const string TABLE_NAME_CARTEAMGRADENEEDNUMBER="CarTeamLevelDataTable";//车队等级数据表格
	public const string TABLE_NAME_SHOPPING="ShopDataTable";//商城数据表格
	public const string TABLE_NAME_VIP="VIP";//应用于判断VIP当前等级需要的金币数表格
	public const string TABLE_NAME_SEVENDAYMISSION="SevenDayMissionDataTable";//新手 7日任务表
	public const string TABLE_NAME_INTEGRATIONMALL="IntegrationMallDataTable";//积分商城表
	#endregion
	//数据库的md5的MD5KEYCODENAME
	public const string MD5KEYCODENAME="MD5KEYCODENAME";
	//数据库加密的私钥
	public const string DATABASECODEKEY="J???{T??";
		
	#region Start 游戏中小车的z，x坐标
	public const float AROUND_EULER = 8f;
	#endregion
		
	/// <summary>
	/// 兑换码兑换掉的东西的类型
	/// </summary>
	public const int EXCHANGE_CODE_0_GOLDDIAMON = 0;
	/// <summary>
	/// These match the type numbers switched on in exchangeCode: 0 currency, 1 car, 2 part, 3
	/// component.
	/// </summary>
	public const int EXCHANGE_CODE_1_CAR = 1;
	public const int EXCHANGE_CODE_2_PART = 2;
	public const int EXCHANGE_CODE_3_COMPONENT = 3;
	
	/// <summary>
	/// mid values for requests and replies. serverMessageControl acts on 2, 3 and 5 to 11, while a
	/// reply with mid 12 matches no case there.
	/// </summary>
	public const int SERVER_MID_CODE_EXCHANGE_2 = 2;
	public const int SERVER_MID_CODE_GAMEINIT_3 = 3;
	public const int SERVER_MID_CODE_CARMESSAGE_4 = 4;
	public const int SERVER_MID_CODE_SIGNIN_5 = 5;
	public const int SERVER_MID_CODE_CHAMPIONSHIPS_6 = 6;
	public const int SERVER_MID_CODE_UPLOADINTEGRAL_7 = 7;
	public const int SERVER_MID_CODE_CHAMPIONSHIPSLIST_8 = 8;
	public const int SERVER_MID_CODE_GETCHAMPIONSHIPREWARD_9 = 9;
	public const int SERVER_MID_CODE_INTEGRALEXCHANGE_10 = 10;
	public const int SERVER_MID_CODE_MYPOINT_11 = 11;
	public const int SERVER_MID_CODE_UPDATE_NICAKNAME_12 = 12;

	//活动类型id
	public const int SERVER_ACTIVITY_TYPEID_15 = 15;//弹出界面是否弹送钻石界面
	/// <summary>
	/// Each value here is a case in activityMessageControl; a new activity type needs both a
	/// constant and a case there to have any effect.
	/// </summary>
	public const int SERVER_ACTIVITY_TYPEID_18 = 18;//商城排序活动 
	public const int SERVER_ACTIVITY_TYPEID_19 = 19;//微信活动
	public const int SERVER_ACTIVITY_TYPEID_20 = 20;//送礼活动土豪版礼包开启
	public const int SERVER_ACTIVITY_TYPEID_21 = 21;//送礼活动豪华版礼包开启
	public const int SERVER_ACTIVITY_TYPEID_22 = 22;//送礼活动部件版礼包开启
	public const int SERVER_ACTIVITY_TYPEID_23 = 23;//新手七日任务开启
	public const int SERVER_ACTIVITY_TYPEID_24 = 24;//充值活动是否开启
	public const int SERVER_ACTIVITY_TYPEID_25 = 25;//冠军赛活动
	public const int SERVER_ACTIVITY_TYPEID_26 = 26;//排行榜活动
	public const int SERVER_ACTIVITY_TYPEID_27 = 27;//首充双倍活动
	public const int SERVER_ACTIVITY_TYPEID_28 = 28;//是否支付失败弹出第三方充值界面
	public const int SERVER_ACTIVITY_TYPEID_29 = 29;//送礼活动特惠版礼包开启
	public const int SERVER_ACTIVITY_TYPEID_30 = 30;//是否显示公告板
	public const int SERVER_ACTIVITY_TYPEID_31 = 31;//公告板活动汉字活动

}
