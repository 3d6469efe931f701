/*
 * Two seconds after Start, begins a loop that runs once per second. It enables this object's Light
 * only when Home reports IsOut, the player is within 150 units and the object has at least one
 * child; otherwise it disables the Light.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PointLight : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        this.Invoke("StartLight", 2);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void StartLight()
    {
        StartCoroutine(Light());
    }

    IEnumerator Light()
    {
        while (true)
        {
            if (Home.Instance.IsOut)
            {
                if (Vector3.Distance(Player.instance.transform.position, this.transform.position) <= 150 && this.transform.childCount > 0)
                {
                    GetComponent<Light>().enabled = true;
                }
                else
                {
                    GetComponent<Light>().enabled = false;
                }
            }
            else
            {
                GetComponent<Light>().enabled = false;
            }
            yield return new WaitForSeconds(1);
        }
    }
}
