// Stand-in for the UnityEngine asset types TextAsset, Sprite, AudioClip and Material, part of the
// headless engine stand-in. They hold values; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string content;

        public TextAsset(string text)
        {
            content = text ?? "";
        }

        public string text { get { return content; } }

        public override string ToString()
        {
            return content;
        }
    }

    public sealed class Sprite : Object
    {
        internal Sprite(string name)
        {
            this.name = name;
        }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// This stub keeps only colors and enabled keywords, by name, and has no getters. Unity's
    /// Material also holds a shader and other property types, and can read them back, for example
    /// with GetColor.
    /// </summary>
    public class Material : Object
    {
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private HashSet<string> keywords = new HashSet<string>();

        internal Material(string name)
        {
            this.name = name;
        }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            keywords = new HashSet<string>(source.keywords);
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        public void EnableKeyword(string keyword)
        {
            keywords.Add(keyword);
        }

        internal override Object CloneAsset()
        {
            return new Material(this);
        }
    }
}
