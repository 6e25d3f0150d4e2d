// Stand-in for the Unity engine's built-in components and assets: renderers, colliders, sound,
// particles, the camera, materials and textures. Rendering, sound and particles are a device's
// work: they keep their state and print one line of what the code asked of them.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class Coroutine : YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Renderer : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public int sortingOrder { get; set; }
		public Material material { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];
		public bool useWorldSpace { get; set; }
		public float startWidth { get; private set; }
		public float endWidth { get; private set; }
		public int vertexCount { get { return points.Length; } }
		public void SetVertexCount(int count) { Array.Resize(ref points, count); }
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
		public Vector3 GetPosition(int index) { return points[index]; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class Collider : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	/// <summary>A box of one unit a side around its centre, in world space through the object's scale.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }
		public BoxCollider() { size = new Vector3(1, 1, 1); }
		public override Bounds bounds
		{
			get
			{
				var s = transform.lossyScale;
				var abs = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
				return new Bounds(transform.position + Vector3.Scale(center, s), Vector3.Scale(size, abs));
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public const float ClipLength = 1f;
		double playingUntil = -1;
		public bool isPlaying { get { return Engine.time < playingUntil; } }
		public void Play()
		{
			playingUntil = Engine.time + ClipLength;
			if (!AudioListener.pause)
				Engine.Print("sound: " + name);
		}
	}

	public class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
	}

	public class ParticleSystem : Component
	{
		public void Play() { Engine.Print("particles: " + name); }
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; }
	}

	/// <summary>An orthographic camera at (0, 0, -10) showing PixelsPerUnit screen pixels a world unit.</summary>
	public class Camera : Behaviour
	{
		public const float PixelsPerUnit = 75f;
		static readonly Camera mainCamera = new Camera();
		public static Camera main { get { return mainCamera; } }
		static readonly Vector3 eye = new Vector3(0, 0, -10);

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit + eye.x, (p.y - Screen.height / 2f) / PixelsPerUnit + eye.y, eye.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			return new Vector3((p.x - eye.x) * PixelsPerUnit + Screen.width / 2f, (p.y - eye.y) * PixelsPerUnit + Screen.height / 2f, p.z - eye.z);
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader { get; private set; }
		public Color color { get; set; }
		public Material(Shader shader) { this.shader = shader; color = Color.white; }
	}

	public class Sprite : Object { }

	public enum TextureFormat { RGB24 }

	/// <summary>Blank pixels: the screen has nothing drawn on it here, so ReadPixels leaves them blank.</summary>
	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }

		// The screen the pixels would come from is blank, as the texture already is.
		public void ReadPixels(Rect source, int destX, int destY) { }

		// Uploads to a graphics card, which there is none of.
		public void Apply() { }

		/// <summary>A real PNG (8-bit RGB) of the blank pixels.</summary>
		public byte[] EncodeToPNG()
		{
			var pixels = new MemoryStream();
			using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
			{
				var row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++)
					z.Write(row, 0, row.Length);
			}
			var header = new byte[13];
			WriteInt(header, 0, width);
			WriteInt(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk(Stream png, string type, byte[] data)
		{
			var body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++)
				body[i] = (byte)type[i];
			Array.Copy(data, 0, body, 4, data.Length);
			var word = new byte[4];
			WriteInt(word, 0, data.Length);
			png.Write(word, 0, 4);
			png.Write(body, 0, body.Length);
			uint crc = 0xFFFFFFFF;
			foreach (var b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteInt(word, 0, (int)~crc);
			png.Write(word, 0, 4);
		}
	}
}
