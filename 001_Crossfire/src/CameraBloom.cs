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
	
	public void Init(float rendX, Camera overlay_camera) {
		rend_x = rendX;
		camera = overlay_camera;
	}
	
	/// <summary>
	/// Gameplay: follow the player, plus the shake offset.
	/// </summary>
	public void UpdateCamera(Vector2 screen_center, Vector2 shake) {
	}
	
	/// <summary>
	/// Menus: the slow sway around the screen centre.
	/// </summary>
	public void UpdateCameraMenu(Vector2 screen_center) {
	}
	
	/// <summary>
	/// Camera tilt option, from mouse_tilt 0..2.
	/// </summary>
	public void SetCameraCraziness(float a, float b) {
	}
}
