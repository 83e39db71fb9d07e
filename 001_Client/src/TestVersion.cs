/*
 * Shows the app version beside a required minimum, and compares them both directly and through
 * VersionUtility.IsBelowVersion.
 */
using EvtaRio.Library;
using System;
using UnityEngine;

public class TestVersion : MonoBehaviour
{
    private System.Version currentVersion;
    private System.Version minVersion;

    private string minVersionText = "1.1";

    private enum VersionTime
    {
        Earlier = -1,
        Same = 0,
        Later = 1
    }

    private void Awake()
    {
        // System.Version needs two to four numeric parts, so "1.2.3" parses but "1" or "1.2b"
        // throws here.
        currentVersion = new System.Version(Application.version);
        minVersion = new System.Version(minVersionText);
    }

    private void OnGUI()
    {
        GUILayout.Label("Application version: " + currentVersion);
        GUILayout.Label("Min version: " + minVersion);
        GUILayout.Space(20);
        // An app version "1.1.0" shows Later than "1.1", because an undefined build part counts
        // below 0.
        GUILayout.Label("Compare result:" + (VersionTime)currentVersion.CompareTo(minVersion));
        GUILayout.Label("Is below min version? " + VersionUtility.IsBelowVersion(minVersionText));
    }
}
