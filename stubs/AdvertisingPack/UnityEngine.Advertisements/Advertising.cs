// Stand-in for the ad settings (UnityEngine.Advertisements): no purchase has turned ads off.
namespace UnityEngine.Advertisements
{
	public static class Advertising
	{
		public static bool Ads { get { return true; } }
	}
}
