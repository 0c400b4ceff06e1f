/*
 * Components that act in Awake: one destroys its own GameObject, the other keeps it across scene
 * loads.
 */
using UnityEngine;

public class DestroyOnLoad : MonoBehaviour
{
    private void Awake()
    {
        Destroy(this.gameObject);
    }
}

public class DntDestroyOnLoad : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
