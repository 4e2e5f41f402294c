// Stand-in for 2D Toolkit's tk2dTextMesh: it keeps the text that it would draw.
public class tk2dTextMesh : UnityEngine.MonoBehaviour
{
	public string text;
}
