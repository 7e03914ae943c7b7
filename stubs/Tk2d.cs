// Stand-in for 2D Toolkit: a sprite keeps the name of what it shows, a clipped sprite its clip rectangle.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public string spriteName = "";
	/// <summary>
	/// Any name is kept without a lookup; 2D Toolkit checks it against the collection and returns
	/// whether it was found.
	/// </summary>
	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dClippedSprite : MonoBehaviour {
	public Rect ClipRect = new Rect(0f, 0f, 1f, 1f);
}
