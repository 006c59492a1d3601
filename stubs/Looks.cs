// Stand-in for Unity's rendering and UI types (UnityEngine, UnityEngine.UI): they hold what a screen
// would show, and nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material
    {
        public Color color = Color.white;
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class ParticleSystem : Component
    {
        float sizeMultiplier = 1f;
        public MainModule main => new MainModule { system = this };

        public struct MainModule
        {
            internal ParticleSystem system;
            public float startSizeMultiplier { get => system.sizeMultiplier; set => system.sizeMultiplier = value; }
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Texture2D
    {
        public int width, height;

        // The size is read from a PNG's header; anything else is 0 by 0.
        internal Texture2D(byte[] png)
        {
            if (png.Length >= 24 && png[1] == 'P' && png[2] == 'N' && png[3] == 'G')
            {
                width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
                height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
            }
        }
    }

    public class Sprite
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot };
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
    }

    public class InputField : Behaviour
    {
        public string text = "";
        // What the scene wires to the end of an edit.
        public Action onEndEdit;
    }
}
