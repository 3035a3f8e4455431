// Stand-in for Unity's UnityEngine: textures, sprites, renderers, materials and the camera (kept, not drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        private Color32[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        public int width { get; }
        public int height { get; }

        // Rows run bottom-up, as in Unity.
        public void SetPixels32(Color32[] pixels)
        {
            if (pixels == null || pixels.Length != width * height)
            {
                throw new ArgumentException(string.Format("SetPixels32: {0} pixels given for a {1}x{2} texture",
                    pixels == null ? 0 : pixels.Length, width, height));
            }
            this.pixels = (Color32[])pixels.Clone();
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])pixels.Clone();
        }

        /// <summary>
        /// Unity uploads the pixels to the GPU here; this stub keeps them only in memory, so Apply
        /// does nothing.
        /// </summary>
        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        private Sprite()
        {
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            sprite.rect = rect;
            sprite.pivot = pivot;
            sprite.pixelsPerUnit = pixelsPerUnit;
            return sprite;
        }
    }

    public class Shader : Object
    {
        internal Shader(string name)
        {
            this.name = name;
        }

        // The project's shader assets are not here: nothing is found.
        public static Shader Find(string name)
        {
            return null;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        internal Material(Shader shader)
        {
            this.shader = shader;
            name = shader.name;
            color = new Color(1f, 1f, 1f, 1f);
        }

        public Shader shader { get; set; }

        public Color color
        {
            get { return colors["_Color"]; }
            set { colors["_Color"] = value; }
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }
    }

    public class Renderer : Component
    {
        public Material material { get; set; } = new Material(new Shader("Sprites/Default"));
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class Camera : Component
    {
        // The first camera on an active GameObject (the player makes "Main Camera" in every scene).
        public static Camera main
        {
            get
            {
                // Unity returns the first enabled camera tagged MainCamera; this stub takes the
                // first camera on an active object, whatever its tag.
                foreach (GameObject g in GameObject.registry)
                {
                    Camera camera = g.GetComponent<Camera>();
                    if (camera != null && PlayerHooks.IsActiveInHierarchy(g))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }
}
