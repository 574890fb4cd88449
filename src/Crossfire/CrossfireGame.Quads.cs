/*
 * Builds quad geometry in parallel vertex, UV and colour arrays, four entries per quad, for a
 * mesh. A frame calls StartDrawing or StartOverlayDrawing, then any of the Draw* methods. Each
 * Draw* method writes at quadIndex * 4 and advances quadIndex, and skips the quad once
 * numTotalQuads is reached; FadeQuads may then adjust what was drawn. EndDrawing blanks the unused
 * slots, picks the smallest of X_STEPS preallocated buffer sets that fits (or the largest one),
 * copies into it, publishes it through the b_ fields and raises meshReset when the size changes.
 * The overlay pass only blanks its unused slots in its own u_ arrays, while z_offset is shared by
 * every Draw* call.
 */
using UnityEngine;
using System;

namespace Crossfire {
public partial class CrossfireGame {

	/// <summary>
	/// Begins a main-pass frame: the working arrays point at the MX buffers, and MXnumQuads caps
	/// every Draw* call until EndDrawing. Old quads are not cleared here; new writes overwrite them
	/// and EndDrawing blanks the remainder.
	/// </summary>
	public void StartDrawing() {
		numTotalQuads = MXnumQuads;
		quadIndex = 0;
		vertices = MXvertices;
		UVs = MXUVs;
		colors = MXcolors;
	}

	/// <summary>
	/// Darkens every quad drawn so far and shifts its depth. Each of the quadIndex * 4 vertices has
	/// its RGB multiplied by fade and its z raised by 150 * (1 - fade), and alpha is untouched.
	/// With fade 1 nothing changes, with fade 0.5 colours halve and z grows by 75, and with fade 0
	/// the quads turn black and z grows by 150. Calling it twice applies the scaling twice.
	/// </summary>
	public void FadeQuads(float fade) {
		vertex_count = quadIndex * 4;
		for (int i = 0; i < vertex_count; i++) {
			colors[i].r *= fade;
			colors[i].g *= fade;
			colors[i].b *= fade;
			vertices[i].z += 150.0f * (1.0f - fade);
		}

	}

	/// <summary>
	/// Ends a main-pass frame by choosing a size class x and publishing the geometry in that
	/// class's buffers. Class x holds 256 + x * X_QUADS_STEP quads, for x from 0 to X_STEPS - 1.
	/// </summary>
	public void EndDrawing() {		
		int x = 0;
		// Up to 256 quads stay in class 0; above that, x is the overflow divided by X_QUADS_STEP,
		// rounded up.
		if (quadIndex > 256) {
			// Adding X_QUADS_STEP - 1 makes the integer division round up. With a step of 64, 300
			// quads give (44 + 63) / 64 = 1, a capacity of 320, and 321 quads give (65 + 63) / 64
			// = 2, a capacity of 384.
			x = (quadIndex - 256 + (X_QUADS_STEP - 1)) / X_QUADS_STEP;
			// Clamps x to the largest class. If quadIndex exceeds that class's capacity, the
			// copies below take only its first numTotalQuads quads and the rest are not shown.
			if ( x >= X_STEPS ) {
				x = X_STEPS - 1;
			}
		}
		// numTotalQuads now holds the chosen capacity, which also bounds ZeroOutQuads on the next
		// line.
		numTotalQuads = 256 + x * X_QUADS_STEP;
		// Blanks the quads between quadIndex and the chosen capacity, so stale geometry from a
		// busier earlier frame does not land in the copied range. This has to run before the
		// copies.
		ZeroOutQuads();

		// Copies numTotalQuads * 4 entries into the set for class x, so each array in that set
		// must hold at least that many elements.
		Array.Copy(vertices, Xvertices[x], numTotalQuads * 4);
		Array.Copy(UVs, XUVs[x], numTotalQuads * 4);
		Array.Copy(colors, Xcolors[x], numTotalQuads * 4);

		// The b_ fields all take the same class, including the triangle index array
		// XtriIndices[x]. This keeps the vertex data and the indices the same length.
		b_vertices = Xvertices[x];
		b_UVs = XUVs[x];
		b_colors = Xcolors[x];
		b_triIndices = XtriIndices[x];

		// meshReset is true only on a frame whose size class differs from the previous frame's,
		// which marks that the published array lengths changed.
		if (prevXSteps != x) {
			meshReset = true;
		} else {
			meshReset = false;
		}
		prevXSteps = x;

	}

