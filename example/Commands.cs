/*
 * Turns each input line into engine calls: advancing time, sending a message to a named object,
 * faking a touch or a collision, pressing a key, or printing the visible labels. Objects are
 * picked through Find, which ignores inactive objects and counts clones by a #N suffix. Each
 * command returns an empty string on success. Anything that throws, including a missing argument,
 * becomes an error text, and an unrecognised word gives an unknown-command text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

// The player's actions, one a line, as Unity would deliver them (see the README).
public static class Commands
{
	/// <summary>
	/// Where the last touch went down. A release measures its drag from here, so a release with no
	/// earlier touch measures from the zero vector.
	/// </summary>
	static Vector2 pressed;

	public static string Do(string line)
	{
		// Null separators split on any whitespace, and dropping empty entries keeps runs of spaces
		// from making blank arguments.
		string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # produce no output at all.
		if (a.Length == 0 || a[0].StartsWith("#")) return "";
		try
		{
			switch (a[0])
			{
				case "wait": Engine.RunSeconds(ParseFloat(a[1])); return "";
				case "send": return Send(a);
				case "touch": case "release": return Touch(a);
				case "hit": case "leave": return Hit(a);
				case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); return "";
				case "show": return Show();
			}
		}
		catch (Exception e) { return "error in '" + line + "': " + e.Message; }
		return "unknown command: " + line;
	}

	// NAME is the first active object of that name; NAME#N the Nth (clones share a name).
	public static GameObject Find(string name)
	{
		int n = 1, i = name.LastIndexOf('#');
		// For "Seagull#2" the suffix parses to 2 and the name becomes "Seagull", so the second
		// active Seagull is returned. The i > 0 test keeps a leading # as part of the name. A
		// suffix that is not a number leaves the whole text as the name and resets n to 1.
		if (i > 0 && int.TryParse(name.Substring(i + 1), out n)) name = name.Substring(0, i);
		else n = 1;
		return Engine.Objects.Where(g => g.name == name && g.activeInHierarchy).Skip(n - 1).FirstOrDefault();
	}

	static float ParseFloat(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static string Missing(string n) { return "no active object " + n; }

	static string Send(string[] a)
	{
		GameObject g = Find(a[1]);
		if (g == null) return Missing(a[1]);
		object arg = null;
		if (a.Length > 3)
		{
			// The argument text is rejoined with single spaces, so an argument of several words
			// survives the split.
			string s = string.Join(" ", a.Skip(3));
			// The argument type comes from the first one-parameter instance method of that name,
			// public or not, on any MonoBehaviour of the object. If no such method is found, the
			// text is sent as a string.
			MethodInfo m = g.GetComponents<MonoBehaviour>().SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				.FirstOrDefault(x => x.Name == a[2] && x.GetParameters().Length == 1);
			Type t = m == null ? typeof(string) : m.GetParameters()[0].ParameterType;
			arg = t.IsEnum ? Enum.Parse(t, s, true) : Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		}
		g.SendMessage(a[2], arg);
		return "";
	}

	static string Touch(string[] a)
	{
		GameObject g = Find(a[1]);
		if (g == null) return Missing(a[1]);
		// An object whose 3D collider is disabled refuses the touch. An object with no collider
		// still gets it.
		if (g.collider != null && !g.collider.enabled) return a[1] + " takes no touches now";
		Vector2 p = new Vector2(ParseFloat(a[2]), ParseFloat(a[3]));
		bool down = a[0] == "touch";
		if (down) pressed = p;
		UICamera.MouseOrTouch t = UICamera.GetTouch(0);
		t.pos = p;
		// On a touch this is zero. A touch at (10,0) followed by a release at (110,0) gives
		// (100,0).
		t.totalDelta = p - pressed;
		UICamera.currentTouchID = 0;
		UICamera.currentTouch = t;
		UICamera.lastTouchPosition = p;
		g.SendMessage("OnPress", down);
		return "";
	}

	static string Hit(string[] a)
	{
		GameObject o = Find(a[1]), p = GameObject.FindGameObjectWithTag(Tags.Player);
		if (o == null || p == null) return Missing(o == null ? a[1] : "tagged Player");
		// The normal defaults to (-1,0). The object's own collision message gets the negated
		// normal.
		Vector2 n = a.Length > 3 ? new Vector2(ParseFloat(a[2]), ParseFloat(a[3])) : new Vector2(-1, 0);
		Collider2D oc = o.GetComponent<Collider2D>(), pc = p.GetComponent<Collider2D>();
		// If either collider is a trigger, both sides get trigger messages instead of collision
		// messages.
		bool trigger = oc != null && oc.isTrigger || pc != null && pc.isTrigger;
		// The callback's stage name s completes each message name. The liveness checks let a
		// message that destroys one object stop the messages that would follow it.
		Engine.Touch(p, o, a[0] == "hit", s =>
		{
			if (trigger)
			{
				if (p) p.SendMessage("OnTrigger" + s + "2D", oc);
				if (o) o.SendMessage("OnTrigger" + s + "2D", pc);
			}
			else
			{
				if (p && o) p.SendMessage("OnCollision" + s + "2D", new Collision2D(o, n));
				if (o && p) o.SendMessage("OnCollision" + s + "2D", new Collision2D(p, -n));
			}
		});
		return "";
	}

	static string Show()
	{
		StringBuilder b = new StringBuilder("scene " + Application.loadedLevelName);
		// The list is copied before the loop.
		foreach (GameObject g in Engine.Objects.ToArray())
			if (g.activeInHierarchy)
				foreach (UILabel l in g.GetComponents<UILabel>())
					if (l.enabled) b.Append("\n" + g.name + ": " + l.text);
		return b.ToString();
	}
}
