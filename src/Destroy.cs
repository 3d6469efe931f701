/*
 * Removes its own object one second after it starts.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{
    private void Start()
    {
        Destroy(gameObject,1);
    }
}
