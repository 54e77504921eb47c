/*
 * On Awake, creates each prefab in the list and statically batches the new copy's hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

public class init : MonoBehaviour {
    public GameObject[] prefabs;

    void Awake()
    {
        foreach (var prefab in prefabs)
        {
            StaticBatchingUtility.Combine(Instantiate(prefab));
        }
    }
}
