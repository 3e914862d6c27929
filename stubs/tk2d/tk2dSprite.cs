// Stand-in for 2D Toolkit's sprite component (tk2dSprite), for running the game's scripts without Unity.
// Only its tint colour; nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	[SerializeField] Color _color = Color.white;

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}
}
