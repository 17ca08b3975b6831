// Stand-in for the NGUI interface kit: widgets hold their values, nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UIGrid : MonoBehaviour
{
	/// <summary>
	/// Places children 100 apart on x in child order; NGUI's UIGrid uses its cell size and can sort
	/// children or skip inactive ones.
	/// </summary>
	public void Reposition()
	{
		for (int i = 0; i < transform.childCount; i++) { transform.GetChild(i).localPosition = new Vector3(i * 100, 0, 0); }
	}
}

public class TweenAlpha : MonoBehaviour { }

public class TweenRotation : MonoBehaviour { }

public class EventDelegate
{
	Action callback;

	public static void Set(List<EventDelegate> list, Action callback)
	{
		list.Clear();
		list.Add(new EventDelegate { callback = callback });
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) { return; }
		foreach (EventDelegate d in list.ToArray()) { d.callback(); }
	}
}

// Reads "key,text" lines from Resources/Localization.txt.
public static class Localization
{
	static Dictionary<string, string> texts;

	public static string Get(string key)
	{
		if (texts == null) {
			texts = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt"))) {
				string[] pair = line.Split(',', 2);
				if (pair.Length == 2) { texts[pair[0]] = pair[1]; }
			}
		}
		return texts.TryGetValue(key, out string text) ? text : key;
	}
}
