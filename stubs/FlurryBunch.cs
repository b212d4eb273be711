// Stand-in for the Flurry analytics component (on the SDKS object): prints each event.
using System.Collections.Generic;
using UnityEngine;

public class FlurryBunch : MonoBehaviour
{
	public void LogEvent(string name, Dictionary<string, string> parameters)
	{
		string s = "";
		foreach (KeyValuePair<string, string> p in parameters) s += " " + p.Key + "=" + p.Value;
		Debug.Log("Flurry event: " + name + s);
	}
}