	/// <summary>
	/// Begins the overlay pass: the same Draw* methods now write to the u_ arrays, capped at
	/// OVERLAY_UI_MAX_QUADS. It resets quadIndex and swaps the arrays that EndDrawing reads, so
	/// EndDrawing has to run before this.
	/// </summary>
	public void StartOverlayDrawing() {
		numTotalQuads = CrossfireGame.OVERLAY_UI_MAX_QUADS;
		quadIndex = 0;
		vertices = u_vertices;
		UVs = u_UVs;
		colors = u_colors;
	}

	/// <summary>
	/// Only blanks the unused overlay slots; unlike EndDrawing, it copies nothing and sets no b_
	/// field or meshReset.
	/// </summary>
	public void EndOverlayDrawing() {
		ZeroOutQuads();
	}

	/// <summary>
	/// Collapses each unused quad from quadIndex up to numTotalQuads by setting the x and y of its
	/// four vertices to 0. Both of its triangles then have zero area and draw nothing, so the stale
	/// z, colour and UV values left in place have no visible effect. The loop does nothing when
	/// quadIndex &gt;= numTotalQuads.
	/// </summary>
	public void ZeroOutQuads() {
		int base_i;
		for (int i = quadIndex; i < numTotalQuads; i++) {
			base_i = i * 4;
			vertices[base_i].x = 0;
			vertices[base_i + 1].x = 0;
			vertices[base_i + 2].x = 0;
			vertices[base_i + 3].x = 0;
			vertices[base_i].y = 0;
			vertices[base_i + 1].y = 0;
			vertices[base_i + 2].y = 0;
			vertices[base_i + 3].y = 0;
		}
	}
	/// <summary>
	/// Draws a tinted atlas quad centred on position, with half-extents scale, rotated by rotation
	/// radians. Before rotation the corners are 0 = (-x, -y), 1 = (-x, +y), 2 = (+x, +y) and 3 =
	/// (+x, -y) in mesh space. Every other Draw* method reuses this corner order.
	/// </summary>
	public void DrawQuadRotated(Vector2 position, Vector2 scale, float rotation, Color color, int tex_index) {
		// Once quadIndex reaches numTotalQuads, the quad is dropped rather than wrapped or
		// overwriting another.
		if (quadIndex >= numTotalQuads) {
			return;
		}
		// The corner offsets are rotated by -rotation in mesh space, and because y is negated
		// below, that is a +rotation turn in the caller's y-down frame. At rotation 0, cos = 1 and
		// sin = 0, which gives the same corners as DrawQuad.
		float sin = Mathf.Sin(rotation);
		float cos = Mathf.Cos(rotation);
		int i = quadIndex * 4;

		vertices[i].x = position.x - cos * scale.x - sin * scale.y;
		vertices[i + 1].x = position.x - cos * scale.x + sin * scale.y;
		vertices[i + 2].x = position.x + cos * scale.x + sin * scale.y;
		vertices[i + 3].x = position.x + cos * scale.x - sin * scale.y;
		// Negating position.y lets callers work in y-down coordinates while the mesh stays y-up.
		vertices[i].y = -position.y - cos * scale.y + sin * scale.x;
		vertices[i + 1].y = -position.y + cos * scale.y + sin * scale.x;
		vertices[i + 2].y = -position.y + cos * scale.y - sin * scale.x;
		vertices[i + 3].y = -position.y - cos * scale.y - sin * scale.x;
		// z_offset grows by z_offset_inc before every quad, giving each quad its own depth in draw
		// order. It is shared by all Draw* methods and is not reset in this file.
		z_offset += z_offset_inc;
		vertices[i].z = vertices[i + 1].z = vertices[i + 2].z = vertices[i + 3].z = z_offset;
		colors[i] = colors[i + 1] = colors[i + 2] = colors[i + 3] = color;

		// The UV rectangle comes from atlas entry tex_index, which must be valid in both atlas
		// arrays. The left edge goes to corners 0 and 1 and the right edge to 2 and 3;
		// atlas_left_top.y goes to the upper corners 1 and 2, and atlas_right_bottom.y to the
		// lower corners 0 and 3.
		UVs[i].x = atlas_left_top[tex_index].x;
		UVs[i + 1].x = atlas_left_top[tex_index].x;
		UVs[i + 2].x = atlas_right_bottom[tex_index].x;
		UVs[i + 3].x = atlas_right_bottom[tex_index].x;
		UVs[i + 2].y = atlas_left_top[tex_index].y;
		UVs[i + 3].y = atlas_right_bottom[tex_index].y;
		UVs[i].y = atlas_right_bottom[tex_index].y;
		UVs[i + 1].y = atlas_left_top[tex_index].y;

		// quadIndex advances only after all four corners are written.
		quadIndex++;
	}

