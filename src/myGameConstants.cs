/*
 * Static play status and pause count, shared by every scene in a session.
 */
using UnityEngine;

public class myGameConstants : MonoBehaviour
{
	public static string status = "GamePlay";
	public static int adCountLevelPause = 0;
}
