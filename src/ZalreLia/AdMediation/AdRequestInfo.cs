/*
 * Carries an ad request's outcome: success, reward release and quantity.
 */
namespace ZalreLia.AdMediation
{
	public class AdRequestInfo
	{
		public bool IsRequestSuccessfull;
		public bool ShouldReleaseReward;
		public int Quantity;
	}
}