	/// <summary>
	/// Like DrawQuadRotated, except alpha is zero along one side, so vertex colour interpolation
	/// fades the quad across its width.
	/// </summary>
	public void DrawQuadRotatedFadedLR(Vector2 position, Vector2 scale, float rotation, Color color, int tex_index, bool fade_left) {
		if (quadIndex >= numTotalQuads) {
			return;
		}
		float sin = Mathf.Sin(rotation);
		float cos = Mathf.Cos(rotation);
		int i = quadIndex * 4;

		vertices[i].x = position.x - cos * scale.x - sin * scale.y;
		vertices[i + 1].x = position.x - cos * scale.x + sin * scale.y;
		vertices[i + 2].x = position.x + cos * scale.x + sin * scale.y;
		vertices[i + 3].x = position.x + cos * scale.x - sin * scale.y;
		vertices[i].y = -position.y - cos * scale.y + sin * scale.x;
		vertices[i + 1].y = -position.y + cos * scale.y + sin * scale.x;
		vertices[i + 2].y = -position.y + cos * scale.y - sin * scale.x;
		vertices[i + 3].y = -position.y - cos * scale.y - sin * scale.x;
		z_offset += z_offset_inc;
		vertices[i].z = vertices[i + 1].z = vertices[i + 2].z = vertices[i + 3].z = z_offset;
		colors[i] = colors[i + 1] = colors[i + 2] = colors[i + 3] = color;
		// fade_left clears alpha on corners 0 and 1, the -scale.x edge before rotation; otherwise
		// it clears corners 2 and 3. The opposite edge keeps color.a.
		if (fade_left) {
			colors[i].a = 0.0f;
			colors[i + 1].a = 0.0f;
		} else {
			colors[i + 2].a = 0.0f;
			colors[i + 3].a = 0.0f;
		}

		UVs[i].x = atlas_left_top[tex_index].x;
		UVs[i + 1].x = atlas_left_top[tex_index].x;
		UVs[i + 2].x = atlas_right_bottom[tex_index].x;
		UVs[i + 3].x = atlas_right_bottom[tex_index].x;
		UVs[i + 2].y = atlas_left_top[tex_index].y;
		UVs[i + 3].y = atlas_right_bottom[tex_index].y;
		UVs[i].y = atlas_right_bottom[tex_index].y;
		UVs[i + 1].y = atlas_left_top[tex_index].y;

		quadIndex++;
	}

	/// <summary>
	/// Same as DrawQuadRotated, but the depth argument is added to the running z_offset, so the
	/// quad sits near a chosen layer while still stepping per quad. For example, depth 10 with
	/// z_offset reaching 0.3 gives z 10.3.
	/// </summary>
	public void DrawQuadRotatedDepth(Vector2 position, float depth, Vector2 scale, float rotation, Color color, int tex_index) {
		if (quadIndex >= numTotalQuads) {
			return;
		}
		float sin = Mathf.Sin(rotation);
		float cos = Mathf.Cos(rotation);
		int i = quadIndex * 4;

		vertices[i].x = position.x - cos * scale.x - sin * scale.y;
		vertices[i + 1].x = position.x - cos * scale.x + sin * scale.y;
		vertices[i + 2].x = position.x + cos * scale.x + sin * scale.y;
		vertices[i + 3].x = position.x + cos * scale.x - sin * scale.y;
		vertices[i].y = -position.y - cos * scale.y + sin * scale.x;
		vertices[i + 1].y = -position.y + cos * scale.y + sin * scale.x;
		vertices[i + 2].y = -position.y + cos * scale.y - sin * scale.x;
		vertices[i + 3].y = -position.y - cos * scale.y - sin * scale.x;
		z_offset += z_offset_inc;
		vertices[i].z = vertices[i + 1].z = vertices[i + 2].z = vertices[i + 3].z = depth + z_offset;
		colors[i] = colors[i + 1] = colors[i + 2] = colors[i + 3] = color;

		UVs[i].x = atlas_left_top[tex_index].x;
		UVs[i + 1].x = atlas_left_top[tex_index].x;
		UVs[i + 2].x = atlas_right_bottom[tex_index].x;
		UVs[i + 3].x = atlas_right_bottom[tex_index].x;
		UVs[i + 2].y = atlas_left_top[tex_index].y;
		UVs[i + 3].y = atlas_right_bottom[tex_index].y;
		UVs[i].y = atlas_right_bottom[tex_index].y;
		UVs[i + 1].y = atlas_left_top[tex_index].y;

		quadIndex++;
	}

