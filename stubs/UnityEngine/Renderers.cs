// Stand-in for Unity's UnityEngine.Renderer / SpriteRenderer / Animator / ParticleSystem (engine not available here): nothing is drawn or animated.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material mat;

        // Like Unity, reading material hands out this renderer's own material.
        public Material material { get => mat ??= new Material { name = name }; set => mat = value; }
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName) { }
    }

    public class ParticleSystem : Component { }
}
