/*
 * Carries a float and an optional object payload into RunCommand calls.
 */
using UnityEngine;

public struct cmdData 
{
    public float f1;
    public object pAny;

    public cmdData(float f) { f1 = f; pAny = null; }
    public cmdData(float f, object any) { f1 = f; pAny = any; }

	public static readonly cmdData zero= new cmdData();
}
