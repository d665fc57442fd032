// Stand-in for UnityEngine.Canvas: nothing is drawn; a canvas keeps its sorting settings so a test can read them.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
    }
}
