/*
 * Static helpers: NumberDivider splits a non-negative int into decimal digits in a caller-supplied
 * array, RightShift rotates an array in place, and the calcPerpendicular family places points
 * beside the midpoint of segment vA–vB. Each perpendicular method adds to that midpoint the
 * normalized cross product of the heading with +Y or −Y, scaled by fxDst. Callers must size the
 * output arrays.
 */
using UnityEngine;

public class CommAlg   
{
	
    
	#region NUMBERS
    public class NumberDivider
    {
		
		#region Implementation

		/// <summary>
		/// Recursing on n/10 before writing n%10 stores the most significant digit first, and
		/// nIndex ends as the digit count. An n of zero or below writes nothing.
		/// </summary>
		protected static void divideNumber(int n, int[] pOutput, ref int nIndex)
        {
            if(n > 0)
            {
                divideNumber(n / 10, pOutput, ref nIndex);
                pOutput[nIndex++] = n % 10;
            }
        }
        /// <summary>
        /// Decrementing before each write puts the most significant digit at the highest index, so
        /// the digits run backwards from the end.
        /// </summary>
        protected static void divideNumberR(int n, int[] pOutput, ref int nIndex)
        {
            if(n > 0)
            {
                divideNumberR(n / 10, pOutput, ref nIndex);
                pOutput[--nIndex] = n % 10;
            }
        }
        
        /// <summary>
        /// Example: 305 into length 5 gives [3,0,5,0,0] and returns 3. Zero or negative n returns 0
        /// with the array cleared. More digits than slots throws IndexOutOfRangeException.
        /// </summary>
        public static int Divide_LAlign(int n, int[] pOutput)
        {
            int nIndex = 0;
            divideNumber(n, pOutput, ref nIndex);
            System.Array.Clear(pOutput, nIndex, pOutput.Length - nIndex);
            return nIndex;
        }
        /// <summary>
        /// Example: 305 into length 5 first writes [_,_,5,0,3] with nIndex 2, and clearing and
        /// reversing give [0,0,3,0,5]. It returns the start index of the first digit, not the
        /// count.
        /// </summary>
        public static int Divide_RAlign(int n, int[] pOutput)
        {
            int nIndex = pOutput.Length;
            divideNumberR(n, pOutput, ref nIndex);
            System.Array.Clear(pOutput, 0, nIndex);
            System.Array.Reverse(pOutput, nIndex, pOutput.Length - nIndex);
            return nIndex;
        }
		
		#endregion
        
		
        
    }
	#endregion
	
	#region SHIFT
	/// <summary>
	/// Swaps elements from both ends inward over the inclusive range b..e. Nothing happens when b
	/// &gt;= e.
	/// </summary>
	protected static void Reverse<T>(ref T[] arr, int b, int e)
    {
        for (; b < e; ++b, --e)
        {
            T tmp = arr[e];
            arr[e] = arr[b];
            arr[b] = tmp;
        }
    }
	/// <summary>
	/// Three reversals rotate right by k. Example: [1,2,3,4,5] with k=2 becomes [3,2,1,4,5], then
	/// [3,2,1,5,4], then [4,5,1,2,3].
	/// </summary>
	public static void RightShift<T>(ref T[] arr, int k)
    {
        int n = arr.Length;
        // Wraps shifts longer than the array. An empty array throws DivideByZeroException here.
        k %= n;
        Reverse(ref arr, 0, n - k - 1);
        Reverse(ref arr, n - k, n - 1);
        Reverse(ref arr, 0, n - 1);
    }
	#endregion
	
	#region CROSS LINE
	public static void calcPerpendicular1(Vector3 vA, Vector3 vB, float fxDst, out Vector3 vResult)
    {

        Vector3 vUp = Vector3.zero;

        // Flipping the up vector negates the cross product, so a negative fxDst lands the same
        // distance away on the opposite side.
        if(fxDst < 0)
        {
            fxDst = -fxDst;
            vUp.Set(0, -1, 0);
        }
        else
        {
            vUp.Set(0, 1, 0);
        }
        


        Vector3 vHeading = vB;
        vHeading -= vA;

        Vector3 vDelta = vHeading;
        vDelta *= 0.5f;

        Vector3 vMiddle = vA;
        vMiddle += vDelta;

        // Cross(h, +Y) is (-h.z, 0, h.x), horizontal whatever the heading's height. Example:
        // vA=(0,0,0), vB=(0,0,4), fxDst=2 gives (-2,0,2). A zero or vertical heading normalizes to
        // zero, leaving the midpoint.
        Vector3 vPerpendicular = Vector3.Cross(vHeading, vUp); //vA,vB의 직선에서 바닥으로 향하는 직선의 단위벡터 구하기: right*up=outward...
        vPerpendicular.Normalize();        
        vResult = vMiddle + vPerpendicular * fxDst;
}

