// Stand-in for NGUI, the outside UI library of the game: its widgets are plain components that hold
// what they would draw (text, sprite name, colour, fill), and NGUITools does its work on GameObjects.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Activates or deactivates the object; a null object is left alone.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go)
			go.SetActive(state);
	}

	public static void SetActiveSelf(GameObject go, bool state)
	{
		if (go)
			go.SetActive(state);
	}

	/// <summary>Instantiates the prefab as a child of the parent, at the parent's place.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}

	public static void Destroy(Object obj)
	{
		if (obj)
			Object.Destroy(obj is Transform t ? t.gameObject : obj);
	}

	public static void DestroyImmediate(Object obj)
	{
		if (obj)
			Object.DestroyImmediate(obj);
	}
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	/// <summary>Counts the redraws that were asked for.</summary>
	public int changes;

	public void MarkAsChanged()
	{
		changes++;
	}
}

public abstract class UIBasicSprite : UIWidget
{
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	public string spriteName = "";
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}

public class UIAtlas : MonoBehaviour
{
}

/// <summary>Lays its active children out in a column, in child order.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellHeight = 100f;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf)
				child.localPosition = new Vector3(0f, -cellHeight * i++, 0f);
	}
}

public class UIProgressBar : MonoBehaviour
{
	float m_fValue = 1f;

	public float value
	{
		get { return m_fValue; }
		set { m_fValue = Mathf.Clamp01(value); }
	}
}

/// <summary>Brings the scrolled content back to its start.</summary>
public class UIScrollView : MonoBehaviour
{
	public void ResetPosition()
	{
		UIPanel panel = GetComponent<UIPanel>();
		if (panel)
			panel.clipOffset = new Vector2(0f, 0f);
	}
}