	// Draw a quad
	public void DrawQuad(Vector2 position, Vector2 scale, Color color, int tex_index) {
		// Axis-aligned version of DrawQuadRotated. For example, position (10, 5) with scale (2, 1)
		// spans x 8 to 12 and mesh y -6 to -4.
		if (quadIndex >= numTotalQuads) {
			return;
		}

		int i = quadIndex * 4;

		vertices[i].x = position.x - scale.x;
		vertices[i + 1].x = position.x - scale.x;
		vertices[i + 2].x = position.x + scale.x;
		vertices[i + 3].x = position.x + scale.x;
		vertices[i].y = -position.y - scale.y;
		vertices[i + 1].y = -position.y + scale.y;
		vertices[i + 2].y = -position.y + scale.y;
		vertices[i + 3].y = -position.y - scale.y;
		z_offset += z_offset_inc;
		vertices[i].z = vertices[i + 1].z = vertices[i + 2].z = vertices[i + 3].z = z_offset;
		colors[i] = colors[i + 1] = colors[i + 2] = colors[i + 3] = color;

		UVs[i].x = atlas_left_top[tex_index].x;
		UVs[i + 1].x = atlas_left_top[tex_index].x;
		UVs[i + 2].x = atlas_right_bottom[tex_index].x;
		UVs[i + 3].x = atlas_right_bottom[tex_index].x;
		UVs[i + 2].y = atlas_left_top[tex_index].y;
		UVs[i + 3].y = atlas_right_bottom[tex_index].y;
		UVs[i].y = atlas_right_bottom[tex_index].y;
		UVs[i + 1].y = atlas_left_top[tex_index].y;

		quadIndex++;
	} // end of DrawQuad

	// Draw a quad
	public void DrawQuadUI(Vector2 position, float w, float h, Color color, float alpha, int tex_index) {
		// w and h are the half-width and half-height, so the quad is 2w by 2h; otherwise it
		// matches DrawQuad.
		if (quadIndex >= numTotalQuads) {
			return;
		}
		// alpha replaces the colour's own alpha. Color is a struct, so the caller's value is unchanged.
		color.a = alpha;
		int i = quadIndex * 4;

		vertices[i].x =  position.x - w;
		vertices[i + 1].x =  position.x - w;
		vertices[i + 2].x =  position.x + w;
		vertices[i + 3].x =  position.x + w;
		vertices[i].y = -position.y - h;
		vertices[i + 1].y = -position.y + h;
		vertices[i + 2].y = -position.y + h;
		vertices[i + 3].y = -position.y - h;
		z_offset += z_offset_inc;
		vertices[i].z = vertices[i + 1].z = vertices[i + 2].z = vertices[i + 3].z = z_offset;
		colors[i] = colors[i + 1] = colors[i + 2] = colors[i + 3] = color;

		UVs[i].x = atlas_left_top[tex_index].x;
		UVs[i + 1].x = atlas_left_top[tex_index].x;
		UVs[i + 2].x = atlas_right_bottom[tex_index].x;
		UVs[i + 3].x = atlas_right_bottom[tex_index].x;
		UVs[i + 2].y = atlas_left_top[tex_index].y;
		UVs[i + 3].y = atlas_right_bottom[tex_index].y;
		UVs[i].y = atlas_right_bottom[tex_index].y;
		UVs[i + 1].y = atlas_left_top[tex_index].y;

		quadIndex++;
	} // end of DrawQuadUI

	/// <summary>
	/// Rotated form of DrawQuadUI: w and h are rotated exactly as scale is in DrawQuadRotated, and
	/// alpha replaces color.a only in the local copy.
	/// </summary>
	public void DrawQuadUIRotated(Vector2 position, float w, float h, float rotation, Color color, float alpha, int tex_index) {
		if (quadIndex >= numTotalQuads) {
			return;
		}
		float sin = Mathf.Sin(rotation);
		float cos = Mathf.Cos(rotation);
		color.a = alpha;
		int i = quadIndex * 4;
		vertices[i].x = position.x - cos * w - sin * h;
		vertices[i + 1].x = position.x - cos * w + sin * h;
		vertices[i + 2].x = position.x + cos * w + sin * h;
		vertices[i + 3].x = position.x + cos * w - sin * h;
		vertices[i].y = -position.y - cos * h + sin * w;
		vertices[i + 1].y = -position.y + cos * h + sin * w;
		vertices[i + 2].y = -position.y + cos * h - sin * w;
		vertices[i + 3].y = -position.y - cos * h - sin * w;
		z_offset += z_offset_inc;
		vertices[i].z = vertices[i + 1].z = vertices[i + 2].z = vertices[i + 3].z = z_offset;
		colors[i] = colors[i + 1] = colors[i + 2] = colors[i + 3] = color;

		UVs[i].x = atlas_left_top[tex_index].x;
		UVs[i + 1].x = atlas_left_top[tex_index].x;
		UVs[i + 2].x = atlas_right_bottom[tex_index].x;
		UVs[i + 3].x = atlas_right_bottom[tex_index].x;
		UVs[i + 2].y = atlas_left_top[tex_index].y;
		UVs[i + 3].y = atlas_right_bottom[tex_index].y;
		UVs[i].y = atlas_right_bottom[tex_index].y;
		UVs[i + 1].y = atlas_left_top[tex_index].y;

		quadIndex++;
	} // end of DrawQuadUIRotated

