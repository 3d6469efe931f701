/*
 * Holds the weapon id, the loaded and spare bullets, and the animator. UpdateGun loads a weapon's
 * numbers; Fire and Reload spend and move bullets and save them through PlayerInformation. Hurt
 * keeps health in PlayerPrefs and calls Dead once health falls to zero.
 */
using UnityEngine;

/// <summary>
/// 玩家:手中的武器,子弹,开火,换弹,手电筒,血量
/// </summary>
public class Player : MonoBehaviour
{
    public static Player instance;
    //手中武器的ID,8001为刀
    public int id = 8001;
    //武器伤害
    public float Damaged;
    public Animator Animator;
    public int BulletNum;
    public int BulletMaxNum;
    public bool IsDead;
    //移动摇杆
    public float Posx, Posy;
    public bool StartAiMBotCool;
    public bool IsFlashlight;
    public Light Light;
    private float _startTime;

    void Awake()
    {
        instance = this;
        Animator = GetComponent<Animator>();
    }

    void Start()
    {
        _startTime = Time.time;
    }

    /// <summary>
    /// 更新手中的武器
    /// </summary>
    public void UpdateGun()
    {
        // Shows only the held gun, then loads damage, the saved or full bullet counts and the
        // animator's WeaponType for id.
        WeaponController.Weapons weapon = WeaponController.Instance.GetObjectInfoById(id);
        GameController.Instance.HideAllGuns();
        GameController.Instance.ShowGun(id);
        Damaged = weapon.Damage;
        BulletNum = PlayerInformation.instance.GetBullet(id);
        BulletMaxNum = PlayerInformation.instance.GetMaxBullet(id);
        Animator.SetInteger("WeaponType", weapon.WeaponType);
    }

    public void UpdateBullets(int bullets, int maxBullets)
    {
        BulletNum += bullets;
        BulletMaxNum += maxBullets;
    }

    //换弹时不能换武器
    public bool IsNoToChange(string name)
    {
        // Weapon changes are refused while the Reload flag is set, which lasts from Reload until
        // Reloaded.
        return !Animator.GetBool("Reload");
    }

    public void ChangeKnife()
    {
        id = 8001;
        UpdateGun();
    }

    /// <summary>
    /// 手电筒按钮
    /// </summary>
    public void Flashlight()
    {
        IsFlashlight = !IsFlashlight;
        Light.enabled = IsFlashlight;
    }

    public void StopFlashlight()
    {
        IsFlashlight = false;
        Light.enabled = false;
    }

    /// <summary>
    /// 开火按钮
    /// </summary>
    public void Fire()
    {
        // Ids below 8000 are guns. The bullet template for id is copied at the gun's position and
        // rotation, and the new count is saved at once.
        if (id < 8000 && BulletNum > 0)
        {
            Transform gun = GameController.Instance.GetGun(id);
            Instantiate(GameController.Instance.GetBullet(id), gun.position, gun.rotation);
            BulletNum--;
            PlayerInformation.instance.SetBullet(id, BulletNum);
        }
    }

    /// <summary>
    /// 换弹按钮,榴弹枪由换弹动画的AutoGunU装弹
    /// </summary>
    public void Reload()
    {
        // The Reload flag is set even for 5001 and 5002, which return before any bullets move.
        if (id > 8000)
            return;
        Animator.SetBool("Reload", true);
        if (id == 5001 || id == 5002)
            return;
        // Fills the clip from the spare pool: Clip 30 with 12 loaded and 100 spare moves 18,
        // leaving 30 and 82; with only 5 spare, the result is 17 and 0.
        int bullets = System.Math.Min(WeaponController.Instance.GetObjectInfoById(id).Clip - BulletNum, BulletMaxNum);
        UpdateBullets(bullets, -bullets);
        PlayerInformation.instance.SetBullet(id, BulletNum);
        PlayerInformation.instance.SetMaxBullet(id, BulletMaxNum);
    }

    //换弹动画的最后一帧
    public void Reloaded()
    {
        Animator.SetBool("Reload", false);
    }

    public void Hurt(float damage)
    {
        if (IsDead)
            return;
        // Health lives in PlayerPrefs under PlayerBlood and starts at 100; IsDead makes the death
        // call happen only once, with the seconds since Start.
        float blood = PlayerPrefs.GetFloat("PlayerBlood", 100) - damage;
        PlayerPrefs.SetFloat("PlayerBlood", blood);
        if (blood <= 0)
        {
            IsDead = true;
            Dead.Instance.Death(Time.time - _startTime);
        }
    }
}
