/*
 * Counts frames over windows of at least one second and writes "FPS:" plus that rate, "@", and the
 * physics step rate to the attached UILabel.
 */
using UnityEngine;
using System.Text;
using System;

public class Fps : MonoBehaviour
{

    private static long mLastFps = 0;
	
	private long mFrameCount = 0;
	
	private long mLastFrameTime = 0;
	
	private int m_nFixedFps = 0;

	#region internal functions
	void Start ()
    {
	
	}

	void Update ()
    {
	    mFrameCount++;
		
		long nCurMillSec = TickToMilliSec(DateTime.Now.Ticks);
		// The first frame only sets the baseline, so the first window is not measured from time
		// zero.
		if ( 0 == mLastFrameTime )
		{
   			mLastFrameTime = TickToMilliSec(DateTime.Now.Ticks);
  		}
		
  		if ( nCurMillSec - mLastFrameTime >= 1000 )
		{
   			// Example: 55 frames over 1100 ms gives 55 / 1.1 = 50.
   			long nSec =  (long)(mFrameCount*1.0f/((nCurMillSec-mLastFrameTime)/1000.0f));
   			mLastFps = nSec;
   			mFrameCount = 0;
   			mLastFrameTime = nCurMillSec;
   			StringBuilder strFps = new System.Text.StringBuilder( mLastFps.ToString());
   			strFps.Insert(0, "FPS:");
			strFps.Append("@");
			strFps.Append(m_nFixedFps);
   			gameObject.GetComponent<UILabel>().text = strFps.ToString();
 		}
	}
	
	void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime is the fixed timestep, so 0.02 s gives 50.
		m_nFixedFps = (int)(1.0f/Time.deltaTime);
	}
   
   	public static long TickToMilliSec(long tick)
	{
	    // DateTime ticks are 100 ns, so there are 10,000 per millisecond.
	    return tick/10000;
	}
	#endregion
}
