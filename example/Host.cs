// Unity's part: loads the Logo scene and reads the player's commands from standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Lets find and invoke reach instance and static members of any visibility, so private fields
	/// and methods can be printed, set or called.
	/// </summary>
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

	public static void Main()
	{
		Scenes.Register();
		Player.Load("Logo");
		string line;
		while (!Player.HasQuit && (line = Console.ReadLine()) != null)
		{
			// Blank lines and lines with '#' in the first column are skipped without echo; a '#'
			// after leading spaces does not count, so that line still runs.
			if (line.Trim().Length > 0 && !line.StartsWith("#"))
			{
				Console.WriteLine("> " + line);
				Run(line);
			}
		}
	}

	public static void Run(string line)
	{
		// Runs of spaces separate words: the first picks the command, the second is usually a
		// TARGET.MEMBER path, and argsArr keeps the rest, e.g. 'call X.Y 1 2' passes ["1", "2"].
		string[] wordsArr = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string[] argsArr = wordsArr.Skip(2).ToArray();
		try
		{
			switch (wordsArr[0])
			{
			case "wait":
				Player.Run(float.Parse(wordsArr[1], CultureInfo.InvariantCulture));
				break;
			case "key":
				Player.Press(Enum.Parse<KeyCode>(wordsArr[1]));
				break;
			// Calls alertButtonClicked with the second word on the first component of that manager
			// type; with none in the scene the call throws and the catch below reports it.
			case "alert":
				((EtceteraAndroidManager)UnityEngine.Object.FindObjectOfType(typeof(EtceteraAndroidManager))).alertButtonClicked(wordsArr[1]);
				break;
			case "tap":
				// The tap is dropped while InputManager is disabled or its EnableInput is off, and
				// FadeManager keeps EnableInput off during every fade.
				if (!InputManager.Instance.enabled || !InputManager.Instance.EnableInput)
				{
					Console.WriteLine("(input is off: the tap is lost)");
					break;
				}
				invoke(wordsArr[1], argsArr);
				break;
			case "call":
				// Unlike tap, call ignores the input switches; a void method returns null, so
				// nothing is printed.
				object result = invoke(wordsArr[1], argsArr);
				if (result != null)
				{
					Console.WriteLine(show(result));
				}
				break;
			case "set":
				object target = find(wordsArr[1], out MemberInfo member);
				// A name that finds a method is neither a field nor a property, so this cast
				// throws and Run reports it.
				Type type = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
				object value = convert(argsArr[0], type);
				if (member is FieldInfo field)
				{
					field.SetValue(target, value);
				}
				else
				{
					((PropertyInfo)member).SetValue(target, value);
				}
				break;
			case "print":
				foreach (string path in wordsArr.Skip(1))
				{
					object owner = find(path, out MemberInfo m);
					Console.WriteLine(path + " = " + show(m is FieldInfo fi ? fi.GetValue(owner) : ((PropertyInfo)m).GetValue(owner)));
				}
				break;
			case "screen":
				screen();
				break;
			case "prefs":
				foreach (string key in PlayerPrefs.PrefsDict.Keys)
				{
					Console.WriteLine(key + " = " + show(PlayerPrefs.PrefsDict[key]));
				}
				break;
			default:
				Console.WriteLine("unknown command: " + wordsArr[0]);
				break;
			}
		}
		catch (Exception e)
		{
			// Errors thrown inside an invoked member arrive wrapped, so the inner message is
			// shown; any failure becomes one bracketed line and reading goes on.
			Console.WriteLine("(" + (e.InnerException ?? e).Message + ")");
		}
		if (Player.HasQuit)
		{
			Console.WriteLine("(the game has quit)");
		}
	}

	// TARGET.MEMBER: TARGET is an object's name or a component's type
	static object find(string path, out MemberInfo member)
	{
		// Splitting at the last dot means a target name cannot contain a dot; a path with no dot
		// throws here.
		int dot = path.LastIndexOf('.');
		string targetName = path.Substring(0, dot);
		string memberName = path.Substring(dot + 1);
		foreach (GameObject g in Player.ObjectsList.OrderBy(o => !o.activeInHierarchy).ToArray())
		{
			foreach (Component c in g.ComponentsList)
			{
				// A name match alone is not enough: a component without the member is passed over,
				// so 'Managers.NumberOfChapters' goes past CoreManager. Active objects are
				// searched first.
				if (g.name == targetName || c.GetType().Name == targetName)
				{
					member = c.GetType().GetMember(memberName, Members).FirstOrDefault();
					if (member != null)
					{
						return c;
					}
				}
			}
		}
		throw new ArgumentException("no " + path + " in the scene");
	}

	static object invoke(string path, string[] argsArr = null)
	{
		object target = find(path, out MemberInfo found);
		argsArr = argsArr ?? new string[0];
		foreach (MethodInfo method in target.GetType().GetMethods(Members).Where(m => m.Name == found.Name))
		{
			ParameterInfo[] paramsArr = method.GetParameters();
			bool isParams = paramsArr.Length > 0 && paramsArr[paramsArr.Length - 1].IsDefined(typeof(ParamArrayAttribute));
			// Fits when the counts match, or when the last parameter is a params array and each
			// fixed parameter has a word.
			if (paramsArr.Length == argsArr.Length || isParams && argsArr.Length >= paramsArr.Length - 1)
			{
				object[] valuesArr = new object[paramsArr.Length];
				for (int i = 0; i < paramsArr.Length; ++i)
				{
					if (isParams && i == paramsArr.Length - 1)
					{
						Type element = paramsArr[i].ParameterType.GetElementType();
						// Remaining words fill the params array: for M(int, params float[]) the
						// words '1 2 3' give [2, 3], and '1' gives an empty array.
						Array rest = Array.CreateInstance(element, argsArr.Length - i);
						for (int j = i; j < argsArr.Length; ++j)
						{
							rest.SetValue(convert(argsArr[j], element), j - i);
						}
						valuesArr[i] = rest;
					}
					else
					{
						valuesArr[i] = convert(argsArr[i], paramsArr[i].ParameterType);
					}
				}
				return method.Invoke(target, valuesArr);
			}
		}
		throw new ArgumentException(path + " takes other arguments");
	}

	static object convert(string s, Type type)
	{
		if (type.IsEnum)
		{
			return Enum.Parse(type, s);
		}
		if (type == typeof(Vector3) || type == typeof(Color))
		{
			// Written as numbers joined by commas with no spaces, e.g. '1,0,0,1', since a space
			// would split the command; a colour needs four numbers, a vector reads the first
			// three.
			float[] partsArr = s.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
			return type == typeof(Color) ? new Color(partsArr[0], partsArr[1], partsArr[2], partsArr[3]) : new Vector3(partsArr[0], partsArr[1], partsArr[2]);
		}
		return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
	}

	static string show(object value)
	{
		if (value is Array arr && !(value is string))
		{
			return "[" + string.Join(", ", arr.Cast<object>().Select(show)) + "]";
		}
		// Floats keep at most two decimals and drop trailing zeros: 0.5 prints 0.5, 1/3 prints
		// 0.33, 2 prints 2; null prints as empty text.
		return value is float f ? f.ToString("0.##", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	// each active object with its position and what it shows or plays
	static void screen()
	{
		foreach (GameObject g in Player.Objects)
		{
			string line = g.name + " " + g.transform.position;
			foreach (Component c in g.ComponentsList)
			{
				if (c is TextMesh t && t.text.Length > 0)
				{
					line += " text \"" + t.text.Replace("\n", "\\n") + "\"";
				}
				else if (c is PackedSprite s)
				{
					line += " frame " + s.GetCurAnim().GetCurPosition() + (s.MyColor.a < 1f ? " alpha " + show(s.MyColor.a) : "");
				}
				else if (c is Renderer r)
				{
					line += " alpha " + show(r.sharedMaterial.color.a);
				}
				else if (c is AudioSource a && a.isPlaying)
				{
					line += " playing " + a.clip.name;
				}
				else if (c is ParticleSystem p && p.isPlaying)
				{
					line += " particles " + p.startColor;
				}
				else if (c is Camera cam && cam.enabled)
				{
					line += " camera";
				}
			}
			Console.WriteLine(line);
		}
	}
}
