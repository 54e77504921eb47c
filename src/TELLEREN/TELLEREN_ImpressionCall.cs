/*
 * Keeps one instance alive across scene loads and runs queue 0 of its ActionQueueRunner on each
 * interstitial ad impression. A later copy destroys itself before subscribing.
 */
using UnityEngine;
using AdvertisingPack;

namespace TELLEREN
{
    [RequireComponent(typeof(ActionQueueRunner))]
    public class TELLEREN_ImpressionCall : MonoBehaviour {


        private static TELLEREN_ImpressionCall _instance;

        private void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(gameObject);
                return;
            }
            
            _instance = this;
            DontDestroyOnLoad(gameObject);
            
            ActionQueueRunner runner = GetComponent<ActionQueueRunner>();
            AdManager.Interstitial.OnImpression += () => runner.ExecuteActionQueue(0);
        }
    }
}
