using System.Collections;
using UnityEngine;

namespace TELLEREN
{
    /// <summary>
    /// Runs coroutines for code that has no MonoBehaviour of its own, on one runner object that
    /// outlives scene loads.
    /// </summary>
    public class TELLEREN_CoroutineRunner : MonoBehaviour
    {
        private static TELLEREN_CoroutineRunner _runner;

        public static void Run(IEnumerator routine)
        {
            if (!_runner)
            {
                GameObject go = new GameObject("TELLEREN_CoroutineRunner");
                DontDestroyOnLoad(go);
                _runner = go.AddComponent<TELLEREN_CoroutineRunner>();
            }
            _runner.StartCoroutine(routine);
        }
    }
}
