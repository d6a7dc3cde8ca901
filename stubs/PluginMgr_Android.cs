// Stand-in for the native Android plug-in (share sheet, Facebook page): it prints what it is given.
using UnityEngine;

public static class PluginMgr_Android
{
	public static void ShareMedia (string title, string message, Texture2D texture)
	{
		Debug.Log ("share " + title + ": " + message + " [" + texture.name + "]");
	}

	public static void ShowTelbetorFacebook ()
	{
		Debug.Log ("facebook page");
	}
}
