// Stand-in for the touch-controls package's TouchWheel: only the size that TouchScaler sets.
public class TouchWheel : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector2 WheelSize;
}
