/*
 * Keeps the list of Enemy-tagged objects inside the knife's trigger: entering adds them and
 * leaving removes them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 刀的攻击范围
/// </summary>
public class KnifeRange : MonoBehaviour
{
    public static KnifeRange instance;
    public List<GameObject> Enemys = new List<GameObject>();

    void Awake()
    {
        instance = this;
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Enemy"))
        {
            Enemys.Add(collider.gameObject);
        }
    }

    void OnTriggerExit(Collider collider)
    {
        // Any leaving collider is removed; List.Remove does nothing for an object that is not
        // listed.
        Enemys.Remove(collider.gameObject);
    }
}
