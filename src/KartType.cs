/// <summary>
/// Kart kinds reported on contact: the player, rivals tagged WMZ_AI and WMZ_AI2.
/// </summary>
public enum KartType {
	KT_PLAYER,
	KT_NPC1,
	KT_NPC2,
}
