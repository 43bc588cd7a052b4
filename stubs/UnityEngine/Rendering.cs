// Stands in for the Unity engine: cameras, materials, shaders, textures, meshes and renderers (nothing is rendered).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Camera : Behaviour {
	public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, orthographicSize = 5f;
	public bool orthographic;
	public int cullingMask = -1;
	public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0.019607844f);
	public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
	public DepthTextureMode depthTextureMode;
	public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
	public Rect rect = new Rect(0, 0, 1, 1);
	public RenderTexture targetTexture;
	public float[] layerCullDistances = new float[32];
	float mAspect;

	float PixelWidth => targetTexture ? targetTexture.width * rect.width : Screen.width * rect.width;
	float PixelHeight => targetTexture ? targetTexture.height * rect.height : Screen.height * rect.height;
	public float aspect { get => mAspect > 0 ? mAspect : PixelWidth / PixelHeight; set => mAspect = value; }
	public void ResetAspect() { mAspect = 0; }
	/// <summary>
	/// Render draws nothing here; in Unity it renders the camera's view into its target.
	/// </summary>
	public void Render() { }

	/// <summary>The first enabled camera tagged MainCamera, as in Unity; null when there is none.</summary>
	public static Camera main {
		get {
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera") ?? new GameObject[0]) {
				Camera c = go ? go.GetComponent<Camera>() : null;
				if (c && c.enabled) return c;
			}
			return null;
		}
	}

	/// <summary>Copies every camera setting, the transform's position and rotation, and the layer.</summary>
	public void CopyFrom(Camera other) {
		foreach (FieldInfo f in typeof(Camera).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			f.SetValue(this, f.FieldType.IsArray && f.GetValue(other) is Array a ? a.Clone() : f.GetValue(other));
		transform.position = other.transform.position;
		transform.rotation = other.transform.rotation;
		gameObject.layer = other.gameObject.layer;
	}

	public Vector3 WorldToScreenPoint(Vector3 position) {
		Vector3 v = transform.InverseTransformPoint(position);
		float hy = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), hx = hy * aspect;
		return new Vector3((v.x / hx + 1) * 0.5f * PixelWidth + rect.x * (targetTexture ? targetTexture.width : Screen.width),
			(v.y / hy + 1) * 0.5f * PixelHeight + rect.y * (targetTexture ? targetTexture.height : Screen.height), v.z);
	}
}

/// <summary>
/// Find never gives null here, unlike Unity, which gives null when it has no shader of that name.
/// </summary>
public class Shader : Object {
	/// <summary>A placeholder shader of that name.</summary>
	public static Shader Find(string name) => new Shader { name = name };
}

public class Material : Object {
	public Shader shader;
	Dictionary<string, object> mProps = new Dictionary<string, object>();
	internal Material() { }
	public Material(Shader shader) { this.shader = shader; }
	/// <summary>From shader source: the shader is a placeholder named as the source names it.</summary>
	public Material(string contents) {
		int i = contents.IndexOf('"'), j = i < 0 ? -1 : contents.IndexOf('"', i + 1);
		shader = new Shader { name = j > i ? contents.Substring(i + 1, j - i - 1) : "" };
	}
	public Material(Material source) { name = source.name; shader = source.shader; mProps = new Dictionary<string, object>(source.mProps); }
	public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
	/// <summary>
	/// Only properties set through this stub count here, while Unity reports every property the
	/// material's shader declares, set or not.
	/// </summary>
	public bool HasProperty(string propertyName) => mProps.ContainsKey(propertyName);
	public Color GetColor(string propertyName) => mProps.TryGetValue(propertyName, out object v) && v is Color c ? c : Color.white;
	public void SetColor(string propertyName, Color color) { mProps[propertyName] = color; }
	public Texture GetTexture(string propertyName) => mProps.TryGetValue(propertyName, out object v) ? v as Texture : null;
	public void SetTexture(string propertyName, Texture texture) { mProps[propertyName] = texture; }
	public void SetTextureOffset(string propertyName, Vector2 offset) { mProps[propertyName + "_Offset"] = offset; }
	public void SetTextureScale(string propertyName, Vector2 scale) { mProps[propertyName + "_Scale"] = scale; }
	/// <summary>Makes this the material GL draws with.</summary>
	public bool SetPass(int pass) { GL.sPass = this; return true; }
}

