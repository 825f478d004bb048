// Stand-in for Unity's built-in components (UnityEngine): camera, renderers, materials, particles
// and animator. Nothing is drawn; they keep the state the game sets and reads.

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		SolidColor, Nothing
	}

	/// <summary>An orthographic camera over the stand-in's portrait screen.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Color backgroundColor;
		public CameraClearFlags clearFlags;

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			float unitsPerPixel = 2 * orthographicSize / Screen.height;
			Vector3 center = transform.position;
			return new Vector3(center.x + (point.x - Screen.width / 2f) * unitsPerPixel, center.y + (point.y - Screen.height / 2f) * unitsPerPixel, center.z + point.z);
		}

		public Ray ScreenPointToRay(Vector3 point) => new Ray { origin = ScreenToWorldPoint(point), direction = new Vector3(0, 0, 1) };

		/// <summary>Nothing is drawn in the stand-in.</summary>
		public void Render()
		{
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		/// <summary>Nothing is drawn, so the pixel is not kept.</summary>
		public void SetPixel(int x, int y, Color color)
		{
		}

		/// <summary>There is no GPU to upload to.</summary>
		public void Apply()
		{
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		/// <summary>Nothing is drawn, so the value is not kept.</summary>
		public void SetFloat(int id, float value)
		{
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material sharedMaterial;

		public Material material { get => sharedMaterial ??= new Material(); set => sharedMaterial = value; }

		/// <summary>A unit-sized sprite or mesh, scaled by the transform.</summary>
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class ParticleSystem : Component
	{
		public bool emitting = true;

		public EmissionModule emission => new EmissionModule { system = this };

		public struct EmissionModule
		{
			internal ParticleSystem system;
			public bool enabled { get => system.emitting; set => system.emitting = value; }
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>The stand-in plays no animation.</summary>
		public void SetTrigger(string name)
		{
		}
	}
}
