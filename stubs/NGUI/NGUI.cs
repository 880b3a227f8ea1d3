// Stand-in for NGUI's UIEventListener and UILabel, written from what DragShip calls: not NGUI.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void BoolDelegate(GameObject go, bool state);

	public BoolDelegate onPress;

	/// <summary>The object's listener, added if it has none.</summary>
	public static UIEventListener Get(GameObject go) => go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();

	void OnPress(bool isPressed)
	{
		if (onPress != null) onPress(gameObject, isPressed);
	}
}

public class UILabel : MonoBehaviour
{
	public string text;
}
