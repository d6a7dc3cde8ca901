// Stand-in for the native dialog plug-in: it prints the dialog.
using UnityEngine;

public static class DialogManager
{
	public static void ShowDialog (string title, string message)
	{
		Debug.Log ("dialog " + title + ": " + message);
	}
}
