using UnityEngine;

/// <summary>
/// One dynamic mesh the game draws into, on "RenderLayerBase" (500) and "RenderLayerUI" (1000).
/// GameManager pushes the game's vertex buffers into mesh every frame.
/// </summary>
public class RenderLayer : MonoBehaviour {
	public Mesh mesh;
	public Material material;
	
	public void InitRenderLayer(int order) {
		mesh = new Mesh();
	}
	
	public void InitializeArryas(Vector3[] vertices, Vector2[] uvs, Color[] colors, int[] triangles) {
	}
	
	/// <summary>
	/// Swaps the drawing material; material is read back to decide whether to swap again.
	/// </summary>
	public void SetMaterial(Material m) {
		material = m;
	}
}
