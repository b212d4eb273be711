/*
 * Logs a named event with no parameters through the FlurryBunch component on the SDKS-tagged
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

public class SDKS 
{
	public static void TrackEvent(string name)
	{
		GameObject sdks = GameObject.FindGameObjectWithTag(Tags.SDKS);

		// Without a tagged object, the event is dropped.
		if(sdks != null)
		{
			sdks.GetComponent<FlurryBunch>().LogEvent(name, new Dictionary<string, string>());
		}
	}
}
