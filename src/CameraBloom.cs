using UnityEngine;

/// <summary>
/// Drives the overlay camera. GameCamera computes where to look and passes it here;
/// cam_position centres the meshes' bounds every frame.
/// </summary>
public class CameraBloom {
	public Vector3 cam_position;
	public Camera camera;
	/// <summary>
	/// Screen width relative to a 4:3 screen.
	/// </summary>
	public float rend_x;
	/// <summary>
	/// Camera tilt option: how far the camera leans around its y and x axes toward the point it
	/// looks at, per unit of that point's distance from the screen centre.
	/// </summary>
	public float craziness_x;
	public float craziness_y;
	/// <summary>
	/// The lean, in degrees around x and y, that the tilt option gives the current view.
	/// </summary>
	public Vector2 cam_tilt;
	
	public void Init(float rendX, Camera overlay_camera) {
		rend_x = rendX;
		camera = overlay_camera;
		cam_position = new Vector3(Crossfire.CrossfireGame.SCREEN_CENTER.x, -Crossfire.CrossfireGame.SCREEN_CENTER.y, 0f);
	}
	
	/// <summary>
	/// Gameplay: follow the player, plus the shake offset.
	/// </summary>
	public void UpdateCamera(Vector2 screen_center, Vector2 shake) {
		LookAt(screen_center + shake);
	}
	
	/// <summary>
	/// Menus: the slow sway around the screen centre.
	/// </summary>
	public void UpdateCameraMenu(Vector2 screen_center) {
		LookAt(screen_center);
	}
	
	/// <summary>
	/// The game's y runs down the screen and the meshes are built with -y, so the camera sits at
	/// the flipped point.
	/// </summary>
	void LookAt(Vector2 p) {
		cam_position = new Vector3(p.x, -p.y, 0f);
		Vector2 off = p - Crossfire.CrossfireGame.SCREEN_CENTER;
		cam_tilt = new Vector2(off.y * craziness_y, off.x * craziness_x) * 0.01f;
	}
	
	/// <summary>
	/// Camera tilt option, from mouse_tilt 0..2.
	/// </summary>
	public void SetCameraCraziness(float x, float y) {
		craziness_x = x;
		craziness_y = y;
	}
}