	/// <summary>
	/// Same geometry as DrawQuadUIRotated, but with V swapped so the image is mirrored top to
	/// bottom.
	/// </summary>
	public void DrawQuadUIRotatedFlip(Vector2 position, float w, float h, float rotation, Color color, float alpha, int tex_index) {
		if (quadIndex >= numTotalQuads) {
			return;
		}
		float sin = Mathf.Sin(rotation);
		float cos = Mathf.Cos(rotation);
		color.a = alpha;
		int i = quadIndex * 4;
		vertices[i].x = position.x - cos * w - sin * h;
		vertices[i + 1].x = position.x - cos * w + sin * h;
		vertices[i + 2].x = position.x + cos * w + sin * h;
		vertices[i + 3].x = position.x + cos * w - sin * h;
		vertices[i].y = -position.y - cos * h + sin * w;
		vertices[i + 1].y = -position.y + cos * h + sin * w;
		vertices[i + 2].y = -position.y + cos * h - sin * w;
		vertices[i + 3].y = -position.y - cos * h - sin * w;
		z_offset += z_offset_inc;
		vertices[i].z = vertices[i + 1].z = vertices[i + 2].z = vertices[i + 3].z = z_offset;
		colors[i] = colors[i + 1] = colors[i + 2] = colors[i + 3] = color;

		UVs[i].x = atlas_left_top[tex_index].x;
		UVs[i + 1].x = atlas_left_top[tex_index].x;
		UVs[i + 2].x = atlas_right_bottom[tex_index].x;
		UVs[i + 3].x = atlas_right_bottom[tex_index].x;
		// Flipped V: the lower corners 0 and 3 take atlas_left_top.y and the upper corners 1 and 2
		// take atlas_right_bottom.y, the reverse of the normal mapping.
		UVs[i].y = atlas_left_top[tex_index].y;
		UVs[i + 1].y = atlas_right_bottom[tex_index].y;
		UVs[i + 2].y = atlas_right_bottom[tex_index].y;
		UVs[i + 3].y = atlas_left_top[tex_index].y;

		quadIndex++;
	} // end of DrawQuadUIRotatedFlip

