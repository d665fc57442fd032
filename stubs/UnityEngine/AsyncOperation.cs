// Stand-in for UnityEngine.AsyncOperation: done once the scene manager has switched to the requested scene.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
