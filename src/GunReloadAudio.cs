/*
 * Plays reload sounds for the current weapon from one AudioSource. HandGunU, HandGunM, AutoGunU,
 * AutoGunM and AutoGunUp each switch on Player.instance.id, pick that weapon's clip and start it
 * only when the source is idle. Ids without a case do nothing. Some cases also change the player's
 * Animator speed, and AutoGunU refills the magazine for ids 5001 and 5002. Update keeps the
 * source's volume in step with the sound slider.
 */
using UnityEngine;

public class GunReloadAudio : MonoBehaviour
{
    /// <summary>
    /// Each clip field is read only by the switch cases for its matching weapon id. Ids 1003 and
    /// 1004 share the HandGun3 pair.
    /// </summary>
    public AudioClip HandGun1U;
    public AudioClip HandGun1M;
    public AudioClip HandGun2U;
    public AudioClip HandGun2M;
    public AudioClip HandGun3U;
    public AudioClip HandGun3M;
    public AudioClip HandGun5U;
    public AudioClip SubGun1U;
    public AudioClip SubGun1M;
    public AudioClip SubGun2U;
    public AudioClip SubGun2M;
    public AudioClip ShootGun1U;
    public AudioClip ShootGun2U;
    public AudioClip ShootGun3U;
    public AudioClip ShootGun4U;
    public AudioClip ShootGun5U;
    public AudioClip ShootGun6U;
    public AudioClip ShootGun7U;
    public AudioClip AutoGun1U;
    public AudioClip AutoGun1M;
    public AudioClip AutoGun1Up;
    public AudioClip AutoGun2U;
    public AudioClip AutoGun2M;
    public AudioClip AutoGun2Up;
    public AudioClip AutoGun3U;
    public AudioClip AutoGun4U;

    /// <summary>
    /// All clips share this one source, so Play is skipped while any clip is still playing on it.
    /// </summary>
    private AudioSource AudioSource;
    void Start()
    {
        AudioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        // Volume tracks the slider every frame and is forced to 0 at 0.05 or below, the same
        // threshold the other sound calls use.
        if (SetUpController.instance.SoundSlider.value>0.05f)
        {
            AudioSource.volume = SetUpController.instance.SoundSlider.value;
        }
        else
        {
            AudioSource.volume = 0;
        }
    }

