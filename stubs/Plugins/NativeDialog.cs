// Stand-in for the device's native two-button alert: prints the question; the host answers it like a device callback.
using System;
using UnityEngine;

public static class NativeDialog
{
	// Read by tests: the message of the dialog waiting for an answer, or null.
	public static string pendingMessage;

	static string callbackObject;
	static string callbackMethod;

	public static void show(string title, string message, string yesLabel, string noLabel, string callbackObjectName, string callbackMethodName)
	{
		pendingMessage = message;
		callbackObject = callbackObjectName;
		callbackMethod = callbackMethodName;
		Console.WriteLine("dialog: " + message + " [yes/no]");
	}

	// The player's answer: sends "YES" or "NO" to the callback object (as UnitySendMessage would).
	// False when no dialog is pending.
	public static bool answer(bool yes)
	{
		if (pendingMessage == null)
			return false;
		pendingMessage = null;
		GameObject target = GameObject.Find(callbackObject);
		if (target != null)
			target.SendMessage(callbackMethod, yes ? "YES" : "NO");
		return true;
	}
}
