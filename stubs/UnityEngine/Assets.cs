// Stand-in for the Unity engine (UnityEngine): assets, renderers, audio, particles, text mesh, cameras and canvases as plain objects.
using System.Linq;

namespace UnityEngine;

public class Mesh : Object { public Mesh() { } public Mesh(string name) { this.name = name; } }
public class Sprite : Object { public Sprite() { } public Sprite(string name) { this.name = name; } }
public class Texture : Object { public Texture() { } public Texture(string name) { this.name = name; } }
public class AudioClip : Object { public AudioClip() { } public AudioClip(string name) { this.name = name; } }
public class Material : Object
{
    public Material() { }
    public Material(string name) { this.name = name; }
    public Color color = Color.white;
}

public class Renderer : Component
{
    Material[] mats = new Material[0];
    public bool enabled = true;
    public Material[] materials { get => mats; set => mats = value ?? new Material[0]; }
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
    public Color color = Color.white;
}
public class MeshFilter : Component
{
    public Mesh mesh;
    public Mesh sharedMesh { get => mesh; set => mesh = value; }
}
public class TextMesh : Component
{
    public string text = "";
    public Color color = Color.white;
}
public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool mute;
    public float volume = 1;
    public bool loop;
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
    public void PlayOneShot(AudioClip clip) => isPlaying = true;
}

// A perspective camera over a 1280x720 screen.
public class Camera : Behaviour
{
    const float W = 1280, H = 720;
    public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
    public float fieldOfView = 60;
    float Focal => H / 2 / (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
    public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / W, p.y / H, p.z);
    public Vector3 WorldToScreenPoint(Vector3 p)
    {
        var d = Quaternion.Inverse(transform.rotation) * (p - transform.position);
        return new Vector3(W / 2 + d.x * Focal / d.z, H / 2 + d.y * Focal / d.z, d.z);
    }
    public Ray ScreenPointToRay(Vector3 p) =>
        new Ray(transform.position, transform.rotation * new Vector3((p.x - W / 2) / Focal, (p.y - H / 2) / Focal, 1));
}

public class Canvas : Behaviour { public Camera worldCamera; }
