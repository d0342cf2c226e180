// Stand-in for Unity's built-in components the game touches (camera, canvas, renderers, particles, animator, audio, colliders); no rendering.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in UnityStandIn.Player.AllActive())
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float fieldOfView { get; set; } = 60f;
        public Color backgroundColor { get; set; }
        public RenderTexture targetTexture { get; set; }
        public int pixelWidth { get { return (int)(rect.width * (targetTexture != null ? targetTexture.width : Screen.width)); } }
        public int pixelHeight { get { return (int)(rect.height * (targetTexture != null ? targetTexture.height : Screen.height)); } }

        /// <summary>Flat projection: world x/y offset from the camera, centred on the screen.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var p = transform.InverseTransformPoint(position);
            // One world unit maps to one screen pixel and depth is not divided out, so fieldOfView
            // and distance from the camera leave the result unchanged, unlike Unity's perspective
            // projection.
            return new Vector3(pixelWidth / 2f + p.x, pixelHeight / 2f + p.y, p.z);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            // Every ray points along the camera's forward axis from a point on the camera's plane;
            // in Unity a perspective camera's rays fan out from the camera position.
            return new Ray(transform.TransformPoint(new Vector3(position.x - pixelWidth / 2f, position.y - pixelHeight / 2f, 0)), transform.forward);
        }
    }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            var world = cam == null ? new Vector3(screenPoint.x, screenPoint.y) : cam.ScreenPointToRay(screenPoint).origin;
            localPoint = rect.InverseTransformPoint(world);
            // This always reports a hit; Unity returns false when the ray cannot reach the
            // rectangle's plane.
            return true;
        }
    }

    public class Renderer : Component
    {
        private Material m_Material;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// The first read makes a blank material named after this renderer, where Unity copies the
        /// shared material and names the copy after that material.
        /// </summary>
        public Material material { get { return m_Material ?? (m_Material = new Material { name = name + " (Instance)" }); } set { m_Material = value; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public void Clear() { }
    }

    public class LineRenderer : Renderer
    {
        /// <summary>
        /// The position is dropped, so the line keeps no points.
        /// </summary>
        public void SetPosition(int index, Vector3 position) { }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class MeshRenderer : Renderer { }

    /// <summary>Plays nothing: no particles are ever alive.</summary>
    public sealed class ParticleSystem : Component
    {
        private bool m_Playing;
        public int particleCount { get { return 0; } }
        public bool isPlaying { get { return m_Playing; } }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { m_Playing = true; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { m_Playing = false; }
        public void Pause() { m_Playing = false; }
        public void Clear() { }
    }

    public class Animator : Behaviour
    {
        public void Rebind() { }
        public void Update(float deltaTime) { }
        /// <summary>
        /// The state name is ignored and no state changes.
        /// </summary>
        public void Play(string stateName) { }
        public void Play(string stateName, int layer) { }
        public void Play(string stateName, int layer, float normalizedTime) { }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        private bool _playing;
        private int _startFrame;
        private float _endTime;
        /// <summary>A clip plays for its length (a blank clip: until the next frame), a looping one until stopped.</summary>
        public bool isPlaying { get { return _playing && (loop || Time.frameCount <= _startFrame || Time.time < _endTime); } }
        public void Play() { _playing = clip != null; _startFrame = Time.frameCount; _endTime = Time.time + (clip != null ? clip.length : 0f); }
        public void Stop() { _playing = false; }
        public void Pause() { _playing = false; }
        /// <summary>
        /// The end time set by Play is kept, so time spent paused counts against the clip; Unity
        /// resumes a paused clip from where it stopped.
        /// </summary>
        public void UnPause() { _playing = clip != null; }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }
    public class BoxCollider : Collider { public Vector3 size { get; set; } = Vector3.one; public Vector3 center { get; set; } }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    /// <summary>No physics: rays hit nothing.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default(RaycastHit); return false; }
    }
}
