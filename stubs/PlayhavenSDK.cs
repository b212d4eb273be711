// Stand-in for the PlayHaven ads SDK: prints the placement it would show; no ad is ever shown.
using UnityEngine;

public static class PlayhavenSDK
{
	public const string app_launch = "app_launch";
	public const string store_close = "store_close";
	public const string game_over = "game_over";
	public const string more_games = "more_games";

	public static bool displayingContent { get { return false; } }

	public static void DisplayContent(string placement)
	{
		Debug.Log("PlayHaven: would show placement " + placement);
	}
}
