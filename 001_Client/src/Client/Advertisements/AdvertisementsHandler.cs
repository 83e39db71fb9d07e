/*
 * Keeps one shared ad provider in a public, writable static field used by all game code.
 */
namespace Client.Advertisements {

	public class AdvertisementsHandler {
		public static IAdvertisements Ads = new JallaTecSDKAdvertisements ();
	}
}
