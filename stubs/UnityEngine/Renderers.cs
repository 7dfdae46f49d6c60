// Stand-in for Unity's UnityEngine.Renderer / SpriteRenderer / Animator / ParticleSystem (engine not available here): state holders, nothing is drawn.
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
        // The name of the state last played.
        public string playing { get; private set; }

        public void Play(string stateName) => playing = stateName;
    }

    public class ParticleSystem : Component { }
}