	/// <summary>
	/// Draws a vertical bar as three stacked quads from one atlas entry: a bottom cap, a body of
	/// any height and a top cap. The bar starts at position and grows upward in mesh y; it is 2 *
	/// scale.x wide and height + 2 * scale.y tall. For position.y 0, scale.y 4 and height 20, the
	/// three quads span mesh y -4 to 0, 0 to 20 and 20 to 24.
	/// </summary>
	public void DrawBarVertical(Vector2 position, Vector2 scale, float height, Color color, int tex_index) {
		// All three quads must fit, so the bar is skipped unless quadIndex + 3 <= numTotalQuads,
		// and no bar is ever drawn partly.
		if (quadIndex >= numTotalQuads - 2) {
			return;	// not enough quads left
		}

		int i = quadIndex * 4;
		vertices[i].x = position.x - scale.x;
		vertices[i + 1].x = position.x - scale.x;
		vertices[i + 2].x = position.x + scale.x;
		vertices[i + 3].x = position.x + scale.x;
		vertices[i].y = -position.y - scale.y;
		vertices[i + 1].y = -position.y;
		vertices[i + 2].y = -position.y;
		vertices[i + 3].y = -position.y - scale.y;
		z_offset += z_offset_inc;
		vertices[i].z = vertices[i + 1].z = vertices[i + 2].z = vertices[i + 3].z = z_offset;
		colors[i] = colors[i + 1] = colors[i + 2] = colors[i + 3] = color;

		UVs[i].x = atlas_left_top[tex_index].x;
		UVs[i + 1].x = atlas_left_top[tex_index].x;
		UVs[i + 2].x = atlas_right_bottom[tex_index].x;
		UVs[i + 3].x = atlas_right_bottom[tex_index].x;
		// This is the V midpoint of the entry. The bottom cap maps atlas_right_bottom.y on its
		// lower edge up to this midpoint on its upper edge.
		UVs[i + 2].y = (atlas_left_top[tex_index].y + atlas_right_bottom[tex_index].y) * 0.5f; 
		UVs[i + 3].y = atlas_right_bottom[tex_index].y;
		UVs[i].y = atlas_right_bottom[tex_index].y;
		UVs[i + 1].y = UVs[i + 2].y;

		quadIndex++;

		i = quadIndex * 4;
		vertices[i].x = position.x - scale.x;
		vertices[i + 1].x = position.x - scale.x;
		vertices[i + 2].x = position.x + scale.x;
		vertices[i + 3].x = position.x + scale.x;
		vertices[i].y = -position.y;
		vertices[i + 1].y = -position.y + height;
		vertices[i + 2].y = -position.y + height;
		vertices[i + 3].y = -position.y;
		z_offset += z_offset_inc;
		vertices[i].z = vertices[i + 1].z = vertices[i + 2].z = vertices[i + 3].z = z_offset;
		colors[i] = colors[i + 1] = colors[i + 2] = colors[i + 3] = color;

		UVs[i].x = atlas_left_top[tex_index].x;
		UVs[i + 1].x = atlas_left_top[tex_index].x;
		UVs[i + 2].x = atlas_right_bottom[tex_index].x;
		UVs[i + 3].x = atlas_right_bottom[tex_index].x;
		// Every body corner uses the midpoint V, so one texture row is stretched over the body,
		// and changing height never distorts the caps.
		UVs[i + 2].y = (atlas_left_top[tex_index].y + atlas_right_bottom[tex_index].y) * 0.5f;
		UVs[i + 3].y = UVs[i + 2].y;
		UVs[i].y = UVs[i + 2].y;
		UVs[i + 1].y = UVs[i + 2].y;

		quadIndex++;

		i = quadIndex * 4;
		vertices[i].x = position.x - scale.x;
		vertices[i + 1].x = position.x - scale.x;
		vertices[i + 2].x = position.x + scale.x;
		vertices[i + 3].x = position.x + scale.x;
		vertices[i].y = -position.y + height;
		vertices[i + 1].y = -position.y + height + scale.y;
		vertices[i + 2].y = -position.y + height + scale.y;
		vertices[i + 3].y = -position.y + height;
		z_offset += z_offset_inc;
		vertices[i].z = vertices[i + 1].z = vertices[i + 2].z = vertices[i + 3].z = z_offset;
		colors[i] = colors[i + 1] = colors[i + 2] = colors[i + 3] = color;

		UVs[i].x = atlas_left_top[tex_index].x;
		UVs[i + 1].x = atlas_left_top[tex_index].x;
		UVs[i + 2].x = atlas_right_bottom[tex_index].x;
		UVs[i + 3].x = atlas_right_bottom[tex_index].x;
		// The top cap maps the midpoint on its lower edge up to atlas_left_top.y, mirroring the
		// bottom cap.
		UVs[i + 2].y = atlas_left_top[tex_index].y;
		UVs[i + 3].y = (atlas_left_top[tex_index].y + atlas_right_bottom[tex_index].y) * 0.5f;
		UVs[i].y = UVs[i + 3].y;
		UVs[i + 1].y = atlas_left_top[tex_index].y;

		quadIndex++;
	} // end of DrawBarVertical

	// Draw a quad
	public void DrawQuadRotatedFaded(Vector2 position, Vector2 scale, float rotation, Color color, int tex_index, int dir) {
		// Rotated quad whose alpha drops to zero along the edge chosen by dir, named in mesh space
		// before rotation: 0 is left (corners 0 and 1), 1 top (1 and 2), 2 right (2 and 3) and 3
		// bottom (3 and 0). Any other dir leaves all four corners at color.a.
		if (quadIndex >= numTotalQuads) {
			return;
		}
		float sin = Mathf.Sin(rotation);
		float cos = Mathf.Cos(rotation);
		int i = quadIndex * 4;

		vertices[i].x = position.x - cos * scale.x - sin * scale.y;
		vertices[i + 1].x = position.x - cos * scale.x + sin * scale.y;
		vertices[i + 2].x = position.x + cos * scale.x + sin * scale.y;
		vertices[i + 3].x = position.x + cos * scale.x - sin * scale.y;
		vertices[i].y = -position.y - cos * scale.y + sin * scale.x;
		vertices[i + 1].y = -position.y + cos * scale.y + sin * scale.x;
		vertices[i + 2].y = -position.y + cos * scale.y - sin * scale.x;
		vertices[i + 3].y = -position.y - cos * scale.y - sin * scale.x;
		z_offset += z_offset_inc;
		vertices[i].z = vertices[i + 1].z = vertices[i + 2].z = vertices[i + 3].z = z_offset;

		colors[i] = colors[i + 1] = colors[i + 2] = colors[i + 3] = color;

		switch (dir) {
			case 0: // Left
				colors[i].a = 0;
				colors[i + 1].a = 0;
				break;
			case 1: // Top
				colors[i + 1].a = 0;
				colors[i + 2].a = 0;
				break;
			case 2: // Right
				colors[i + 2].a = 0;
				colors[i + 3].a = 0;
				break;
			case 3: // Bottom
				colors[i + 3].a = 0;
				colors[i].a = 0;
				break;
		}

		UVs[i].x = atlas_left_top[tex_index].x;
		UVs[i + 1].x = atlas_left_top[tex_index].x;
		UVs[i + 2].x = atlas_right_bottom[tex_index].x;
		UVs[i + 3].x = atlas_right_bottom[tex_index].x;
		UVs[i + 2].y = atlas_left_top[tex_index].y;
		UVs[i + 3].y = atlas_right_bottom[tex_index].y;
		UVs[i].y = atlas_right_bottom[tex_index].y;
		UVs[i + 1].y = atlas_left_top[tex_index].y;

		quadIndex++;
	} // end of DrawQuadRotatedFaded

