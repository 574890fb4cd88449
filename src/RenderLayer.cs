using UnityEngine;

/// <summary>
/// One dynamic mesh the game draws into, on "RenderLayerBase" (500) and "RenderLayerUI" (1000).
/// GameManager pushes the game's vertex buffers into mesh every frame.
/// </summary>
public class RenderLayer : MonoBehaviour {
	public Mesh mesh;
	public Material material;
	/// <summary>
	/// Render queue of the layer's material: the UI (1000) draws over the base (500).
	/// </summary>
	public int render_order;
	
	/// <summary>
	/// Makes the empty mesh and the layer's own atlas material; the atlas art is not in the
	/// repository, so the material is blank.
	/// </summary>
	public void InitRenderLayer(int order) {
		render_order = order;
		mesh = new Mesh();
		material = new Material();
		material.name = name + " atlas";
	}
	
	/// <summary>
	/// Hands the mesh its first buffers; GameManager refills them every frame after.
	/// </summary>
	public void InitializeArrays(Vector3[] vertices, Vector2[] uvs, Color[] colors, int[] triangles) {
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.colors = colors;
		mesh.triangles = triangles;
	}
	
	/// <summary>
	/// Swaps the drawing material; material is read back to decide whether to swap again.
	/// </summary>
	public void SetMaterial(Material m) {
		material = m;
	}
}
