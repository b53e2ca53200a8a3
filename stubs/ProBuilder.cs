// Stand-in for ProBuilder (ProBuilder2.Common): builds the plane's faces and vertices for real and
// records each face's material and colour; making and refreshing the mesh is the renderer's part.
using System.Collections.Generic;
using UnityEngine;

namespace ProBuilder2.Common
{
	public enum Axis
	{
		Up
	}

	public static class pb_Constant
	{
		public static Material DefaultMaterial = new Material();
	}

	public class pb_Face
	{
		public int[] distinctIndices;
		public Material material;
		public Color color = Color.white;
	}

	public class pb_Object : MonoBehaviour
	{
		public pb_Face[] faces;
		public Vector3[] vertices;

		public void SetFaceMaterial(pb_Face[] faces, Material material)
		{
			foreach (pb_Face face in faces) face.material = material;
		}

		public void SetFaceColor(pb_Face face, Color color) => face.color = color;

		public void ToMesh()
		{
		}

		public void Refresh()
		{
		}

		public void RefreshColors()
		{
		}
	}

	public static class pb_ShapeGenerator
	{
		/// <summary>A grid of (widthCuts + 1) x (heightCuts + 1) quads on the xz plane, centred on a new object.</summary>
		public static pb_Object PlaneGenerator(float width, float height, int widthCuts, int heightCuts, Axis axis, bool smooth)
		{
			pb_Object plane = new GameObject("Plane").AddComponent<pb_Object>();
			int columns = widthCuts + 1, rows = heightCuts + 1;
			List<Vector3> vertices = new List<Vector3>();
			List<pb_Face> faces = new List<pb_Face>();
			for (int row = 0; row < rows; row++)
			{
				for (int column = 0; column < columns; column++)
				{
					float x0 = width * ((float)column / columns - 0.5f), x1 = width * ((float)(column + 1) / columns - 0.5f);
					float z0 = height * ((float)row / rows - 0.5f), z1 = height * ((float)(row + 1) / rows - 0.5f);
					int first = vertices.Count;
					vertices.AddRange(new[] { new Vector3(x0, 0f, z0), new Vector3(x1, 0f, z0), new Vector3(x0, 0f, z1), new Vector3(x1, 0f, z1) });
					faces.Add(new pb_Face { distinctIndices = new[] { first, first + 1, first + 2, first + 3 } });
				}
			}
			plane.vertices = vertices.ToArray();
			plane.faces = faces.ToArray();
			return plane;
		}
	}
}
