// Stand-in for the Unity engine's rendering data (not the real engine): Renderer, MeshRenderer, MeshFilter,
// Mesh, Material, Shader, Texture, Texture2D, RenderTexture, Sprite, GUI and Handheld. Nothing is drawn and
// no movie plays: these hold data only (a Texture2D keeps its pixels in memory, a RenderTexture is blank since
// no camera renders into it). Renderer.material and MeshFilter.mesh give a per-component copy of the shared
// asset on first use, as Unity does.
using System;
using System.IO;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_Material;
		int m_OwnedBy; // instance id of the renderer that owns m_Material as its own copy (0: shared)

		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get => m_Material; set { m_Material = value; m_OwnedBy = 0; } }

		/// <summary>This renderer's own copy of sharedMaterial, made on first get; setting assigns it as its own.</summary>
		public Material material
		{
			get
			{
				if (m_Material != null && m_OwnedBy != GetInstanceID())
				{
					m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
					m_OwnedBy = GetInstanceID();
				}
				return m_Material;
			}
			set { m_Material = value; m_OwnedBy = GetInstanceID(); }
		}
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		int m_OwnedBy;

		public Mesh sharedMesh { get => m_Mesh; set { m_Mesh = value; m_OwnedBy = 0; } }

		/// <summary>This filter's own copy of sharedMesh (a new empty mesh if there is none), made on first get.</summary>
		public Mesh mesh
		{
			get
			{
				if (m_Mesh == null) { m_Mesh = new Mesh(); m_OwnedBy = GetInstanceID(); }
				else if (m_OwnedBy != GetInstanceID()) { m_Mesh = m_Mesh.Copy(); m_OwnedBy = GetInstanceID(); }
				return m_Mesh;
			}
			set { m_Mesh = value; m_OwnedBy = GetInstanceID(); }
		}
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0], m_Normals = new Vector3[0];
		Vector2[] m_Uv = new Vector2[0];
		int[] m_Triangles = new int[0];

		public Mesh() { }

		internal Mesh Copy() => new Mesh
		{
			name = name + " Instance", m_Vertices = m_Vertices, m_Normals = m_Normals, m_Uv = m_Uv,
			m_Triangles = m_Triangles, bounds = bounds,
		};

		// The arrays are copied in and out, as Unity's are; setting vertices or triangles refits the bounds.
		public Vector3[] vertices { get => (Vector3[])m_Vertices.Clone(); set { m_Vertices = Copy(value); RecalculateBounds(); } }
		public Vector3[] normals { get => (Vector3[])m_Normals.Clone(); set => m_Normals = Copy(value); }
		public Vector2[] uv { get => (Vector2[])m_Uv.Clone(); set => m_Uv = Copy(value); }
		public Bounds bounds { get; set; }

		/// <summary>Triangle indices; an index outside the vertices is refused with an error, as Unity does.</summary>
		public int[] triangles
		{
			get => (int[])m_Triangles.Clone();
			set
			{
				int[] t = Copy(value);
				foreach (int i in t)
					if (i < 0 || i >= m_Vertices.Length) { Debug.LogError("Mesh.triangles: index " + i + " out of the vertices"); return; }
				m_Triangles = t;
				RecalculateBounds();
			}
		}

		static T[] Copy<T>(T[] a) => a == null ? new T[0] : (T[])a.Clone();

		public void Clear()
		{
			m_Vertices = new Vector3[0]; m_Normals = new Vector3[0]; m_Uv = new Vector2[0];
			m_Triangles = new int[0];
			bounds = default(Bounds);
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { bounds = default(Bounds); return; }
			var b = new Bounds(m_Vertices[0], Vector3.zero);
			foreach (var v in m_Vertices) b.Encapsulate(v);
			bounds = b;
		}

		/// <summary>Each vertex gets the normalised sum of its triangles' (area-weighted) normals.</summary>
		public void RecalculateNormals()
		{
			var n = new Vector3[m_Vertices.Length];
			for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
			{
				int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
				Vector3 f = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
				n[a] += f; n[b] += f; n[c] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			m_Normals = n;
		}
	}

	public class Shader : Object
	{
		/// <summary>Shaders are not compiled here: any name gives a shader of that name.</summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture;
		}
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		Color[] m_Pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			Resize(width, height);
			this.format = format;
		}
		public TextureFormat format { get; private set; }

		void Resize(int w, int h) { width = Math.Max(1, w); height = Math.Max(1, h); m_Pixels = new Color[width * height]; }

		/// <summary>Coordinates outside the texture are clamped to its edge.</summary>
		public Color GetPixel(int x, int y) => m_Pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = color;
		}
		public Color[] GetPixels() => (Color[])m_Pixels.Clone();
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			if (colors == null || colors.Length < blockWidth * blockHeight)
				throw new ArgumentException("Array size must be at least width*height");
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}

		/// <summary>Reads the source rectangle of RenderTexture.active (or the screen) to (destX, destY). Nothing
		/// renders here, so the source is blank: the area becomes transparent black.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
		{
			int w = Mathf.RoundToInt(source.width), h = Mathf.RoundToInt(source.height);
			for (int j = 0; j < h; j++)
				for (int i = 0; i < w; i++) SetPixel(destX + i, destY + j, Color.clear);
		}

		/// <summary>Unity uploads the pixels to the GPU here; there is none, the pixels live in memory only.</summary>
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }

		// Not real PNG/JPEG: "RGBA", width and height (int32 little endian), then 4 bytes a pixel, bottom row first.
		public byte[] EncodeToPNG()
		{
			var ms = new MemoryStream();
			var w = new BinaryWriter(ms);
			w.Write(new[] { (byte)'R', (byte)'G', (byte)'B', (byte)'A' });
			w.Write(width); w.Write(height);
			foreach (var c in m_Pixels)
				for (int k = 0; k < 4; k++) w.Write((byte)Mathf.RoundToInt(Mathf.Clamp01(c[k]) * 255f));
			return ms.ToArray();
		}
		public byte[] EncodeToJPG(int quality = 75) => EncodeToPNG();

		/// <summary>Loads the stand-in's own encoding (pixels and size), or takes the size of a real PNG (blank
		/// pixels, nothing is decoded); false for anything else.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			if (data[0] == 'R' && data[1] == 'G' && data[2] == 'B' && data[3] == 'A')
			{
				int w = BitConverter.ToInt32(data, 4), h = BitConverter.ToInt32(data, 8);
				if (w <= 0 || h <= 0 || data.Length < 12 + w * h * 4) return false;
				Resize(w, h);
				for (int i = 0; i < m_Pixels.Length; i++)
					m_Pixels[i] = new Color(data[12 + i * 4] / 255f, data[13 + i * 4] / 255f, data[14 + i * 4] / 255f, data[15 + i * 4] / 255f);
				return true;
			}
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				Resize(BigEndian(data, 16), BigEndian(data, 20));
				return true;
			}
			return false;
		}
		static int BigEndian(byte[] d, int i) => (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3];
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width; this.height = height; this.depth = depth;
		}
		public int depth { get; set; }
		public static RenderTexture active { get; set; }
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public Texture2D texture { get; private set; }
		/// <summary>In pixels from the rect's bottom left, as Unity gives it.</summary>
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		/// <summary>pivot is normalised (0..1) over the rect.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) => new Sprite
		{
			texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit,
			pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
		};
	}

	public static class GUI
	{
		/// <summary>Immediate-mode drawing: nothing is drawn in this stand-in.</summary>
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend) { }
	}

	public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
	public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }

	public static class Handheld
	{
		/// <summary>No movie plays: logs "movie: PATH" and returns at once.</summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Debug.Log("movie: " + path);
			return true;
		}
		public static bool PlayFullScreenMovie(string path) =>
			PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit);
	}
}
