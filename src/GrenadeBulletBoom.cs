using UnityEngine;

public class GrenadeBulletBoom : MonoBehaviour
{
    private bool _boom;
    private bool _isDamaged;
    private void Update()
    {
        Destroy(gameObject,1);
    }

    private void OnTriggerStay(Collider collider)
    {
        if (_boom) return;
        if (collider.gameObject.CompareTag("Enemy"))
        {
            collider.transform.GetComponent<Zombie>().Red();
            if (!_isDamaged)
            {
                collider.gameObject.GetComponent<Zombie>().NowBlood -= Player.instance.Damaged;
                _isDamaged = true;
            }
            _boom = true;
        }
    }
}
