// Stand-in for Unity's sound, animation, texture, material, renderer and camera components: they hold what the game sets and play nothing.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Empty body: nothing plays and no state changes, where Unity starts the assigned clip.
        /// </summary>
        public void Play() { }
    }

    public class Animation : Behaviour
    {
        public void Play(string animation) { }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        internal byte[] _bytes;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class Camera : Behaviour
    {
        public static Camera[] allCameras
        {
            get
            {
                var cameras = new System.Collections.Generic.List<Camera>();
                foreach (var c in EngineHost.SceneComponents())
                {
                    if (c is Camera && ((Camera)c).enabled) cameras.Add((Camera)c);
                }
                return cameras.ToArray();
            }
        }

        public static Camera mainCamera
        {
            get { return System.Array.Find(allCameras, c => c.tag == "MainCamera"); }
        }
    }
}
