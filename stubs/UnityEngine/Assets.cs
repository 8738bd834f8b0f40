// Stand-in for the Unity engine (UnityEngine): assets, renderers, audio, particles, text mesh, cameras and canvases as plain objects.
using System.Linq;

namespace UnityEngine;

public class Mesh : Object { public Mesh(string name) { this.name = name; } }
public class Sprite : Object { public Sprite(string name) { this.name = name; } }
public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
public class Material : Object
{
    public Material(string name) { this.name = name; }
}

public class Renderer : Component
{
    Material[] mats = new Material[0];
    public bool enabled = true;
    public Material[] materials { get => mats; set => mats = value ?? new Material[0]; }
    /// <summary>
    /// Unity's material getter gives the renderer its own copy of the first material, while this
    /// stub returns the Material object itself, so edits reach every renderer holding it.
    /// </summary>
    public Material material
    {
        get => mats.Length > 0 ? mats[0] : null;
        set { if (mats.Length > 0) mats[0] = value; else mats = new[] { value }; }
    }
    public Material sharedMaterial { get => material; set => material = value; }
}
public class MeshRenderer : Renderer { }
public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
public class SpriteRenderer : Renderer
{
    public Sprite sprite;
}
public class MeshFilter : Component
{
    public Mesh mesh;
    /// <summary>
    /// mesh and sharedMesh are one field here, while Unity's mesh getter gives the filter its own
    /// copy.
    /// </summary>
    public Mesh sharedMesh { get => mesh; set => mesh = value; }
}
public class TextMesh : Component
{
    public string text = "";
}
public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool mute;
    public bool loop;
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

// A perspective camera over a 1280x720 screen.
public class Camera : Behaviour
{
    const float W = 1280, H = 720, FieldOfView = 60;
    public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
    float Focal => H / 2 / (float)System.Math.Tan(FieldOfView * Mathf.Deg2Rad / 2);
    public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / W, p.y / H, p.z);
    public Ray ScreenPointToRay(Vector3 p) =>
        new Ray(transform.position, transform.rotation * new Vector3((p.x - W / 2) / Focal, (p.y - H / 2) / Focal, 1));
}

public class Canvas : Behaviour { public Camera worldCamera; }
