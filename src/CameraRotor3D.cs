/*
 * Sits on a quest's main camera and turns it when the player drags anywhere on the screen: a drag
 * across the screen width turns the view by degreesPerScreen around the vertical axis, a vertical
 * drag tilts it within pitchMin..pitchMax. The drag comes from TouchObject's global slide; while
 * frozen (SceneQuest freezes it while a view point is in focus or an item is dragged) it ignores
 * drags, and on unfreeze it takes the camera's current rotation as its own.
 */
using UnityEngine;

public class CameraRotor3D : TouchObject
{
	public float degreesPerScreen = 90f;
	public float pitchMin = -45f;
	public float pitchMax = 45f;

	private float yaw;
	private float pitch;

	void Start()
	{
		readAngles();
	}

	private void readAngles()
	{
		Vector3 angles = transform.rotation.eulerAngles;
		yaw = angles.y;
		pitch = angles.x > 180f ? angles.x - 360f : angles.x;
	}

	protected override void onUnfreeze()
	{
		readAngles();
	}

	protected override void onGlobalSlideAction(Vector2 delta)
	{
		float rate = degreesPerScreen / Mathf.Max(1, Screen.width);
		// dragging the scene to the right shows what is on the left; dragging up looks down
		yaw -= delta.x * rate;
		pitch = Mathf.Max(pitchMin, Mathf.Min(pitchMax, pitch + delta.y * rate));
		transform.rotation = Quaternion.Euler(pitch, yaw, 0f);
	}
}
