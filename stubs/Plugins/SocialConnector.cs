// Stand-in for the SocialConnector plug-in: the device's share sheet, printed instead.
using System;

public static class SocialConnector
{
	public enum ServiceType { TWITTER, FACEBOOK }

	// Read by tests: the last post.
	public static string lastMessage;

	public static void PostMessage(ServiceType type, string message)
	{
		lastMessage = message;
		Console.WriteLine("share " + type + ": " + message);
	}
}
