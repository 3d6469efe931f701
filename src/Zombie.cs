/*
 * An enemy that hurts the player by Damage on contact and flashes red for 0.2 s when Red is
 * called. It is destroyed once NowBlood falls to zero, which sets Home.HasKilledZomble.
 */
using UnityEngine;

/// <summary>
/// 僵尸
/// </summary>
public class Zombie : MonoBehaviour
{
    public float NowBlood = 100;
    //碰到玩家时的伤害
    public float Damage = 10;
    private Color _color;

    void Start()
    {
        // The color is saved here so BackColor can restore it after the red flash.
        _color = GetComponent<Renderer>().material.color;
    }

    void Update()
    {
        if (NowBlood <= 0)
        {
            Home.Instance.HasKilledZomble = true;
            Destroy(gameObject);
        }
    }

    //被击中时变红
    public void Red()
    {
        GetComponent<Renderer>().material.color = Color.red;
        Invoke("BackColor", 0.2f);
    }

    void BackColor()
    {
        GetComponent<Renderer>().material.color = _color;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Player.instance.Hurt(Damage);
        }
    }
}
