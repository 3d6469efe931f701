/*
 * Moves one shotgun pellet. It starts along the gun's forward axis plus a random sideways offset,
 * keeps its collider off for the first 0.05 s and keeps its trail child posed while flying. On a
 * hit it freezes, damages an Enemy once and destroys its parent object, which removes the pellet
 * too. Pellets that never hit are removed with the parent after 2 s.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;


public class ShotGunBullet : MonoBehaviour
{
    private Rigidbody _rigidbody;
    private Vector3 _gunRotation;
    private bool _stop;
    public GameObject Effect;
    public GameObject Ballistic;
    public AudioClip AudioClip;
    public GameObject Blood;
    private float _time;
    private bool _isDamaged;
    private bool _startTime = true;
    private void Start()
    {
        // Offsets in [-0.1, 0.1] on x and z spread the pellets. The same numbers are added to the
        // direction before the force is applied and, as degrees, to the rotation.
        var ranx = Random.Range(-0.1f, 0.1f);
        var ranz = Random.Range(-0.1f, 0.1f);
        // Only a pellet with this exact object name plays the shot sound.
        if (SetUpController.instance.SoundSlider.value>0.05f&&transform.name=="散弹1")
        {
            AudioSource.PlayClipAtPoint(AudioClip, GameController.Instance.transform.position,
                SetUpController.instance.SoundSlider.value * 0.5f);
        }
        _rigidbody = GetComponent<Rigidbody>();
        _gunRotation = GameController.Instance.GetGun(Player.instance.id).transform.forward + new Vector3(ranx, 0, ranz);
        transform.localEulerAngles += new Vector3(ranx, 0, ranz);
        transform.GetComponent<BoxCollider>().enabled = false;
        _rigidbody.AddForce(_gunRotation * 10000);
        // The trail is found by child name, so renaming that child makes Find return null.
        Ballistic = transform.Find("步枪拖尾").gameObject;
        Destroy(transform.parent.gameObject, 2);
    }

    private void Update()
    {
        if (_startTime)
        {
            _time += Time.deltaTime;

        }
        if (_time > 0.05f)
        {
            // Because the collider stays disabled until here, no collisions are reported during
            // the first 0.05 s.
            transform.GetComponent<BoxCollider>().enabled = true;
            _startTime = false;
        }
        if (_stop) return;

        Ballistic.transform.localPosition = new Vector3(0.004521f, 0, 0);
        Ballistic.transform.localEulerAngles = new Vector3(0, -90, 0);
    }

    private void OnCollisionEnter(Collision other)
    {
        // Gun contacts and other pellets are ignored entirely: no effect spawns and the pellet
        // does not stop.
        if (other.gameObject.CompareTag("Gun") || other.gameObject.CompareTag("ShotGunBullet"))
        {
            return;
        }
        if (!other.gameObject.CompareTag("Enemy"))
        {
            Instantiate(Effect,transform.position,transform.rotation);
        }

        _rigidbody.isKinematic = true;
        _stop = true;
        if (other.gameObject.CompareTag("Enemy"))
        {
            other.transform.GetComponent<Zombie>().Red();
            if (!_isDamaged)
            {
                other.collider.gameObject.GetComponent<Zombie>().NowBlood -= Player.instance.Damaged;
                if (Player.instance.id > 3000 && Player.instance.id < 4000)
                {
                    // Integer Range(1, 4) gives 1 to 3. Ids between 3000 and 4000 therefore play
                    // the hit sound one time in three, and other ids play none.
                    if (Random.Range(1, 4) == 2)
                    {
                        if (SetUpController.instance.SoundSlider.value > 0.05f)
                        {
                            AudioSource.PlayClipAtPoint(MyBag.instance.ItemAudio[4], GameController.Instance.transform.position,
                                SetUpController.instance.SoundSlider.value);
                        }
                    }
                }
                _isDamaged = true;
            }

            // Blood appears 2 units above the enemy's origin rather than at the pellet's position.
            Instantiate(Blood, other.transform.position + new Vector3(0, 2, 0), transform.rotation);
        }

        Destroy(transform.parent.gameObject);
    }
}
