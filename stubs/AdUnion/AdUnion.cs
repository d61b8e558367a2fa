// Stand-in for the AdUnion ad SDK: the game only holds references of these types; no ad is ever shown.
namespace AdUnion
{
	public class AdUnionRewardVideo
	{
	}

	public class AdUnionContext
	{
	}
}
