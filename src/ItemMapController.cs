/*
 * On Start, places one copy of ItemPrefab at each MapItems point, gives it a random id from Ids
 * and records it in ItemsGameObjects.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地图上的物品点
/// </summary>
public class ItemMapController : MonoBehaviour
{
    public static ItemMapController instance;
    public Transform[] MapItems;
    public List<GameObject> ItemsGameObjects = new List<GameObject>();
    public GameObject ItemPrefab;
    //可以生成的武器
    public int[] Ids;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        foreach (Transform pos in MapItems)
        {
            GameObject item = NGUITools.AddChild(pos.gameObject, ItemPrefab);
            // The integer Random.Range excludes its upper bound, so the index runs 0 to Ids.Length
            // - 1; Ids must not be empty.
            item.GetComponent<Item>().id = Ids[Random.Range(0, Ids.Length)];
            ItemsGameObjects.Add(item);
        }
    }
}
