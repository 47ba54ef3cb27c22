using UnityEngine;

/// <summary>
/// Sets the Unity camera's viewport rectangle and orthographic size
/// to match the position, size, and scale of the provided transforms.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Source camera used to determine the mapping to world coordinates.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Transform used to calculate the top-left corner of the viewport rect.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Transform used to calculate the bottom-right corner of the viewport rect.
	/// </summary>

	public Transform bottomRight;

	Camera mCam;

	/// <summary>
	/// What the camera's orthographic.size value would be if the window was at its full size.
	/// </summary>

	public float fullSize = 1f;

	void Start ()
	{
		mCam = camera;

		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// Normalized viewport rect: origin is the bottom-right anchor's height, height runs up
			// to the top-left anchor; anchors in the wrong order give a negative width or height.
			Rect rect = new Rect(
				v0.x / Screen.width,
				v1.y / Screen.height,
				(v1.x - v0.x) / Screen.width,
				(v0.y - v1.y) / Screen.height);
			// Ortho size scales with the rect height, e.g. fullSize 5 and half-screen height gives
			// 2.5.
			float size = fullSize * rect.height;


			// Assign only on change so the camera is not dirtied every frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
