/*
 * Three status bar behaviours, enum values 0 to 2 in declared order.
 */
namespace ChartboostSDK
{
	public enum CBStatusBarBehavior
	{
		Ignore,
		RespectButtons,
		Respect
	}
}
