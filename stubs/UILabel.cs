// Replacement for NGUI's UILabel, not NGUI itself: a label component that holds its text, font
// size and colour; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public int fontSize = 16;
	public Color color = new Color(1f, 1f, 1f);
}
