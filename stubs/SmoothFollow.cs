// Stand-in for SmoothFollow, the engine's standard camera-follow script: only the height and
// distance that CameraFlickMove reads and sets. The camera it would move is not rendered here.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public float height;
	public float distance;
}
