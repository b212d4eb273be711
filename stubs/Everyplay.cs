// Stand-in for the Everyplay video recording SDK: keeps the recording state and prints what it would show.
using UnityEngine;

public static class Everyplay
{
	static bool recording;

	public static bool IsRecordingSupported()
	{
		return true;
	}

	public static bool IsRecording()
	{
		return recording;
	}

	public static void StartRecording()
	{
		recording = true;
	}

	public static void StopRecording()
	{
		recording = false;
	}

	public static void PlayLastRecording()
	{
		Debug.Log("Everyplay: would play the last recording");
	}

	public static void ShowSharingModal()
	{
		Debug.Log("Everyplay: would show the sharing window for the last recording");
	}
}
