// Stand-in for the CMPlaySDKUtils analytics SDK: nothing is sent. Each report is recorded in Reports
// and written to the log; the device id is the setting DEVICE_ID (environment variable, default "local-device").
using System;
using System.Collections.Generic;
using UnityEngine;

public class CMPlaySDKUtils
{
	private static CMPlaySDKUtils instance;

	public static CMPlaySDKUtils Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CMPlaySDKUtils();
			}
			return instance;
		}
	}

	/// <summary>Every report so far, as (table name, data), oldest first.</summary>
	public readonly List<KeyValuePair<string, string>> Reports = new List<KeyValuePair<string, string>>();

	public static void Initialize()
	{
		Debug.Log("CMPlaySDKUtils stand-in: initialized, device id " + Instance.getDeviceId());
	}

	public void PullCloudConfigData(string pLanguage)
	{
		Debug.Log("CMPlaySDKUtils stand-in: cloud config for language " + pLanguage);
	}

	public string getDeviceId()
	{
		string deviceId = Environment.GetEnvironmentVariable("DEVICE_ID");
		return string.IsNullOrEmpty(deviceId) ? "local-device" : deviceId;
	}

	public void ReportData(string pTableName, string pData)
	{
		Reports.Add(new KeyValuePair<string, string>(pTableName, pData));
		Debug.Log("CMPlaySDKUtils stand-in: report " + pTableName + ": " + pData);
	}
}
