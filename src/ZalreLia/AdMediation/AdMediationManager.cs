/*
 * Declares the callback type that receives an ad request's result.
 */
namespace ZalreLia.AdMediation
{
	public class AdMediationManager
	{
		public delegate void OnAdRequestResult(AdRequestInfo result);
	}
}
