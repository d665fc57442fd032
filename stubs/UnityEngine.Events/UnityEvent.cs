// Stand-in for UnityEngine.Events.UnityEventBase and UnityEvent: a list of listeners that Invoke calls in the order
// they were added. (Listeners wired in the Inspector aren't here; every listener is one added by code.)
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            if (call == null) throw new System.ArgumentNullException(nameof(call));
            listeners.Add(call);
        }

        public override void RemoveAllListeners() { listeners.Clear(); }

        // A listener that throws stops the call, and the exception goes to the caller, as in Unity.
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}
