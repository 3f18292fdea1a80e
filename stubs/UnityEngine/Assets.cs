// Stand-in for the Unity engine: assets (TextAsset, AudioClip, Texture, Texture2D, Material, Shader, Mesh) and
// Resources.Load: a real TextAsset where src/Resources holds the data file, else a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".xml", ".json", ".bytes" };
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
		static string s_Folder;

		// src/Resources of the project: searched upward from the program's folder and the working folder.
		internal static string Folder
		{
			get
			{
				if (s_Folder == null)
					foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
						for (DirectoryInfo d = new DirectoryInfo(start); d != null && s_Folder == null; d = d.Parent)
							if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources")) || File.Exists(Path.Combine(d.FullName, "src", "Game.csproj")))
								s_Folder = Path.Combine(d.FullName, "src", "Resources");
				return s_Folder ?? "Resources";
			}
		}

		// Loaded once: the same asset each time, as the engine gives it.
		public static Object Load(string path)
		{
			Object found;
			if (!s_Loaded.TryGetValue(path, out found) || !found)
				s_Loaded[path] = found = LoadNew(path);
			return found;
		}

		// The data file if one ships, else a placeholder of the type that the path's folder names.
		static Object LoadNew(string path)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			foreach (string ext in s_TextExtensions)
			{
				string file = Path.Combine(Folder, path + ext);
				if (File.Exists(file))
					return new TextAsset(name, File.ReadAllBytes(file));
			}
			// Unity's Resources.Load gives null when nothing lies at the path; this stub never
			// does, and makes a placeholder instead, with its type picked by the folder name.
			string folder = path.Substring(0, Math.Max(0, path.LastIndexOf('/')));
			Object asset;
			if (folder.Contains("Audio"))
				asset = new AudioClip();
			else if (folder.IndexOf("texture", StringComparison.OrdinalIgnoreCase) >= 0)
				asset = new Texture2D();
			else if (folder.Contains("Material"))
				asset = new Material();
			else
			{
				GameObject prefab = new GameObject(name, true, true);
				if (EngineHost.PrefabHolds != null)
					EngineHost.PrefabHolds(path, prefab);
				return prefab;
			}
			asset.name = name;
			return asset;
		}

		internal static void Reset()
		{
			s_Loaded.Clear();
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			m_Bytes = bytes;
		}

		public string text { get { return new System.Text.UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF'); } }
	}

	// A placeholder clip lasts 1 s.
	public sealed class AudioClip : Object
	{
		internal AudioClip() { }

		public float length { get { return 1f; } }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	// Nothing is rendered here: pixels stay blank, and EncodeToPNG writes them as a real PNG.
	public sealed class Texture2D : Texture
	{
		readonly int m_Channels = 4;

		internal Texture2D() { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			// The mipmap argument is ignored here, so no mip levels are made.
			m_Channels = format == TextureFormat.RGB24 ? 3 : 4;
		}

		/// <summary>
		/// Unity's Apply uploads changed pixels to the graphics card; here it does nothing, because
		/// no pixels are kept.
		/// </summary>
		public void Apply() { }

		/// <summary>
		/// Unity copies the source rectangle of the active render target into the texture; this
		/// stub copies nothing.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }

		public byte[] EncodeToPNG()
		{
			int w = Math.Max(width, 1), h = Math.Max(height, 1);
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + w * m_Channels];
				for (int y = 0; y < h; y++)
					z.Write(row, 0, row.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			PutInt(header, 0, w);
			PutInt(header, 4, h);
			header[8] = 8;
			header[9] = (byte)(m_Channels == 3 ? 2 : 6);
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void PutInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[12 + data.Length];
			PutInt(b, 0, data.Length);
			for (int i = 0; i < 4; i++)
				b[4 + i] = (byte)type[i];
			Array.Copy(data, 0, b, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			PutInt(b, 8 + data.Length, (int)~crc);
			s.Write(b, 0, b.Length);
		}
	}

	public sealed class Shader : Object
	{
		public static void WarmupAllShaders() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();

		internal Material() { }
		internal Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			shader = source.shader;
			m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
			m_Floats = new Dictionary<string, float>(source.m_Floats);
			m_Vectors = new Dictionary<string, Vector4>(source.m_Vectors);
		}

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Shader shader { get; set; }

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return m_Offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_Offsets[propertyName] = offset; }
		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
		public void SetVector(string propertyName, Vector4 vector) { m_Vectors[propertyName] = vector; }

		internal override Object CloneAsset() { return new Material(this); }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];

		// The box around the vertices, as the engine keeps it.
		internal Bounds bounds
		{
			get
			{
				if (vertices.Length == 0)
					return new Bounds(Vector3.zero, Vector3.zero);
				Vector3 lo = vertices[0], hi = vertices[0];
				foreach (Vector3 v in vertices)
				{
					lo = new Vector3(Math.Min(lo.x, v.x), Math.Min(lo.y, v.y), Math.Min(lo.z, v.z));
					hi = new Vector3(Math.Max(hi.x, v.x), Math.Max(hi.y, v.y), Math.Max(hi.z, v.z));
				}
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}

		/// <summary>
		/// Unity keeps stored bounds that this call refreshes; here it does nothing, because bounds
		/// are worked out from the vertices on every read.
		/// </summary>
		public void RecalculateBounds() { }

		// Nothing is lit here: normals are not kept.
		public void RecalculateNormals() { }

		internal override Object CloneAsset()
		{
			Mesh m = new Mesh();
			m.name = name;
			m.vertices = (Vector3[])vertices.Clone();
			m.triangles = (int[])triangles.Clone();
			m.uv = (Vector2[])uv.Clone();
			return m;
		}
	}
}
