// Stand-in for UnityEngine.Animator and RuntimeAnimatorController: animations are engine assets and don't run here.
// An animator keeps its controller and the triggers the game set, in order.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        internal List<string> triggers = new List<string>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void SetTrigger(string name) { triggers.Add(name); }

        internal override void ResetForClone(GameObject owner)
        {
            base.ResetForClone(owner);
            triggers = new List<string>();
        }
    }
}
