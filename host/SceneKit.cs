using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Small makers for the scene builders: objects, widgets, and the objects that a script's plain widget
/// fields point at, as the Unity scenes held them.
/// </summary>
public static class SceneKit
{
	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>A new object of that name holding a new component of type T.</summary>
	public static T Comp<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Comp<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string name, GameObject parent, string spriteName = "")
	{
		UISprite sprite = Comp<UISprite>(name, parent);
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// Gives every empty public field of the script whose type is an engine or NGUI one (GameObject,
	/// UILabel, UISprite, UIPanel, Transform, BoxCollider, Animator, ...) an object of its own, named after
	/// the field, under the parent. Objects for GameObject and UIPanel fields start inactive (pop-ups and
	/// panels are hidden until the script shows them); the rest start active.
	/// </summary>
	public static void Fill(MonoBehaviour script, GameObject parent)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			Type type = f.FieldType;
			if (type.Assembly != typeof(GameObject).Assembly || (f.GetValue(script) as UnityEngine.Object) != null)
				continue;
			if (type == typeof(GameObject))
				f.SetValue(script, Obj(f.Name, parent, false));
			else if (type == typeof(Transform))
				f.SetValue(script, Obj(f.Name, parent).transform);
			else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				GameObject go = Obj(f.Name, parent, type != typeof(UIPanel));
				f.SetValue(script, go.AddComponent(type));
			}
		}
	}
}
