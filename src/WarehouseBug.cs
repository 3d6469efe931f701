/*
 * When a Player-tagged collider enters this trigger, it closes both warehouse and bag, sets
 * IsWarehouse false and forces the IsOpen and Opened flags on both to false.
 */
using UnityEngine;

public class WarehouseBug : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            Warehouse.Instance.IsWarehouse = false;
            Warehouse.Instance.CloseWarehouse();
            MyBag.instance.CloseBag();
            Warehouse.Instance.IsOpen = false;
            Warehouse.Instance.Opened = false;
            MyBag.instance.Opened = false;
            MyBag.instance.IsOpen = false;
        }
    }
}
