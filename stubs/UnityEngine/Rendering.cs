// Stand-in for the Unity engine's renderer and its values (vectors, colours, materials, meshes, textures), plain:
// it keeps what the scripts set and draws nothing.
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public override string ToString() {
			return $"({x:F1}, {y:F1})";
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public static Color white => new Color(1, 1, 1, 1);

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Renderer : Component {
		Material instance;

		public Material material => instance ??= new Material();
	}

	public class Material : Object {
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Texture2D mainTexture { get; set; }

		public void SetFloat(string propertyName, float value) {
			floats[propertyName] = value;
		}

		public float GetFloat(string propertyName) {
			return floats.TryGetValue(propertyName, out var value) ? value : 0;
		}
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh { get; set; }
	}

	public class Mesh : Object {
		Vector2[] uvs = new Vector2[0];

		/// <summary>
		/// A copy of the mesh's texture coordinates, as in Unity: change it, then set it back.
		/// </summary>
		public Vector2[] uv {
			get => (Vector2[])uvs.Clone();
			set => uvs = (Vector2[])value.Clone();
		}
	}

	public class Texture2D : Object {
	}
}