	/// <summary>
	/// Axis-aligned quad like DrawQuad; flip true swaps V, mirroring the image top to bottom with
	/// the same mapping as DrawQuadUIRotatedFlip.
	/// </summary>
	public void DrawQuadFlip(Vector2 position, Vector2 scale, Color color, int tex_index, bool flip) {
		if (quadIndex >= numTotalQuads) {
			return;
		}

		int i = quadIndex * 4;

		vertices[i].x = position.x - scale.x;
		vertices[i + 1].x = position.x - scale.x;
		vertices[i + 2].x = position.x + scale.x;
		vertices[i + 3].x = position.x + scale.x;
		vertices[i].y = -position.y - scale.y;
		vertices[i + 1].y = -position.y + scale.y;
		vertices[i + 2].y = -position.y + scale.y;
		vertices[i + 3].y = -position.y - scale.y;
		z_offset += z_offset_inc;
		vertices[i].z = vertices[i + 1].z = vertices[i + 2].z = vertices[i + 3].z = z_offset;
		colors[i] = colors[i + 1] = colors[i + 2] = colors[i + 3] = color;

		if (!flip) {
			UVs[i].x = atlas_left_top[tex_index].x;
			UVs[i + 1].x = atlas_left_top[tex_index].x;
			UVs[i + 2].x = atlas_right_bottom[tex_index].x;
			UVs[i + 3].x = atlas_right_bottom[tex_index].x;
			UVs[i + 2].y = atlas_left_top[tex_index].y;
			UVs[i + 3].y = atlas_right_bottom[tex_index].y;
			UVs[i].y = atlas_right_bottom[tex_index].y;
			UVs[i + 1].y = atlas_left_top[tex_index].y;
		} else {
			UVs[i].x = atlas_left_top[tex_index].x;
			UVs[i + 1].x = atlas_left_top[tex_index].x;
			UVs[i + 2].x = atlas_right_bottom[tex_index].x;
			UVs[i + 3].x = atlas_right_bottom[tex_index].x;
			UVs[i].y = atlas_left_top[tex_index].y;
			UVs[i + 1].y = atlas_right_bottom[tex_index].y;
			UVs[i + 2].y = atlas_right_bottom[tex_index].y;
			UVs[i + 3].y = atlas_left_top[tex_index].y;

		}

		quadIndex++;
	} // end of DrawQuadFlip

