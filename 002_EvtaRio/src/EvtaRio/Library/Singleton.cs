/*
 * Lazily creates one shared instance of a plain class on the first read of Instance and returns
 * that same instance afterwards.
 */
namespace EvtaRio.Library
{
	public class Singleton<T> where T : class, new()
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new T();
				}
				return instance;
			}
		}
	}
}
