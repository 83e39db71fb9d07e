/*
 * Holds the shared IPurchase, a UnitySDKPurchase built by the static initializer.
 */
namespace Client.IAP
{
	public class IAPHandler
	{

		public static IPurchase Purchase = new UnitySDKPurchase();

	}
}