	/// <summary>
	/// A DrawQuad-shaped quad whose half-height is scale.y * partial, shrinking about its centre.
	/// partial 1 gives the full height and partial 0.5 half of it, and flip swaps V as in
	/// DrawQuadFlip.
	/// </summary>
	public void DrawQuadPartial(Vector2 position, Vector2 scale, Color color, float partial, int tex_index, bool flip) {
		if (quadIndex >= numTotalQuads) {
			return;
		}

		int i = quadIndex * 4;

		vertices[i].x = position.x - scale.x;
		vertices[i + 1].x = position.x - scale.x;
		vertices[i + 2].x = position.x + scale.x;
		vertices[i + 3].x = position.x + scale.x;
		vertices[i].y = -position.y - scale.y * partial;
		vertices[i + 1].y = -position.y + scale.y * partial;
		vertices[i + 2].y = -position.y + scale.y * partial;
		vertices[i + 3].y = -position.y - scale.y * partial;
		z_offset += z_offset_inc;
		vertices[i].z = vertices[i + 1].z = vertices[i + 2].z = vertices[i + 3].z = z_offset;
		colors[i] = colors[i + 1] = colors[i + 2] = colors[i + 3] = color;

		// ty1 and ty2 take weights 0.5 - partial / 2 and 0.5 + partial / 2 between the entry's top
		// and bottom V, symmetric about 0.5. partial 1 gives weights 0 and 1, partial 0.5 gives
		// 0.25 and 0.75, and partial 0 gives 0.5 for both, where the quad also has no height.
		float ty1 = WeightedAverage(atlas_left_top[tex_index].y, atlas_right_bottom[tex_index].y, 0.5f - partial * 0.5f);
		float ty2 = WeightedAverage(atlas_left_top[tex_index].y, atlas_right_bottom[tex_index].y, 0.5f + partial * 0.5f);
		if (!flip) {
			UVs[i].x = atlas_left_top[tex_index].x;
			UVs[i + 1].x = atlas_left_top[tex_index].x;
			UVs[i + 2].x = atlas_right_bottom[tex_index].x;
			UVs[i + 3].x = atlas_right_bottom[tex_index].x;
			UVs[i + 2].y = ty1;
			UVs[i + 3].y = ty2;
			UVs[i].y = ty2;
			UVs[i + 1].y = ty1;

		} else {
			UVs[i].x = atlas_left_top[tex_index].x;
			UVs[i + 1].x = atlas_left_top[tex_index].x;
			UVs[i + 2].x = atlas_right_bottom[tex_index].x;
			UVs[i + 3].x = atlas_right_bottom[tex_index].x;
			UVs[i].y = ty1;
			UVs[i + 1].y = ty2;
			UVs[i + 2].y = ty2;
			UVs[i + 3].y = ty1;
		}

		quadIndex++;
	} // end of DrawQuadPartial

	/// <summary>
	/// Rotated form of DrawQuadPartial: partial shrinks only the local scale.y extent before
	/// rotation, so the quad is cut along its own axis, not along screen y.
	/// </summary>
	public void DrawQuadPartialRotated(Vector2 position, Vector2 scale, float rotation, Color color, float partial, int tex_index, bool flip) {
		if (quadIndex >= numTotalQuads) {
			return;
		}

		float sin = Mathf.Sin(rotation);
		float cos = Mathf.Cos(rotation);
		int i = quadIndex * 4;


		// scale.y * partial takes the place of scale.y in every corner term, while the scale.x
		// terms are unchanged.
		vertices[i].x = position.x - cos * scale.x - sin * scale.y * partial;
		vertices[i + 1].x = position.x - cos * scale.x + sin * scale.y * partial;
		vertices[i + 2].x = position.x + cos * scale.x + sin * scale.y * partial;
		vertices[i + 3].x = position.x + cos * scale.x - sin * scale.y * partial;
		vertices[i].y = -position.y - cos * scale.y * partial + sin * scale.x;
		vertices[i + 1].y = -position.y + cos * scale.y * partial + sin * scale.x;
		vertices[i + 2].y = -position.y + cos * scale.y * partial - sin * scale.x;
		vertices[i + 3].y = -position.y - cos * scale.y * partial - sin * scale.x;
		z_offset += z_offset_inc;
		vertices[i].z = vertices[i + 1].z = vertices[i + 2].z = vertices[i + 3].z = z_offset;
		colors[i] = colors[i + 1] = colors[i + 2] = colors[i + 3] = color;


		float ty1 = WeightedAverage(atlas_left_top[tex_index].y, atlas_right_bottom[tex_index].y, 0.5f - partial * 0.5f);
		float ty2 = WeightedAverage(atlas_left_top[tex_index].y, atlas_right_bottom[tex_index].y, 0.5f + partial * 0.5f);
		if (!flip) {
			UVs[i].x = atlas_left_top[tex_index].x;
			UVs[i + 1].x = atlas_left_top[tex_index].x;
			UVs[i + 2].x = atlas_right_bottom[tex_index].x;
			UVs[i + 3].x = atlas_right_bottom[tex_index].x;
			UVs[i + 2].y = ty1;
			UVs[i + 3].y = ty2;
			UVs[i].y = ty2;
			UVs[i + 1].y = ty1;

		} else {
			UVs[i].x = atlas_left_top[tex_index].x;
			UVs[i + 1].x = atlas_left_top[tex_index].x;
			UVs[i + 2].x = atlas_right_bottom[tex_index].x;
			UVs[i + 3].x = atlas_right_bottom[tex_index].x;
			UVs[i].y = ty1;
			UVs[i + 1].y = ty2;
			UVs[i + 2].y = ty2;
			UVs[i + 3].y = ty1;
		}


		quadIndex++;
	} // end of DrawQuadPartialRotated
      
} // end of CrossfireGame    
} // end of Crossfire
