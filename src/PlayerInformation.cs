/*
 * Stores each weapon's loaded and spare bullets in PlayerPrefs under Bullet plus id and MaxBullet
 * plus id, e.g. Bullet1001. An unsaved count reads as a full clip, and unsaved spares as Clip ×
 * Clips.
 */
using UnityEngine;

/// <summary>
/// 玩家信息:每把武器保存的子弹数
/// </summary>
public class PlayerInformation : MonoBehaviour
{
    public static PlayerInformation instance;

    void Awake()
    {
        instance = this;
    }

    //弹夹里的子弹,没有保存时为满弹夹
    public int GetBullet(int id)
    {
        return PlayerPrefs.HasKey("Bullet" + id) ? PlayerPrefs.GetInt("Bullet" + id) : WeaponController.Instance.GetObjectInfoById(id).Clip;
    }

    //备用子弹,没有保存时为全部弹夹
    public int GetMaxBullet(int id)
    {
        WeaponController.Weapons weapon = WeaponController.Instance.GetObjectInfoById(id);
        return PlayerPrefs.HasKey("MaxBullet" + id) ? PlayerPrefs.GetInt("MaxBullet" + id) : weapon.Clip * weapon.Clips;
    }

    public void SetBullet(int id, int num)
    {
        PlayerPrefs.SetInt("Bullet" + id, num);
    }

    public void SetMaxBullet(int id, int num)
    {
        PlayerPrefs.SetInt("MaxBullet" + id, num);
    }

    public void DeleteItem(int id)
    {
        PlayerPrefs.DeleteKey("Bullet" + id);
        // With both keys gone, the next reads give the full defaults again.
        PlayerPrefs.DeleteKey("MaxBullet" + id);
    }
}
