// Stand-in for Unity's MonoBehaviour: scripts with life-cycle callbacks and coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError("StartCoroutine: " + name + " is not active, so no coroutine starts.");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public static void print(object message) { Debug.Log(message); }
    }
}
