/*
 * Static wrapper over the Everyplay recording calls; a shared flag records whether a recording was
 * stopped since the last start, so callers can decide to offer replay or sharing.
 */
using UnityEngine;

public class EveryplaySDK : MonoBehaviour {

	static bool recorded = false;

	public static bool IsRecording() {
		return Everyplay.IsRecording();
	}

	public static bool CanRecord() {
		return Everyplay.IsRecordingSupported();
	}

	public static void Record() {
		Everyplay.StartRecording();
		// Cleared on each start, so HasRecording stays false until this session is stopped.
		recorded = false;
	}

	public static void StopRecording() {
		// Stopping while idle leaves the flag unchanged.
		if (IsRecording()) {
			Everyplay.StopRecording();
			recorded = true;
		}
	}

	public static bool HasRecording() {
		return recorded;
	}

	public static void ReplayVideo() {
		Everyplay.PlayLastRecording();
	}

	public static void UploadVideo() {
		Everyplay.ShowSharingModal();
	}
}
