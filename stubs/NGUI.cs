// Stand-in for NGUI: its label, its sprite and its list.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour {
	/// <summary>
	/// A plain field here; NGUI's UILabel.text is a property.
	/// </summary>
	public string text = "";
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour {
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class BetterList<T> {
	readonly List<T> items = new List<T>();
	public int size { get { return items.Count; } }
	public T this[int i] { get { return items[i]; } set { items[i] = value; } }
	public void Add(T item) { items.Add(item); }
	public bool Remove(T item) { return items.Remove(item); }
}