public class Texture : Object {
	internal int mWidth, mHeight;
	public virtual int width => mWidth;
	public virtual int height => mHeight;
	public TextureWrapMode wrapMode;
}

public class Texture2D : Texture {
	Color[] mPixels;
	public TextureFormat format { get; private set; }
	public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
	/// <summary>A new texture is opaque white.</summary>
	public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
		mWidth = width; mHeight = height; this.format = format;
		mPixels = new Color[width * height]; Array.Fill(mPixels, Color.white);
	}
	int Wrap(int v, int n) => wrapMode == TextureWrapMode.Clamp ? Mathf.Clamp(v, 0, n - 1) : (v % n + n) % n;
	public Color GetPixel(int x, int y) => mPixels.Length == 0 ? Color.white : mPixels[Wrap(y, mHeight) * mWidth + Wrap(x, mWidth)];
	public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < mWidth && y < mHeight) mPixels[y * mWidth + x] = color; }
	public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) {
		Color[] r = new Color[blockWidth * blockHeight];
		for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
		return r;
	}
	public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors) {
		for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
	}
	public void Apply() { }
	public void Apply(bool updateMipmaps) { }
}

public class RenderTexture : Texture {
	/// <summary>
	/// A render texture counts as created from the start here; in Unity IsCreated is false until
	/// Create is called or the texture is first used.
	/// </summary>
	bool mCreated = true;
	public RenderTextureFormat format;
	public bool isPowerOfTwo;
	internal RenderTexture() { }
	public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { mWidth = width; mHeight = height; this.format = format; }
	public bool IsCreated() => mCreated;
	public void Release() { mCreated = false; }
}

public class Mesh : Object {
	public int subMeshCount = 1;
	public Mesh() { }
	/// <summary>
	/// Only the sub-mesh count changes here; Unity also merges the source meshes' geometry into
	/// this mesh.
	/// </summary>
	public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices) { subMeshCount = mergeSubMeshes ? 1 : combine.Length; }
}

public struct CombineInstance {
	public Mesh mesh;
	public int subMeshIndex;
}

public class Renderer : Component {
	public bool enabled = true;
	Material[] mMaterials;
	bool mOwn;
	public Material[] sharedMaterials { get => mMaterials ??= new[] { new Material { name = "Default-Diffuse" } }; set { mMaterials = value; mOwn = false; } }
	/// <summary>Like Unity, the first access gives this renderer its own copies of the shared materials.</summary>
	public Material[] materials {
		get {
			if (!mOwn) { mMaterials = Array.ConvertAll(sharedMaterials, m => m ? new Material(m) { name = m.name + " (Instance)" } : m); mOwn = true; }
			return (Material[])mMaterials.Clone();
		}
		set { mMaterials = value; mOwn = true; }
	}
	public Material material { get { Material[] m = materials; return m.Length > 0 ? m[0] : null; } set { Material[] m = materials; if (m.Length == 0) m = new Material[1]; m[0] = value; materials = m; } }
}

public class MeshRenderer : Renderer { }
public class LineRenderer : Renderer { }
public class ParticleRenderer : Renderer { }

public class SkinnedMeshRenderer : Renderer {
	public Transform[] bones = new Transform[0];
	public Mesh sharedMesh;
}

public class ParticleEmitter : Component {
	public bool enabled = true, emit = true;
	public Vector3 localVelocity;
	public float minEmission = 50f, maxEmission = 50f;
	public void Simulate(float deltaTime) { }
}

public static class QualitySettings {
	public static QualityLevel currentLevel { get; set; } = QualityLevel.Fantastic;
}

public struct Resolution {
	public int width, height;
}
