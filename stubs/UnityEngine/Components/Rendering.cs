// Stand-in for UnityEngine's rendering objects: Renderer, MeshRenderer, SkinnedMeshRenderer,
// MeshFilter, Material, Texture, Texture2D, Sprite and RenderSettings. Nothing is drawn: materials
// keep the colors, textures and offsets set on them; a renderer hands out its own copies of its
// shared materials on first use of `material`/`materials`, as Unity does; a skinned renderer bakes
// its mesh through its bones. A texture holds no pixels, so reading one throws as an unreadable one
// does, unless it was given pixels as a readable one (in a prefab, a Sprite value
// {"textureRect": {..}, "m_Texture": {"m_Width": 2, "m_Pixels": [{"r":1,"g":1,"b":1,"a":1}, ..]}},
// rows from the bottom; reads outside are clamped, as a sprite's texture wraps).
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] Material[] m_Materials = new Material[0];
		bool m_Instanced;

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = (Material[])value.Clone(); m_Instanced = false; }
		}

		public Material material
		{
			get { Instance(); return m_Materials[0]; }
			set { Instance(); m_Materials[0] = value; }
		}

		public Material[] materials
		{
			get { Instance(); return (Material[])m_Materials.Clone(); }
		}

		void Instance()
		{
			if (m_Materials.Length == 0) m_Materials = new[] { new Material { name = "Default-Material" } };
			if (m_Instanced) return;
			for (int i = 0; i < m_Materials.Length; i++)
				if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
			m_Instanced = true;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Mesh sharedMesh;

		// Puts the mesh as posed now by the bones into `mesh`, in this renderer's local space.
		public void BakeMesh(Mesh mesh)
		{
			Vector3[] vertices = sharedMesh.vertices, normals = sharedMesh.normals;
			BoneWeight[] weights = sharedMesh.boneWeights;
			Matrix4x4[] bindposes = sharedMesh.bindposes;
			Matrix4x4 toLocal = transform.localToWorldMatrix.inverse;
			if (weights.Length == vertices.Length && bones.Length > 0)
			{
				for (int i = 0; i < vertices.Length; i++)
				{
					BoneWeight w = weights[i];
					Vector3 p = Vector3.zero, n = Vector3.zero;
					int[] index = { w.boneIndex0, w.boneIndex1, w.boneIndex2, w.boneIndex3 };
					float[] weight = { w.weight0, w.weight1, w.weight2, w.weight3 };
					for (int k = 0; k < 4; k++)
					{
						if (weight[k] <= 0f) continue;
						Matrix4x4 m = toLocal * bones[index[k]].localToWorldMatrix * bindposes[index[k]];
						p += m.MultiplyPoint3x4(vertices[i]) * weight[k];
						if (i < normals.Length) n += m.MultiplyVector(normals[i]) * weight[k];
					}
					vertices[i] = p;
					if (i < normals.Length) normals[i] = n.normalized;
				}
			}
			mesh.vertices = vertices;
			mesh.normals = normals;
			mesh.uv = sharedMesh.uv;
			mesh.uv2 = sharedMesh.uv2;
			mesh.colors = sharedMesh.colors;
			mesh.tangents = sharedMesh.tangents;
			mesh.triangles = sharedMesh.triangles;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color color
		{
			get { Color c; return colors.TryGetValue("_Color", out c) ? c : new Color(1f, 1f, 1f, 1f); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { Texture t; return textures.TryGetValue("_MainTex", out t) ? t : null; }
			set { SetTexture("_MainTex", value); }
		}

		public void SetColor(string name, Color value) { colors[name] = value; }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; return offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		[JsonProperty] int m_Width;
		[JsonProperty] Color[] m_Pixels;

		public Color GetPixel(int x, int y)
		{
			if (m_Pixels == null) throw new UnityException("Texture '" + name + "' is not readable, the texture memory can not be accessed from scripts.");
			int height = m_Pixels.Length / m_Width;
			return m_Pixels[Math.Clamp(y, 0, height - 1) * m_Width + Math.Clamp(x, 0, m_Width - 1)];
		}
	}

	public class Sprite : Object
	{
		[JsonProperty] Texture2D m_Texture;

		public Rect textureRect;

		public Texture2D texture
		{
			get { return m_Texture ?? (m_Texture = new Texture2D { name = name }); }
		}
	}

	public static class RenderSettings
	{
		public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f);
		public static Color ambientEquatorColor { get; set; } = new Color(0.114f, 0.125f, 0.133f);
		public static Color ambientGroundColor { get; set; } = new Color(0.047f, 0.043f, 0.035f);
	}
}
