/*
 * Moves one fired round. When it spawns, it plays the shot sound, pushes itself along the current
 * gun's forward axis and schedules its own removal after 2 s. Each frame it holds its spawn
 * height, and after 0.05 s it also poses its trail child for the current weapon id. It stops at
 * the first collision with anything not tagged Gun. If that is an Enemy, it applies the player's
 * damage and blood. Then it destroys itself.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class Bullet : MonoBehaviour
{
    private Rigidbody _rigidbody;
    private Vector3 _gunRotation;
    private float _gunPosY;
    public GameObject Blood;
    public GameObject Effect;
    public GameObject Ballistic;
    /// <summary>
    /// Keeps the damage step to a single subtraction per round.
    /// </summary>
    private bool _isDamaged;

    private float _time;
    private bool _stop;
    public AudioClip AudioClip;

    private void Start()
    {
        if (SetUpController.instance.SoundSlider.value > 0.05f)
        {
            // The volume is half the slider value: a slider at 0.8 plays at 0.4.
            AudioSource.PlayClipAtPoint(AudioClip,GameController.Instance.transform.position,
                SetUpController.instance.SoundSlider.value*0.5f);
        }
        _rigidbody = GetComponent<Rigidbody>();
        _gunRotation = GameController.Instance.GetGun(Player.instance.id).transform.forward;
        // Update pins y to this captured height every frame, which cancels vertical drift from
        // gravity or contact and keeps the flight level.
        _gunPosY = transform.position.y;
        // The trail is parked far away until Update gives it a weapon-specific pose once 0.05 s
        // have passed.
        Ballistic.transform.localPosition=new Vector3(99999,99999,99999);
        _rigidbody.AddForce(_gunRotation*10000);
        // This lifetime bounds rounds that never hit anything.
        Destroy(gameObject,2);
    }

    private void Update()
    {
        _time += Time.deltaTime;
        if (!_stop)
        {
         
            if (_time > 0.05f)
            {
                // The trail offset and rotation depend on the weapon id. Ids that none of these
                // checks match leave the trail parked far away. The pose is rewritten every frame
                // after 0.05 s, not just once.
                if (Player.instance.id == 2001 || Player.instance.id == 2002 || Player.instance.id == 4001 || Player.instance.id == 4002 || Player.instance.id == 6001)
                {
                    Ballistic.transform.localPosition = new Vector3(-0.005f, 0, 0);
                    Ballistic.transform.localEulerAngles = new Vector3(0, 90, 180);
                }
                if (Player.instance.id == 1001 || Player.instance.id == 1002 || Player.instance.id == 1005)
                {
                    Ballistic.transform.localPosition = new Vector3(0, -0.04192f, 0);
                    Ballistic.transform.localEulerAngles = new Vector3(-90, -90, 0);
                }
                if (Player.instance.id == 1003 || Player.instance.id == 1004)
                {
                    Ballistic.transform.localPosition = new Vector3(0, 0, -0.0419f);
                    Ballistic.transform.localEulerAngles = new Vector3(0, 0, -90);
                }
                if (Player.instance.id == 5001 || Player.instance.id == 5002)
                {
                    Ballistic.transform.localPosition = new Vector3(0, -0.02186f, 0);
                    Ballistic.transform.localEulerAngles = new Vector3(-90, 0, 0);
                }
                
            }
            transform.position=new Vector3(transform.position.x,_gunPosY,transform.position.z);
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        // The impact effect spawns for any contact not tagged Enemy, Gun contacts included,
        // because it comes before the Gun check.
        if (!other.gameObject.CompareTag("Enemy"))
        {
            Instantiate(Effect,transform.position,transform.rotation);
        }
        if (other.gameObject.CompareTag("Gun"))
        {
            // On Gun contacts the round keeps its velocity and is not destroyed.
            return;
        }
      // Setting the body kinematic and setting _stop ends the height pinning in Update before the
      // object goes away.
      _rigidbody.isKinematic = true;
        _stop = true;
        if (other.gameObject.CompareTag("Enemy"))
        {
            other.collider.transform.GetComponent<Zombie>().Red();
            if (Player.instance.id > 2000)
            {
                // Integer Random.Range excludes its max, so this yields 1 or 2. Ids above 2000
                // therefore spawn blood half the time, while lower ids always do.
                if (Random.Range(1, 3) == 1)
                {
                    Instantiate(Blood, transform.position, transform.rotation);
                }
            }
            else
            {
                Instantiate(Blood,transform.position,transform.rotation);
            }
           
            if (!_isDamaged)
            {
                other.collider.gameObject.GetComponent<Zombie>().NowBlood -= Player.instance.Damaged;
                if (SetUpController.instance.SoundSlider.value > 0.05f)
                {
                    AudioSource.PlayClipAtPoint(MyBag.instance.ItemAudio[4], GameController.Instance.transform.position,
                        SetUpController.instance.SoundSlider.value);
                }
                _isDamaged = true;
            }
        }
        Destroy(gameObject);
    }
}
