// Stand-in for Unity's asset types TextAsset, Sprite, AudioClip, Material, Shader, ScriptableObject (engine not available here): named plain objects.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader) { }
        internal Material() { }
    }

    public class ScriptableObject : Object { }
}
