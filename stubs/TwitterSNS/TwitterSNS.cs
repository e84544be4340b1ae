// Stand-in for the TwitterSNS social plug-in (not the real plug-in): a post is logged, never sent.
using UnityEngine;

public class TwitterSNS
{
	static TwitterSNS instance;
	public static TwitterSNS Instance() { return instance ?? (instance = new TwitterSNS()); }
	public void PostMessage(string message, string url) { Debug.Log("Tweet: " + message + " " + url); }
}
