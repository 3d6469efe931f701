/*
 * Launches a grenade along the gun's forward axis and adds extra downward force each frame until
 * its first collision. After that, it settles and explodes two seconds later.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class GrenadeBullet : MonoBehaviour
{
    private bool _stop;
    private Rigidbody _rigidbody;
    private Vector3 _gunRotation;
    public GameObject Effcet;
    private float _time;
    public AudioClip AudioClip;
    private AudioSource _audioSource;
    private void Start()
    {
        _audioSource = GetComponent<AudioSource>();
        _rigidbody = GetComponent<Rigidbody>();
        _gunRotation = GameController.Instance.GetGun(Player.instance.id).transform.forward;
        _rigidbody.AddForce(_gunRotation*4000);
    }

    private void Update()
    {
        // Volume follows the slider every frame and is muted at 0.05 or below.
        _audioSource.volume = SetUpController.instance.SoundSlider.value > 0.05f ? SetUpController.instance.SoundSlider.value : 0;
        if (!_stop)
        {
            _rigidbody.AddForce(Vector3.down* 50);
        }
        else
        {
            _time += Time.deltaTime;
            // The two-second fuse counts only after contact. The explosion spawns Effcet with
            // identity rotation, plays at 0.7 of the slider and removes the grenade.
            if (_time > 2)
            {
                Instantiate(Effcet, transform.position, Quaternion.identity);
                if (SetUpController.instance.SoundSlider.value > 0.05f)
                {
                    AudioSource.PlayClipAtPoint(AudioClip,GameController.Instance.transform.position,
                        SetUpController.instance.SoundSlider.value*0.7f);
                }
                _time = 0;
                Destroy(gameObject);
            }
        }
    }

    private void OnCollisionEnter()
    {
        _stop = true;
        // High drag brings the grenade to rest. Later collisions keep _stop set without resetting
        // the fuse.
        _rigidbody.drag = 10;
    }
}
