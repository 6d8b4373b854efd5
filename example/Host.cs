/*
 * Carries out one typed command at a time: the first word picks the action, and objects, script
 * methods, fields and properties are found by name through reflection. Value turns argument words
 * into the type a member or parameter needs, and Show turns results back into text. Any exception
 * while a command runs is caught and printed as one line starting with "? ", so it is not thrown
 * to the caller.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the game: turns typed commands into taps, events, keys, tilts, contacts,
/// Inspector edits and frames of 1/60 s.
/// </summary>
public static class Host
{
	/// <summary>
	/// Public and private instance members alike, so commands reach private fields and handlers.
	/// </summary>
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static void Run(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try
		{
			switch (w[0])
			{
				case "click":
					var button = Find(w[1]).GetComponent<Button>();
					if (button == null) throw new ArgumentException(w[1] + " is not a button");
					// A click goes through only when the button's object is active in the
					// hierarchy and the button is interactable.
					if (button.gameObject.activeInHierarchy && button.interactable) button.onClick.Invoke();
					else Console.WriteLine(w[1] + " is hidden or not interactable");
					break;
				case "send": Send(Find(w[1]), w[2], w.Length > 3 ? w[3] : null); break;
				case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Engine.Frame(); break;
				case "tilt": Input.acceleration = (Vector3)Value(w[1] + "," + w[2] + "," + w[3], typeof(Vector3)); break;
				case "touch":
					var other = Find(w[3]).GetComponent<Collider>();
					if (other == null) throw new ArgumentException(w[3] + " has no collider");
					// OnCollisionEnter receives a Collision wrapping the other object; any other
					// message receives the other object's Collider.
					Find(w[1]).SendMessage(w[2], w[2] == "OnCollisionEnter" ? (object)new Collision(other.gameObject) : other);
					break;
				case "set":
					var target = Member(Find(w[1]), w[2]);
					target.set(Value(string.Join(" ", w.Skip(3)), target.type));
					break;
				case "get": Console.WriteLine(Show(Member(Find(w[1]), w[2]).get())); break;
				// For example, wait 0.5 runs Math.Round(0.5 * 60) = 30 frames, and a wait under
				// 1/120 s runs none.
				case "wait": for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 60); i > 0; i--) Engine.Frame(); break;
				case "show":
					Console.WriteLine("scene " + Application.loadedLevelName);
					Print(Engine.Roots(), "  ");
					Console.WriteLine("PlayerPrefs: " + string.Join(", ", Engine.Prefs().Select(p => p.Key + "=" + p.Value)));
					break;
				default: throw new ArgumentException("unknown command " + w[0]);
			}
		}
		catch (Exception e)
		{
			// Reading past the words means an argument is missing; a failure inside a method
			// called by reflection arrives wrapped, so its inner message is printed.
			Console.WriteLine("? " + (e is IndexOutOfRangeException ? "missing argument" : (e.InnerException ?? e).Message));
		}
	}

	static GameObject Find(string name) { return Engine.FindAny(name) ?? throw new ArgumentException("no object " + name); }

	static void Send(GameObject g, string method, string arg)
	{
		bool found = false;
		foreach (var c in g.GetComponents(typeof(MonoBehaviour)))
		{
			var m = c.GetType().GetMethod(method, Members);
			if (m == null) continue;
			found = true;
			var p = m.GetParameters();
			// Every script with a method of that name is called; the argument word is converted to
			// the first parameter's type.
			var result = m.Invoke(c, p.Length == 0 ? null : new[] { Value(arg, p[0].ParameterType) });
			if (m.ReturnType != typeof(void)) Console.WriteLine(Show(result));
		}
		if (!found) throw new ArgumentException(g.name + " has no method " + method);
	}

	static (Type type, Func<object> get, Action<object> set) Member(GameObject g, string name)
	{
		// The GameObject is searched before its components, and a field before a property, so the
		// first match in that order wins.
		foreach (var c in new object[] { g }.Concat(g.GetComponents(typeof(Component))))
		{
			var f = c.GetType().GetField(name, Members);
			if (f != null) return (f.FieldType, () => f.GetValue(c), v => f.SetValue(c, v));
			var p = c.GetType().GetProperty(name, Members);
			if (p != null) return (p.PropertyType, () => p.GetValue(c), v => p.SetValue(c, v));
		}
		throw new ArgumentException(g.name + " has no member " + name);
	}

	static object Value(string text, Type type)
	{
		if (type == typeof(string)) return text;
		if (type == typeof(GameObject)) return Find(text);
		if (typeof(Component).IsAssignableFrom(type)) return Find(text).GetComponent(type);
		if (type == typeof(Vector3))
		{
			var v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}
		// Other types go through Convert.ChangeType with the invariant culture, so decimals are
		// written with a dot, as in 0.5.
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static string Show(object value) { return value is UnityEngine.Object o && !(value is Component) ? o.name : Convert.ToString(value, CultureInfo.InvariantCulture); }

	/// <summary>The active objects under their parents, a name repeated among siblings once with a count.</summary>
	static void Print(System.Collections.Generic.IEnumerable<GameObject> objects, string indent)
	{
		foreach (var group in objects.Where(g => g.activeSelf).GroupBy(g => g.name))
		{
			var g = group.First();
			var states = g.GetComponents(typeof(Component)).Select(c => c.State()).Where(s => s != null);
			// Siblings sharing a name print once with a count, but only the first of them has its
			// states and children shown.
			Console.WriteLine(indent + g.name + (group.Count() > 1 ? " x" + group.Count() : "") + (states.Any() ? ": " + string.Join("; ", states) : ""));
			Print(Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).gameObject), indent + "  ");
		}
	}
}
