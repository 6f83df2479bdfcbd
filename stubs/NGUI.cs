// Replaces the NGUI widgets the scripts set: a label's text and a sprite's width.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public int width;
}
