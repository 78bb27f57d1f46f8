/// <summary>
/// Values of ComponentData.componentType, also the index of a car's component slot.
/// </summary>
public enum ComponentType {
	engine,		//引擎
	gas,		//变速
	tire,		//轮胎
	electric,	//电气
}
