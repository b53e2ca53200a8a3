using UnityEngine;

/// <summary>
/// Attaching this script to a camera will make it render into the rectangle specified defined by the top left and bottom right positions.
/// This script is meant to be used in conjunction with the other NGUI scripts.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	private Camera mCam;

	void Start()
	{
		mCam = GetComponent<Camera>();
		
		// Use the main camera by default
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		// If either corner is unassigned, the camera keeps its last rect and enabled state.
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				// Screen position of the transforms
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				// Screen y grows upward, so br.y is the bottom edge. On a 1000x800 screen, tl at
				// (100,600) and br at (500,200) give rect (0.1, 0.25, 0.4, 0.5) and
				// orthographicSize fullSize * 0.5.
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Create the screen rectangle
				Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
					(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

				// Update the camera's size when the screen rectangle's size changes
				float size = fullSize * rect.height;

				if (rect != mCam.rect) mCam.rect = rect;

				if (mCam.orthographicSize != size) mCam.orthographicSize = size;

				mCam.enabled = true;
			}
			else mCam.enabled = false;
		}
	}
}
