// A plain stand-in for the game engine's components, not the engine: nothing is drawn or heard,
// each keeps the state the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public readonly Material material = new Material();

        /// <summary>For the host: the size the scene gives the object.</summary>
        public Vector3 size;

        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        public Vector2 mainTextureOffset;
        public readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetTexture(string propertyName, Texture texture) => textures[propertyName] = texture;

        public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
    }

    public class Texture : Object
    {
    }

    public class GUITexture : Component
    {
        public Color color;
    }

    public class AudioSource : Component
    {
        public bool isPlaying;
        public bool mute;
        public float volume = 1;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    /// <summary>Orthographic, one world unit per screen unit, from the camera's position.</summary>
    public class Camera : Component
    {
        public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = transform.position + new Vector3(position.x, position.y, 0) };
    }

    public class Light : Component
    {
        public float intensity;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public struct ContactPoint
    {
        public Collider otherCollider;
        public Vector3 normal;
    }
}
