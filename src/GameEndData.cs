/*
 * Holds end-of-race results. Each constructor fills only the fields for one kind of result: rank,
 * checkpoint progress with time left, rank with health, or knockout counts with time left. Fields
 * a constructor does not set keep their default of zero.
 */
using System;

public class GameEndData
{
	//排名
	public Int32 carRank;
	//排名总数
	public Int32 carTotalRank;
	//时间剩余
	public float timeRest;
	//路点总数（大奖赛需要统计）
	public float checkPtCnt;
	//路点读取的位置(大奖赛需要统计)
	public float nCurrentCheckPt;
	//健康剩余
	public float fHP;
	//最低击破数
	public int nMinCnt;
	//当前击破次数
	public int nCurCnt;
	//击破模式剩余时间
	public float koTimeRest;
	
	//计算排名
	public GameEndData(int _rank, int _carTotalRank)
	{
		carRank = _rank;
		carTotalRank = _carTotalRank;
	}
	
	//大奖赛计算路点和时间
	public GameEndData(float _timeRest, int _checkPtCnt, int _nCurrentCheckPt)
	{
		timeRest = _timeRest;
		// The int checkpoint counts are stored in float fields.
		checkPtCnt = _checkPtCnt;
		nCurrentCheckPt = _nCurrentCheckPt;
	}
	
	//计算车的健康值
	public GameEndData(int _rank,float _fHP)
	{
		carRank = _rank;
		fHP = _fHP;
	}
	
	//计算敌人数和时间
	public GameEndData(int nMinDestroyCnt,int nCurrentKOCnt,float fTimeRest)
	{
		nMinCnt = nMinDestroyCnt;
		nCurCnt = nCurrentKOCnt;
		koTimeRest = fTimeRest;
	}
}
