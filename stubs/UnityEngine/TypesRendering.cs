// Stand-in for Unity's engine: cameras, textures, materials, meshes and renderers (headless, no drawing).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	/// <summary>
	/// Headless pixel store for Unity's rendering types. Texture2D and RenderTexture keep colours
	/// in flat row-major arrays indexed y * width + x. Camera.Render only fills its target texture,
	/// ReadPixels copies from RenderTexture.active, and EncodeToPNG writes those pixels as PNG
	/// bytes. Materials and meshes hold plain data, with per-renderer and per-filter instance
	/// copies.
	/// </summary>
	public enum TextureFormat
	{
		RGB24 = 3
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0
	}

	public enum RenderTextureReadWrite
	{
		sRGB = 2
	}

	public class Texture : Object
	{
		protected int m_Width;
		protected int m_Height;

		public virtual int width { get { return m_Width; } }
		public virtual int height { get { return m_Height; } }
	}

	public class Texture2D : Texture
	{
		private Color[] m_Pixels;
		private readonly TextureFormat m_Format;

		/// <summary>
		/// mipChain is ignored and no mip levels exist, whereas Unity allocates a mip chain when it
		/// is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			m_Width = Math.Max(0, width);
			m_Height = Math.Max(0, height);
			m_Format = textureFormat;
			m_Pixels = new Color[m_Width * m_Height];
		}

		internal override Object CloneAsset()
		{
			Texture2D copy = new Texture2D(m_Width, m_Height, m_Format, false);
			copy.name = name;
			Array.Copy(m_Pixels, copy.m_Pixels, m_Pixels.Length);
			return copy;
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
			{
				return;
			}
			m_Pixels[y * m_Width + x] = color;
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture src = RenderTexture.active;
			int sx = (int)source.x;
			int sy = (int)source.y;
			int w = (int)source.width;
			int h = (int)source.height;
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					Color c = src != null ? src.GetPixel(sx + x, sy + y) : Color.black;
					SetPixel(destX + x, destY + y, c);
				}
			}
		}

		public byte[] EncodeToPNG()
		{
			bool alpha = m_Format != TextureFormat.RGB24;
			int channels = alpha ? 4 : 3;
			int stride = m_Width * channels + 1;
			byte[] raw = new byte[stride * m_Height];
			for (int row = 0; row < m_Height; row++)
			{
				int y = m_Height - 1 - row;
				int o = row * stride;
				raw[o++] = 0;
				for (int x = 0; x < m_Width; x++)
				{
					Color c = m_Pixels[y * m_Width + x];
					raw[o++] = ToByte(c.r);
					raw[o++] = ToByte(c.g);
					raw[o++] = ToByte(c.b);
					if (alpha)
					{
						raw[o++] = ToByte(c.a);
					}
				}
			}
			byte[] compressed;
			using (MemoryStream ms = new MemoryStream())
			{
				using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Fastest, true))
				{
					z.Write(raw, 0, raw.Length);
				}
				compressed = ms.ToArray();
			}
			using (MemoryStream png = new MemoryStream())
			{
				png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
				byte[] header = new byte[13];
				WriteBigEndian(header, 0, (uint)m_Width);
				WriteBigEndian(header, 4, (uint)m_Height);
				header[8] = 8;
				header[9] = (byte)(alpha ? 6 : 2);
				WriteChunk(png, "IHDR", header);
				WriteChunk(png, "IDAT", compressed);
				WriteChunk(png, "IEND", new byte[0]);
				return png.ToArray();
			}
		}

		private static byte ToByte(float f)
		{
			return (byte)Math.Round(Mathf.Clamp01(f) * 255f);
		}

		private static void WriteBigEndian(byte[] buffer, int offset, uint value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		private static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] len = new byte[4];
			WriteBigEndian(len, 0, (uint)data.Length);
			s.Write(len, 0, 4);
			byte[] typeAndData = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++)
			{
				typeAndData[i] = (byte)type[i];
			}
			Buffer.BlockCopy(data, 0, typeAndData, 4, data.Length);
			s.Write(typeAndData, 0, typeAndData.Length);
			byte[] crc = new byte[4];
			WriteBigEndian(crc, 0, Crc32(typeAndData));
			s.Write(crc, 0, 4);
		}

		private static uint[] s_CrcTable;

		private static uint Crc32(byte[] data)
		{
			if (s_CrcTable == null)
			{
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
					{
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					}
					table[n] = c;
				}
				s_CrcTable = table;
			}
			uint crc = 0xFFFFFFFFu;
			for (int i = 0; i < data.Length; i++)
			{
				crc = s_CrcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
			}
			return crc ^ 0xFFFFFFFFu;
		}
	}

	public class RenderTexture : Texture
	{
		private readonly Color[] m_Pixels;

		public static RenderTexture active;

		/// <summary>
		/// depth, format and readWrite are ignored and only the size is kept, whereas Unity creates
		/// depth and colour buffers of the given formats.
		/// </summary>
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
		{
			m_Width = Math.Max(0, width);
			m_Height = Math.Max(0, height);
			m_Pixels = new Color[m_Width * m_Height];
		}

		internal Color GetPixel(int x, int y)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
			{
				return Color.clear;
			}
			return m_Pixels[y * m_Width + x];
		}

		internal void Fill(Color color)
		{
			for (int i = 0; i < m_Pixels.Length; i++)
			{
				m_Pixels[i] = color;
			}
		}
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		private readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
		internal Renderer m_InstanceOwner;

		public Material()
		{
		}

		public Material(Material source)
		{
			if (source != null)
			{
				name = source.name;
				foreach (KeyValuePair<string, Texture> kv in source.m_Textures)
				{
					m_Textures[kv.Key] = kv.Value;
				}
				foreach (KeyValuePair<string, float> kv in source.m_Floats)
				{
					m_Floats[kv.Key] = kv.Value;
				}
				foreach (KeyValuePair<string, Vector4> kv in source.m_Vectors)
				{
					m_Vectors[kv.Key] = kv.Value;
				}
			}
		}

		public void SetTexture(string propertyName, Texture value)
		{
			m_Textures[propertyName] = value;
		}

		public void SetFloat(string propertyName, float value)
		{
			m_Floats[propertyName] = value;
		}

		public void SetVector(string propertyName, Vector4 value)
		{
			m_Vectors[propertyName] = value;
		}

		internal override Object CloneAsset()
		{
			return new Material(this);
		}
	}

	public class Renderer : Component
	{
		private Material[] m_Materials = new Material[0];
		private bool m_Enabled = true;

		public bool useLightProbes;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
		}

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0)
				{
					m_Materials = new Material[1];
				}
				m_Materials[0] = value;
			}
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < m_Materials.Length; i++)
				{
					m_Materials[i] = OwnInstance(m_Materials[i]);
				}
				return (Material[])m_Materials.Clone();
			}
			set
			{
				sharedMaterials = value;
			}
		}

		public Material material
		{
			get
			{
				if (m_Materials.Length == 0)
				{
					Material fallback = new Material();
					fallback.name = "Default-Material";
					m_Materials = new Material[] { fallback };
				}
				m_Materials[0] = OwnInstance(m_Materials[0]);
				return m_Materials[0];
			}
			set
			{
				sharedMaterial = value;
			}
		}

		private Material OwnInstance(Material source)
		{
			if (source == null || ReferenceEquals(source.m_InstanceOwner, this))
			{
				return source;
			}
			Material copy = new Material(source);
			copy.name = source.name + " (Instance)";
			copy.m_InstanceOwner = this;
			return copy;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
		public bool updateWhenOffscreen;
	}

	public struct BoneWeight
	{
		public int boneIndex0;
		public float weight0;
	}

	public class Mesh : Object
	{
		private Vector3[] m_Vertices = new Vector3[0];
		private Vector3[] m_Normals = new Vector3[0];
		private Vector2[] m_Uv = new Vector2[0];
		private int[] m_Triangles = new int[0];
		private BoneWeight[] m_BoneWeights = new BoneWeight[0];
		private Matrix4x4[] m_Bindposes = new Matrix4x4[0];
		internal MeshFilter m_InstanceOwner;

		public Mesh()
		{
		}

		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
		}

		public Vector3[] normals
		{
			get { return (Vector3[])m_Normals.Clone(); }
			set { m_Normals = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])m_Uv.Clone(); }
			set { m_Uv = value != null ? (Vector2[])value.Clone() : new Vector2[0]; }
		}

		public int[] triangles
		{
			get { return (int[])m_Triangles.Clone(); }
			set
			{
				int[] t = value != null ? value : new int[0];
				for (int i = 0; i < t.Length; i++)
				{
					if (t[i] < 0 || t[i] >= m_Vertices.Length)
					{
						Debug.LogError("Mesh.triangles: index " + t[i] + " is out of bounds (" + m_Vertices.Length + " vertices)");
						return;
					}
				}
				m_Triangles = (int[])t.Clone();
			}
		}

		public BoneWeight[] boneWeights
		{
			get { return (BoneWeight[])m_BoneWeights.Clone(); }
			set { m_BoneWeights = value != null ? (BoneWeight[])value.Clone() : new BoneWeight[0]; }
		}

		public Matrix4x4[] bindposes
		{
			get { return (Matrix4x4[])m_Bindposes.Clone(); }
			set { m_Bindposes = value != null ? (Matrix4x4[])value.Clone() : new Matrix4x4[0]; }
		}

		internal override Object CloneAsset()
		{
			Mesh copy = Copy();
			copy.name = name;
			return copy;
		}

		internal Mesh Copy()
		{
			Mesh m = new Mesh();
			m.name = name;
			m.m_Vertices = m_Vertices;
			m.m_Normals = m_Normals;
			m.m_Uv = m_Uv;
			m.m_Triangles = m_Triangles;
			m.m_BoneWeights = m_BoneWeights;
			m.m_Bindposes = m_Bindposes;
			return m;
		}
	}

	public class MeshFilter : Component
	{
		private Mesh m_Mesh;

		public Mesh mesh
		{
			get
			{
				if (m_Mesh == null)
				{
					m_Mesh = new Mesh();
					m_Mesh.name = string.Empty;
					m_Mesh.m_InstanceOwner = this;
				}
				else if (!ReferenceEquals(m_Mesh.m_InstanceOwner, this))
				{
					Mesh copy = m_Mesh.Copy();
					copy.name = m_Mesh.name + " Instance";
					copy.m_InstanceOwner = this;
					m_Mesh = copy;
				}
				return m_Mesh;
			}
			set
			{
				m_Mesh = value;
			}
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public Color backgroundColor = Color.black;
		public bool allowHDR;
		public RenderTexture targetTexture;

		/// <summary>
		/// Only clears targetTexture to backgroundColor and draws nothing, whereas Unity renders
		/// the visible scene into the target. With no target this does nothing, whereas Unity
		/// renders to the screen.
		/// </summary>
		public void Render()
		{
			if (targetTexture != null)
			{
				targetTexture.Fill(backgroundColor);
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float w = targetTexture != null ? targetTexture.width : Screen.width;
			float h = targetTexture != null ? targetTexture.height : Screen.height;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float depth = local.z;
			float d = Math.Abs(depth) < 1e-6f ? 1e-6f : depth;
			float halfHeight = d * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfWidth = halfHeight * (h > 0f ? w / h : 1f);
			float x = (local.x / halfWidth * 0.5f + 0.5f) * w;
			float y = (local.y / halfHeight * 0.5f + 0.5f) * h;
			return new Vector3(x, y, depth);
		}
	}

	public class LightProbes : Object
	{
		// Headless: no probes are baked, so every position gets the empty (black) probe.
		public static void GetInterpolatedProbe(Vector3 position, Renderer renderer, out Rendering.SphericalHarmonicsL2 probe)
		{
			probe = new Rendering.SphericalHarmonicsL2();
		}
	}

	public static class LightmapSettings
	{
		public static LightProbes lightProbes;
	}

	public class ParticleSystem : Component
	{
		private bool m_Playing;
		private bool m_Paused;

		public void Play()
		{
			m_Playing = true;
			m_Paused = false;
		}

		public void Pause()
		{
			if (m_Playing)
			{
				m_Playing = false;
				m_Paused = true;
			}
		}
	}
}

namespace UnityEngine.Rendering
{
	// Nine spherical-harmonics coefficients for each of the red, green and blue channels.
	public struct SphericalHarmonicsL2
	{
		private float[] m_Coefficients;

		/// <summary>
		/// The indexer has only a getter here and a default struct reads 0 everywhere, whereas
		/// Unity's indexer can also be set.
		/// </summary>
		public float this[int rgb, int coefficient]
		{
			get { return m_Coefficients == null ? 0f : m_Coefficients[rgb * 9 + coefficient]; }
		}
	}
}
