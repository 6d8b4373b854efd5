/*
 * Holds two static key strings, "Audio" and "removeAds".
 */
using UnityEngine;

public class myPlayerPrefs : MonoBehaviour
{
	public static string isAudio = "Audio";
	public static string removeAds = "removeAds";
}
