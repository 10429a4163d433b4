// Stand-in for Unity's assets and drawn components: AssetBundle (a folder of files), TextAsset,
// Sprite (blank, named after its file), Material, AudioClip, Renderer, SpriteRenderer, Canvas and
// CanvasGroup. Nothing is drawn; every value is kept and readable.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text) { this.text = text; }
    }

    public class Sprite : Object
    {
        /// <summary>A blank sprite: the art is a placeholder, only its name tells it apart.</summary>
        public static Sprite Blank(string name) => new Sprite { name = name };
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;

        public void SetColor(string name, Color value)
        {
            if (name == "_Color")
            {
                color = value;
            }
        }
    }

    public class AssetBundle : Object
    {
        private string folder;

        /// <summary>A bundle here is a folder; null where there is none.</summary>
        public static AssetBundle LoadFromFile(string path) => Directory.Exists(path) ? new AssetBundle { folder = path, name = Path.GetFileName(path) } : null;

        public T LoadAsset<T>(string name) where T : Object
        {
            var file = Directory.GetFiles(folder).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
            if (file == null)
            {
                return null;
            }
            if (typeof(T) == typeof(TextAsset))
            {
                return (T)(Object)new TextAsset(File.ReadAllText(file)) { name = name };
            }
            if (typeof(T) == typeof(Sprite))
            {
                return (T)(Object)Sprite.Blank(name);
            }
            return null;
        }
    }

    public class Renderer : Component
    {
        [NonSerialized]
        private Material materialValue;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        public Material material
        {
            get => materialValue ??= new Material { name = name };
            set => materialValue = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool blocksRaycasts { get; set; } = true;
        public bool interactable { get; set; } = true;
    }
}
