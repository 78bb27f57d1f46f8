/// <summary>
/// Recharge amount handed to UpDateDiamonLabel by how the diamonds were got; a reward adds none.
/// </summary>
public class HowGotMoney {
	public const int Task_reward = 0;
}
