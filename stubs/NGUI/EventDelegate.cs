// Stand-in for NGUI's EventDelegate: a target component and the name of a method to call on it.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		if (target == null) return;
		MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
		if (m == null) Debug.LogError("EventDelegate: no method " + methodName + " on " + target.GetType().Name);
		else m.Invoke(target, null);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; i++)
			if (list[i] != null) list[i].Execute();
	}
}
