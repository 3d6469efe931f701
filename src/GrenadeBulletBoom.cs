/*
 * Applies the player's damage to each Enemy-tagged collider inside this area and schedules its own
 * removal after one second.
 */
using System.Collections.Generic;
using UnityEngine;

public class GrenadeBulletBoom : MonoBehaviour
{
    //已被炸到的僵尸,每只只受一次伤
    private List<GameObject> _boom = new List<GameObject>();
    private void Update()
    {
        Destroy(gameObject,1);
    }

    private void OnTriggerStay(Collider collider)
    {
        // OnTriggerStay repeats every physics step while a collider overlaps, and this check stops
        // those repeats.
        if (_boom.Contains(collider.gameObject)) return;
        if (collider.gameObject.CompareTag("Enemy"))
        {
            collider.transform.GetComponent<Zombie>().Red();
            collider.gameObject.GetComponent<Zombie>().NowBlood -= Player.instance.Damaged;
            _boom.Add(collider.gameObject);
        }
    }
}