    public void  HandGunU()
    {
        // Has cases for ids 1001 to 1005, 2001, 2002 and 3001 to 3007. Any other id leaves the
        // clip and the speed untouched.
        switch (Player.instance.id)
        {
                // Every case assigns the clip on each call but calls Play only when the source is
                // idle, so Play never restarts a sound in progress.
                case 1001:
                    AudioSource.clip = HandGun1U;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                   break;
                case 1002:
                    // The Animator speed set here persists after the clip ends. In this class,
                    // only HandGunM's 2001 case sets it back to 1.
                    Player.instance.Animator.speed = 0.7f;
                    AudioSource.clip = HandGun2U;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    } 
                    break;  
                case 1003:
                    Player.instance.Animator.speed = 0.7f;
                    AudioSource.clip = HandGun3U;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
                case 1004:
                    Player.instance.Animator.speed = 0.7f;
                    AudioSource.clip = HandGun3U;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
                // Id 1005 has only this sound, because HandGunM has no 1005 case.
                case 1005:
                    AudioSource.clip = HandGun5U;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
                case 2001:
                    AudioSource.clip = SubGun1U;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
                case 2002:
                    AudioSource.clip = SubGun2U;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
                // Ids 3001 to 3003 and 3007 only play their clip and leave the Animator speed as
                // it was.
                case 3001:
                    AudioSource.clip = ShootGun1U;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
                case 3002:
                    AudioSource.clip = ShootGun2U;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
                case 3003:
                    AudioSource.clip = ShootGun3U;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
                case 3004:
                    // Id 3004 speeds the animation up to 1.3, while 3005 and 3006 slow it to 0.7
                    // and 0.5.
                    Player.instance.Animator.speed = 1.3f;
                    AudioSource.clip = ShootGun4U;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
                case 3005:
                    Player.instance.Animator.speed = 0.7f;
                    AudioSource.clip = ShootGun5U;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
                case 3006:
                    Player.instance.Animator.speed = 0.5f;
                    AudioSource.clip = ShootGun6U;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
                case 3007:
                    AudioSource.clip = ShootGun7U;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
        }
    }

    public void  HandGunM()
    {
        // Covers ids 1001 to 1004, 2001 and 2002. Again, 1004 shares the 1003 clip.
        switch (Player.instance.id)
        {
                case 1001:
                    AudioSource.clip = HandGun1M;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
                case 1002:
                    Player.instance.Animator.speed = 0.7f;
                    AudioSource.clip = HandGun2M;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
                case 1003:
                    Player.instance.Animator.speed = 0.7f;
                    AudioSource.clip = HandGun3M;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
                case 1004:
                    Player.instance.Animator.speed = 0.7f;
                    AudioSource.clip = HandGun3M;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
                case 2001:
                    // Puts the Animator back to normal speed, undoing any earlier slow-down.
                    Player.instance.Animator.speed = 1f;
                    AudioSource.clip = SubGun1M;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
                case 2002:
                    AudioSource.clip = SubGun2M;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
        }
    }
    /// <summary>
    /// This is the only method in this class that changes ammo counts. Ids 4001 and 4002 only play
    /// a clip, while 5001 and 5002 also move rounds into an empty magazine.
    /// </summary>
    public void  AutoGunU()
    {
        switch (Player.instance.id)
        {
            case 4001:
                AudioSource.clip = AutoGun1U;
                if (!AudioSource.isPlaying)
                {
                    AudioSource.Play();
                }
                break;
            case 4002:
                AudioSource.clip = AutoGun2U;
                if (!AudioSource.isPlaying)
                {
                    AudioSource.Play();
                }
                break;
                  
            case 5001:
                // The weapon record supplies Clip, the cap on how many rounds one refill moves.
                WeaponController.Weapons weapons =WeaponController.Instance.GetObjectInfoById(5001);
                AudioSource.clip = AutoGun3U;
                if (!AudioSource.isPlaying)
                {
                    AudioSource.Play();
                }
                // The refill runs only when BulletMaxNum is positive and BulletNum is 0, so a
                // partly filled magazine is left alone.
                if (Player.instance.BulletMaxNum > 0 && Player.instance.BulletNum == 0)
                {
                    // Moves the smaller of BulletMaxNum and Clip. With Clip at 10, a count of 25
                    // passes (10, -10) to UpdateBullets and a count of 6 passes (6, -6). Both
                    // resulting counts are then saved through PlayerInformation under this id.
                    if (Player.instance.BulletMaxNum <= weapons.Clip)
                    {
                        Player.instance.UpdateBullets(Player.instance.BulletMaxNum, -Player.instance.BulletMaxNum);
                        PlayerInformation.instance.SetBullet(5001, Player.instance.BulletNum);
                        PlayerInformation.instance.SetMaxBullet(5001, Player.instance.BulletMaxNum);
                    }
                    else
                    {
                        // Here BulletMaxNum exceeds Clip, so the amount passed is capped at Clip.
                        Player.instance.UpdateBullets(weapons.Clip, -weapons.Clip);
                        PlayerInformation.instance.SetBullet(5001, Player.instance.BulletNum);
                        PlayerInformation.instance.SetMaxBullet(5001, Player.instance.BulletMaxNum);
                    }
                }
                break;
            case 5002:
                WeaponController.Weapons weapons_ =WeaponController.Instance.GetObjectInfoById(5002);
                // Id 5002 mirrors 5001 with its own record and clip. It also sets the Animator
                // speed to 1.4, which nothing here resets.
                Player.instance.Animator.speed = 1.4f;
                AudioSource.clip = AutoGun4U;
                if (!AudioSource.isPlaying)
                {
                    AudioSource.Play();
                }
                if (Player.instance.BulletMaxNum > 0 && Player.instance.BulletNum == 0)
                {
                    if (Player.instance.BulletMaxNum <= weapons_.Clip)
                    {
                        Player.instance.UpdateBullets(Player.instance.BulletMaxNum, -Player.instance.BulletMaxNum);
                        PlayerInformation.instance.SetBullet(5002, Player.instance.BulletNum);
                        PlayerInformation.instance.SetMaxBullet(5002, Player.instance.BulletMaxNum);
                    }
                    else
                    {
                        Player.instance.UpdateBullets(weapons_.Clip, -weapons_.Clip);
                        PlayerInformation.instance.SetBullet(5002, Player.instance.BulletNum);
                        PlayerInformation.instance.SetMaxBullet(5002, Player.instance.BulletMaxNum);
                    }
                }
                break;
        }
    }
    public void  AutoGunM()
    {
        // Only ids 4001 and 4002 have this sound.
        switch (Player.instance.id)
        {
                case 4001:
                    AudioSource.clip = AutoGun1M;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    } 
                    break;
                case 4002:
                    AudioSource.clip = AutoGun2M;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
        }
    }
    public void  AutoGunUp()
    {
        // Uses the same two ids as AutoGunM, with the Up clips.
        switch (Player.instance.id)
        {
                case 4001:
                    AudioSource.clip = AutoGun1Up;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    } 
                    break;
                case 4002:
                    AudioSource.clip = AutoGun2Up;
                    if (!AudioSource.isPlaying)
                    {
                        AudioSource.Play();
                    }
                    break;
        }
    }
}
