using UnityEngine;

/// <summary>
/// Values 11 and up are a separate block, so they never collide with the real account types below
/// them.
/// </summary>
public enum AccountType{
	
	
	//匿名用户
	ANONYMOUS = 0,
	// 注册用户
	REGISTERED,
	//新浪微博
	SINA_WEIBO,
	//腾讯QQ
	QQ,
	//腾讯微博
	QQ_WEIBO,
	//91用户
	ND91,
		
		
	//研发-测试使用-begin
	TYPE1 = 11,
	TYPE2,
	TYPE3,
	TYPE4,
	TYPE5,
	TYPE6,
	TYPE7,
	TYPE8,
	TYPE9,
	TYPE10,
	//研发-测试使用-end	
}
