// Stand-in for the CMPAdmobManager ads SDK: no ad network is reached. Initialization reports finished
// on the next frame; every requested ad is loaded at once; showing an ad finishes at once, and a
// rewarded video reports it was watched (RewardedVideoShowFinishedCallback with amount 1).
using System;
using UnityEngine;

public class CMPAdmobManager : MonoBehaviour
{
	public enum BannerViewSize
	{
		Normal
	}

	public enum BannerViewPostion
	{
		Bottom
	}

	private const double REWARD_AMOUNT = 1;

	private static CMPAdmobManager instance;

	public Action InitializeFinishedCallback;
	public Action<int> RetryRequestRewardedVideoCallback;
	public Action<double> RewardedVideoShowFinishedCallback;

	private bool initializePending;
	private string rewardedVideoAdId;
	private bool rewardedVideoReady;
	private bool interstitialReady;
	private int retryCount;

	// Created on first use on its own object that survives scene loads.
	public static CMPAdmobManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject gobj = new GameObject("CMPAdmobManager");
				DontDestroyOnLoad(gobj);
				instance = gobj.AddComponent<CMPAdmobManager>();
			}
			return instance;
		}
	}

	public void Initialize(string pAppId)
	{
		Debug.Log("CMPAdmobManager stand-in: initialize " + pAppId);
		initializePending = true;
	}

	private void Update()
	{
		if (!initializePending)
		{
			return;
		}
		initializePending = false;
		if (InitializeFinishedCallback != null)
		{
			InitializeFinishedCallback();
		}
	}

	public void RequestRewardedVideoAd(string pAdId)
	{
		rewardedVideoAdId = pAdId;
		rewardedVideoReady = true;
	}

	public void RetryRequestRewardedVideoAd()
	{
		retryCount++;
		if (RetryRequestRewardedVideoCallback != null)
		{
			RetryRequestRewardedVideoCallback(retryCount);
		}
		RequestRewardedVideoAd(rewardedVideoAdId);
	}

	public void RequestInterstitialAd(string pAdId)
	{
		interstitialReady = true;
	}

	public void RequestBanner(string pAdId, BannerViewSize pSize, BannerViewPostion pPosition)
	{
		Debug.Log("CMPAdmobManager stand-in: banner shown at " + pPosition);
	}

	public void HideBanner()
	{
		Debug.Log("CMPAdmobManager stand-in: banner hidden");
	}

	public bool IsRewardedVideoReady()
	{
		return rewardedVideoReady;
	}

	public bool IsInterstitialReady()
	{
		return interstitialReady;
	}

	public void ShowRewardedVideoAd()
	{
		if (!rewardedVideoReady)
		{
			return;
		}
		rewardedVideoReady = false;
		Debug.Log("CMPAdmobManager stand-in: rewarded video watched");
		if (RewardedVideoShowFinishedCallback != null)
		{
			RewardedVideoShowFinishedCallback(REWARD_AMOUNT);
		}
	}

	public void ShowInterstitialAd()
	{
		if (!interstitialReady)
		{
			return;
		}
		interstitialReady = false;
		Debug.Log("CMPAdmobManager stand-in: interstitial shown");
	}
}
