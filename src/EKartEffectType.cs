/// <summary>
/// Effect ids handed to KartController.putEffect by name.
/// </summary>
public enum EKartEffectType {
	eKET_NewPlayerGuide = KartController.nEffect_DelyCallback,	//延时回调
}
