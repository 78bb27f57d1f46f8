using UnityEngine;

/// <summary>
/// UNKNOW is 0, so the default value of an unset field reads as unknown.
/// </summary>
public enum Gender{

	/**未知*/
	UNKNOW = 0,
	/**男*/
	MALE,
	/**女*/
	FEMALE
}
