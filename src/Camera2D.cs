/*
 * The design resolution of the game's 2D screens (landscape, 1024 x 768 world units across the
 * screen): START checks the device orientation against it and ObjectFitToScreen scales by it.
 */
public static class Camera2D
{
	public static float targetWidth = 1024f;
	public static float targetHeight = 768f;
}
