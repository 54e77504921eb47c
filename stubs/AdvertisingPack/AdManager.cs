// Stand-in for the studio's ad service (AdvertisingPack). There is no ad network here: a rewarded
// video closes at once with no reward, and an interstitial is a blank placeholder.
using System;
using UnityEngine;

namespace AdvertisingPack
{
	public static class AdManager
	{
		public static class RewardedVideo
		{
			public static event Action OnClosed;
			static bool rewardNext;

			/// <summary>For tests only: the next video shown pays its reward.</summary>
			internal static void GrantNextReward() { rewardNext = true; }

			public static void Show(Action onReward)
			{
				Debug.Log("Rewarded video: no ad network, closed with no reward");
				if (rewardNext)
				{
					rewardNext = false;
					onReward();
				}
				if (OnClosed != null) OnClosed();
			}
		}

		public static class Interstitial
		{
			public static event Action OnImpression;

			public static void Show()
			{
				Debug.Log("Interstitial: blank placeholder");
				if (OnImpression != null) OnImpression();
			}
		}
	}
}
