/*
 * Keeps one persistent Network object across scene loads and offers a static check of whether the
 * device reports any internet reachability.
 */
using UnityEngine;

namespace yaOQbdfOrCQ541XcLAB166iZWSuWr7678ehuiDNEvgvWcV
{
    public class Network : MonoBehaviour
    {
        public static Network Instance;

        public Network() {}

        private void Awake()
    	{
    		// The first instance survives scene loads; any later copy, e.g. from reloading its
    		// scene, destroys itself.
    		if(Instance == null)
    		{
    			Instance = this;
    			DontDestroyOnLoad(gameObject);
    		}
    		else
    		{
    			Destroy(gameObject);
    		}
    	}
    	
        public static bool IsConnected()
        {
            bool isConnected = false;
            // Reachability only reports an available network route, not that a server answers.
            switch (Application.internetReachability)
            {
                case NetworkReachability.NotReachable:
                    isConnected = false;
                    break;
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    isConnected = true;
                    break;
            }
        
            return isConnected;
        }
    }
}
