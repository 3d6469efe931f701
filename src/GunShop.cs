/*
 * Shop toggles GunSopOpen and slides the panel with its TweenPosition. UpdateName labels Names
 * from the weapon table, in Chinese or English.
 */
using UnityEngine;

/// <summary>
/// 武器商店
/// </summary>
public class GunShop : MonoBehaviour
{
    public static GunShop Instance;
    public bool GunSopOpen;
    public TweenPosition TweenPosition;
    //商店的武器和名称
    public int[] Ids;
    public UILabel[] Names;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 商店按钮
    /// </summary>
    public void Shop()
    {
        GunSopOpen = !GunSopOpen;
        if (GunSopOpen)
            TweenPosition.PlayForward();
        else
            TweenPosition.PlayReverse();
    }

    public void UpdateName()
    {
        // Names and Ids pair by index, and the loop runs over Names, so Ids needs at least as many
        // entries.
        for (int i = 0; i < Names.Length; i++)
        {
            WeaponController.Weapons weapon = WeaponController.Instance.GetObjectInfoById(Ids[i]);
            Names[i].text = SetUpController.instance.Chinese ? weapon.Name : weapon.Ename;
        }
    }
}
