// Stand-in for UnityEngine.ParticleSystem, Renderer and ParticleSystemRenderer: particles aren't simulated or
// drawn; a renderer keeps its sorting order.
namespace UnityEngine
{
    public class ParticleSystem : Component { }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class ParticleSystemRenderer : Renderer { }
}
