/*
 * Static properties that keep settings across scene loads; Scene_loader writes and reads them.
 */
using UnityEngine;

public static class TEPOBJECT 
{
	public static string BG_Name {get ; set;}
	public static int HP {get ; set;}
	public static string CLOTHES {get ; set;}
	public static bool ISPARALAX {get ; set;}
	public static bool ISAUDIO {get ; set;}
	public static string COLOR {get ; set;}
	public static bool SHOULDSHIT {get ; set;}
}
