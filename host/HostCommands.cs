using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The touch screen's stand-in: typed commands, one a line, turned into frames, pointer events and
/// the calls a button wired in the inspector makes.
/// </summary>
public class HostCommands
{
	const int FramesPerSecond = 60;
	// The handler each pointer event looks for
	static readonly Dictionary<string, Type> Handlers = new Dictionary<string, Type> {
		{ "click", typeof(IPointerClickHandler) }, { "down", typeof(IPointerDownHandler) }, { "up", typeof(IPointerUpHandler) },
		{ "enter", typeof(IPointerEnterHandler) }, { "exit", typeof(IPointerExitHandler) }, { "drag", typeof(IDragHandler) } };
	readonly TextWriter output;

	public HostCommands(TextWriter output)
	{
		this.output = output;
	}

	/// <summary>
	/// Runs one command; false when the session should end.
	/// </summary>
	public bool Execute(string line)
	{
		string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0 || parts[0].StartsWith("#"))
		{
			return true;
		}
		string rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		output.WriteLine("> " + line.Trim());
		try
		{
			switch (parts[0])
			{
			case "run":
				Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture), FramesPerSecond);
				break;
			case "click":
			case "down":
			case "up":
			case "enter":
			case "exit":
			case "drag":
				Pointer(parts[0], rest);
				break;
			case "call":
				Call(rest);
				break;
			case "show":
				Show(rest);
				break;
			case "quit":
				return false;
			default:
				output.WriteLine("unknown command: " + parts[0]);
				break;
			}
		}
		catch (Exception e)
		{
			output.WriteLine("error: " + e.Message);
		}
		return !Engine.QuitRequested;
	}

	static GameObject Find(string path)
	{
		GameObject go = path.IndexOf('[') < 0 ? Engine.FindByPath(path) : FindIndexed(path.Split('/'));
		if (go == null)
		{
			throw new ArgumentException("no object at " + path);
		}
		return go;
	}

	/// <summary>
	/// For list entries that share a name: "Items/UpgradeMenuItem[2]" is the second active child of
	/// that name, as show lists them.
	/// </summary>
	static GameObject FindIndexed(string[] names)
	{
		GameObject root = Engine.FindByPath(names[0]);
		Transform t = root != null ? root.transform : null;
		for (int i = 1; i < names.Length && t != null; i++)
		{
			string name = names[i];
			int n = 1;
			int bracket = name.IndexOf('[');
			if (bracket >= 0)
			{
				n = int.Parse(name.Substring(bracket + 1, name.Length - bracket - 2));
				name = name.Substring(0, bracket);
			}
			Transform next = null;
			for (int c = 0; c < t.childCount && next == null; c++)
			{
				Transform child = t.GetChild(c);
				if (child.name == name && child.gameObject.activeInHierarchy && --n == 0)
				{
					next = child;
				}
			}
			t = next;
		}
		return t != null ? t.gameObject : null;
	}

	/// <summary>
	/// A pointer event at the object's screen position, or over a second object when one is named
	/// ("up Slot/0 Pods/Pod1" releases a drag over a pod; "drag SwipeArea Pods/Pod1" drags from the
	/// first object to the second, a swipe).
	/// </summary>
	void Pointer(string kind, string rest)
	{
		string[] paths = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		GameObject go = Find(paths[0]);
		GameObject over = paths.Length > 1 ? Find(paths[1]) : go;
		Vector3 screen = ScreenPoint(over);
		Engine.SetMousePosition(screen);
		PointerEventData data = new PointerEventData(null);
		data.position = screen;
		data.pressPosition = kind == "drag" ? ScreenPoint(go) : screen;
		data.delta = data.position - data.pressPosition;
		if (over != go)
		{
			// The pointer moved onto the other object on its way
			foreach (IPointerEnterHandler handler in over.GetComponents<IPointerEnterHandler>())
				handler.OnPointerEnter(data);
		}
		foreach (MonoBehaviour mb in Touched(go, kind).GetComponents<MonoBehaviour>())
		{
			if (kind == "drag" && mb is IBeginDragHandler)
				((IBeginDragHandler)mb).OnBeginDrag(data);
			if (kind == "drag" && mb is IDragHandler)
				((IDragHandler)mb).OnDrag(data);
			if (kind == "click" && mb is IPointerClickHandler)
				((IPointerClickHandler)mb).OnPointerClick(data);
			else if (kind == "down" && mb is IPointerDownHandler)
				((IPointerDownHandler)mb).OnPointerDown(data);
			else if (kind == "up" && mb is IPointerUpHandler)
				((IPointerUpHandler)mb).OnPointerUp(data);
			else if (kind == "enter" && mb is IPointerEnterHandler)
				((IPointerEnterHandler)mb).OnPointerEnter(data);
			else if (kind == "exit" && mb is IPointerExitHandler)
				((IPointerExitHandler)mb).OnPointerExit(data);
		}
	}

	/// <summary>
	/// What a touch at the object's place reaches: the topmost graphic there (drawn last), then the
	/// nearest handler of the event from it up, as in Unity. The host lays nothing out, so a graphic
	/// lies over the object only when it is stretched over a parent of it (anchors 0,0 to 1,1) and
	/// drawn after it.
	/// </summary>
	static GameObject Touched(GameObject go, string kind)
	{
		for (Transform t = go.transform; t.parent != null; t = t.parent)
		{
			for (int i = t.parent.childCount - 1; t.parent.GetChild(i) != t; i--)
			{
				RectTransform rt = t.parent.GetChild(i) as RectTransform;
				Graphic g = rt != null ? rt.GetComponent<Graphic>() : null;
				if (g != null && g.isActiveAndEnabled && rt.anchorMin.Equals(Vector2.zero) && rt.anchorMax.Equals(new Vector2(1f, 1f)))
				{
					go = g.gameObject;
					break;
				}
			}
		}
		while (go.GetComponent(Handlers[kind]) == null && go.transform.parent != null)
		{
			go = go.transform.parent.gameObject;
		}
		return go;
	}

	static Vector3 ScreenPoint(GameObject go)
	{
		return Camera.main != null ? Camera.main.WorldToScreenPoint(go.transform.position) : go.transform.position;
	}

	/// <summary>
	/// call &lt;path&gt; &lt;Component&gt;.&lt;Method&gt; [argument]: what a button wired in the inspector does.
	/// </summary>
	void Call(string rest)
	{
		string[] parts = rest.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		GameObject go = Find(parts[0]);
		string[] target = parts[1].Split('.');
		Component component = null;
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c.GetType().Name == target[0])
			{
				component = c;
			}
		}
		if (component == null)
		{
			throw new ArgumentException("no " + target[0] + " on " + parts[0]);
		}
		foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
		{
			ParameterInfo[] ps = method.GetParameters();
			if (method.Name != target[1] || ps.Length != (parts.Length > 2 ? 1 : 0))
			{
				continue;
			}
			object[] args = ps.Length == 0 ? new object[0] : new object[] { ConvertArgument(parts[2], ps[0].ParameterType) };
			method.Invoke(component, args);
			return;
		}
		// An inspector call can also set a property, such as a slider's value
		PropertyInfo property = component.GetType().GetProperty(target[1]);
		if (property == null || parts.Length < 3)
		{
			throw new ArgumentException("no method " + parts[1]);
		}
		property.SetValue(component, ConvertArgument(parts[2], property.PropertyType));
	}

	static object ConvertArgument(string text, Type type)
	{
		if (type == typeof(GameObject))
			return Find(text);
		if (type.IsEnum)
			return Enum.Parse(type, text);
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Prints the active objects under the path (every root when none is given) with their texts
	/// and values.
	/// </summary>
	void Show(string path)
	{
		if (path.Length == 0)
		{
			foreach (GameObject root in Engine.Roots)
			{
				Print(root.transform, 0);
			}
		}
		else
		{
			Print(Find(path).transform, 0);
		}
	}

	void Print(Transform t, int depth)
	{
		if (!t.gameObject.activeInHierarchy)
		{
			return;
		}
		StringBuilder sb = new StringBuilder(new string(' ', depth * 2)).Append(t.gameObject.name);
		Text text = t.GetComponent<Text>();
		if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
			sb.Append(" \"").Append(text.text).Append('"');
		TextMesh mesh = t.GetComponent<TextMesh>();
		if (mesh != null && !string.IsNullOrEmpty(mesh.text))
			sb.Append(" \"").Append(mesh.text).Append('"');
		Slider slider = t.GetComponent<Slider>();
		if (slider != null)
			sb.Append(" [").Append(slider.value.ToString(CultureInfo.InvariantCulture)).Append('/').Append(slider.maxValue.ToString(CultureInfo.InvariantCulture)).Append(']');
		Toggle toggle = t.GetComponent<Toggle>();
		if (toggle != null)
			sb.Append(toggle.isOn ? " (on)" : " (off)");
		AudioSource audio = t.GetComponent<AudioSource>();
		if (audio != null && audio.clip != null)
			sb.Append(" (").Append(audio.isPlaying ? "playing " : "stopped ").Append(audio.clip.name).Append(')');
		Button button = t.GetComponent<Button>();
		if (button != null && !button.interactable)
			sb.Append(" (disabled)");
		// Ships, units and shields: health and where they are
		DefenseSystem defense = t.GetComponent<DefenseSystem>();
		if (defense != null)
			sb.Append(" [hp ").Append(defense.Health).Append('/').Append(defense.MaxHealth).Append(" at ").Append(t.position.x.ToString("0.0", CultureInfo.InvariantCulture)).Append(',').Append(t.position.y.ToString("0.0", CultureInfo.InvariantCulture)).Append(']');
		output.WriteLine(sb.ToString());
		for (int i = 0; i < t.childCount; i++)
		{
			Print(t.GetChild(i), depth + 1);
		}
	}
}