	/// <summary>
	/// Index 0 uses +Y and index 1 uses −Y, mirroring each other across the midpoint, so vResult
	/// needs two slots.
	/// </summary>
	public static void calcPerpendicular2(Vector3 vA, Vector3 vB, float fxDst, Vector3[] vResult)
    {
        Vector3 vUp = Vector3.zero;

        Vector3 vHeading = vB - vA;//vA to vB 의 구간.
        Vector3 vDelta = vHeading * 0.5f;
        Vector3 vMiddle = vA + vDelta;

        vUp.Set(0, 1, 0);//psuedo up vector - 의사 up vector        
        Vector3 vPerpendicular  = Vector3.Cross(vHeading, vUp);//vA,vB의 직선에서 바닥으로 향하는 직선의 단위벡터 구하기: right*up=outward...
        vPerpendicular.Normalize();
        vResult[0] = vMiddle + vPerpendicular * fxDst; 



        vUp.Set(0, -1, 0);
        vPerpendicular = Vector3.Cross(vHeading, vUp);
        vPerpendicular.Normalize();
        vResult[1] = vMiddle + vPerpendicular * fxDst; 
    }
    /// <summary>
    /// Gives only the −Y point, equal to calcPerpendicular2's vResult[1].
    /// </summary>
    public static void calcPerpendicular2L(Vector3 vA, Vector3 vB, float fxDst, out Vector3 left)
    {
        Vector3 vUp = Vector3.zero;

        Vector3 vHeading = vB - vA;//vA to vB 의 구간.
        Vector3 vDelta = vHeading * 0.5f;
        Vector3 vMiddle = vA + vDelta;

        vUp.Set(0, -1, 0);//left
        Vector3 vPerpendicular = Vector3.Cross(vHeading, vUp);//vA,vB의 직선에서 바닥으로 향하는 직선의 단위벡터 구하기: right*up=outward...
        vPerpendicular.Normalize();
        left = vMiddle + vPerpendicular * fxDst;
    }
    /// <summary>
    /// Gives only the +Y point, equal to calcPerpendicular2's vResult[0].
    /// </summary>
    public static void calcPerpendicular2R(Vector3 vA, Vector3 vB, float fxDst, out Vector3 right)
    {
        Vector3 vUp = Vector3.zero;

        Vector3 vHeading = vB - vA;//vA to vB 의 구간.
        Vector3 vDelta = vHeading * 0.5f;
        Vector3 vMiddle = vA + vDelta;

        vUp.Set(0, 1, 0);//right
        Vector3 vPerpendicular = Vector3.Cross(vHeading, vUp);//vA,vB의 직선에서 바닥으로 향하는 직선의 단위벡터 구하기: right*up=outward...
        vPerpendicular.Normalize();
        right = vMiddle + vPerpendicular * fxDst;
    }

    
    /// <summary>
    /// Fills three slots: the +Y point, the midpoint, then the −Y point.
    /// </summary>
    public static void calcPerpendicular3(Vector3 vA, Vector3 vB, float fxDst, Vector3[] vResult)
    {
        Vector3 vUp = Vector3.zero;

        Vector3 vHeading = vB - vA;//vA to vB 의 구간.
        Vector3 vDelta = vHeading * 0.5f;
        Vector3 vMiddle = vA + vDelta;

        //right side.
        vUp.Set(0, 1, 0); //psuedo up vector - 의사 up vector
        //set to right
        Vector3 vPerpendicular = Vector3.Cross(vHeading, vUp);//vA,vB의 직선에서 바닥으로 향하는 직선의 단위벡터 구하기: right*up=outward...
        vPerpendicular.Normalize();
        vResult[0] = vMiddle + vPerpendicular * fxDst;


        vResult[1] = vMiddle;



        //left side.
        vUp.Set(0, -1, 0); //set to left
        vPerpendicular = Vector3.Cross(vHeading, vUp);
        vPerpendicular.Normalize();                     //normalizing...
        vResult[2] = vMiddle + vPerpendicular * fxDst;
    }
    /// <summary>
    /// Fills four slots in order across the segment: +Y at full and then half distance, then −Y at
    /// half (index 2) and full (index 3).
    /// </summary>
    public static void calcPerpendicular4(Vector3 vA, Vector3 vB, float fxDst, Vector3[] vResult)
    {
        Vector3 vUp = Vector3.zero;

        Vector3 vHeading = vB - vA;//vA to vB 의 구간.
        Vector3 vDelta = vHeading * 0.5f;
        Vector3 vMiddle = vA + vDelta;

        vUp.Set(0, 1, 0);
        Vector3 vPerpendicular = Vector3.Cross(vHeading, vUp);
        vPerpendicular.Normalize();
        vResult[0] = vMiddle + vPerpendicular * fxDst;
        vResult[1] = vMiddle + vPerpendicular * (fxDst * 0.5f);



        vUp.Set(0, -1, 0);
        vPerpendicular = Vector3.Cross(vHeading, vUp);
        vPerpendicular.Normalize();
        vResult[3] = vMiddle + vPerpendicular * fxDst;
        vResult[2] = vMiddle + vPerpendicular * (fxDst * 0.5f);
    }
	
	/// <summary>
	/// Works like calcPerpendicular4 with the midpoint at index 2, giving five evenly spaced
	/// points.
	/// </summary>
	public static void calcPerpendicular5(Vector3 vA, Vector3 vB, float fxDst, Vector3[] vResult)
    {
        Vector3 vUp = Vector3.zero;

        Vector3 vHeading = vB - vA;//vA to vB 의 구간.
        Vector3 vDelta = vHeading * 0.5f;
        Vector3 vMiddle = vA + vDelta;

        vUp.Set(0, 1, 0);
        Vector3 vPerpendicular = Vector3.Cross(vHeading, vUp);
        vPerpendicular.Normalize();
        vResult[0] = vMiddle + vPerpendicular * fxDst;
        vResult[1] = vMiddle + vPerpendicular * (fxDst * 0.5f);
        vResult[2] = vMiddle;


        vUp.Set(0, -1, 0);
        vPerpendicular = Vector3.Cross(vHeading, vUp);
        vPerpendicular.Normalize();
        vResult[3] = vMiddle + vPerpendicular * (fxDst * 0.5f);
        vResult[4] = vMiddle + vPerpendicular * fxDst;
    }
	#endregion
	
	
	
}
