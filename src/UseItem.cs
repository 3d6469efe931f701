/*
 * Drives one equip slot: it shows the slot weapon's sprite and ammo text, saves its id in
 * PlayerPrefs under a key built from UseItemIndex, and hands the weapon to Player when used. Start
 * restores the saved id, SetItem fills the slot or swaps the old item into MyBag, and TakeOff
 * returns it to MyBag before Clear empties the slot. An id of 0 marks an empty slot, and for id
 * 6001 the ammo text leaves out the maximum.
 */
using DG.Tweening;
using UnityEngine;

public class UseItem : MonoBehaviour
{
    //静态实例
    public static UseItem Instance;
    //物品ID
    public int id;
    //子物体的这个预设体的图片
    private UISprite UISprite;
    //更新物品使用的时候的文本
    private UILabel ItemText;
    //如果你有多个使用物品，可以用索引去标识，然后用用特定方法去调用
    public int UseItemIndex;
    //更新使用物品子弹数量
    private UILabel BulletNum;

    void Start ()
    {
        //设置使用物品的字体Compent
        BulletNum = this.transform.parent.Find ("BulletNum").GetComponent<UILabel> ();
        //设置UI图片精灵
        UISprite = this.GetComponent<UISprite> ();
        //获取文本
        ItemText = SetUpController.instance.transform.Find ("ItemText").GetComponent<UILabel> ();
        //设置为null
        UISprite.spriteName = null;
        this.transform.parent.GetComponent<UIPlaySound> ().enabled = false;
        // The key is "UseItem" plus the slot index, e.g. "UseItem2" for UseItemIndex 2; SetItem
        // writes this key and Clear deletes it.
        if (PlayerPrefs.HasKey("UseItem" + UseItemIndex))
        {
            //设置ID
            id = PlayerPrefs.GetInt ("UseItem" + UseItemIndex);
            // The saved id must be in WeaponController's table, because GetObjectInfoById returns
            // null for an unknown id.
            WeaponController.Weapons weapon = WeaponController.Instance.GetObjectInfoById (id);
            UISprite.spriteName = weapon.Name;
            UpdateBulletNum ();
        }
    }


    void Update ()
    {
        // The label is refreshed only while this slot's id is the one Player holds, so it follows
        // the live ammo figures.
        if (id != 0 && Player.instance.id == id)
        {
            // Id 6001 shows just the current value; other ids show current/max, e.g. "12/30".
            if (id != 6001)
                BulletNum.text = Player.instance.BulletNum + "/" + Player.instance.BulletMaxNum;
            else
                BulletNum.text = Player.instance.BulletNum.ToString ();
        }
    }

    /// <summary>
    /// 把选择的物品放进物品栏里面
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool SetItem (int id)  //放入物品栏
    {
        //如果物品ID为0
        if (this.id == 0)
        {
            //获取id对象的信息
            WeaponController.Weapons weapon = WeaponController.Instance.GetObjectInfoById (id);
            // Empty slot: the new weapon is shown, stored and saved directly, with no need to move
            // anything into MyBag.
            UISprite.spriteName = weapon.Name;
            this.id = id;
            UpdateBulletNum ();
            PlayerPrefs.SetInt ("UseItem" + UseItemIndex, id);
            return true;
        }
        else
        {
            //放入库存中的物品已被占用
            //查看背包是否已满
            //物品栏有物品
            if (MyBag.instance.SetItem (1, this.id, 1))
            {
                // MyBag accepted the old item, so the slot is overwritten; oldId is kept to tell
                // whether the player was holding the replaced weapon.
                int oldId = this.id;
                WeaponController.Weapons weapon = WeaponController.Instance.GetObjectInfoById (id);
                UISprite.spriteName = weapon.Name;
                this.id = id;
                PlayerPrefs.SetInt ("UseItem" + UseItemIndex, id);
                // If the replaced weapon was in the player's hands, Use switches the player to the
                // new one straight away.
                if (Player.instance.id == oldId)
                    Use ();
                UpdateBulletNum ();
                return true;
            }
            else
            {
                //这里如果背包满了，就提示此时背包已满需要清理背包
                MyBag.instance.ItemTextStartTime = true;
                // When MyBag refuses the old item nothing changes: the slot keeps its weapon, the
                // message is shown, and false is returned.
                ItemText.text = SetUpController.instance.Chinese ? "无法使用,背包已满" : "The backpacks and equipment are full, so you can't equip the weapon";
                //如果没有空格就不执行
                return false;
            }

        }
    }

    /// <summary>
    /// 清空这个格子的物品
    /// </summary>
    public void Clear ()
    {
        //给自己图片赋值为null
        UISprite.spriteName = null;
        BulletNum.text = string.Empty;
        // With the key removed, Start finds no saved item for this slot the next time it runs.
        PlayerPrefs.DeleteKey ("UseItem" + UseItemIndex);
        id = 0;
    }
    //武器卸载
    public void TakeOff ()
    {
        if (id != 0)
        {
            // The item is handed back to MyBag only when Player.IsNoToChange returns true for this
            // argument.
            if (Player.instance.IsNoToChange ("刀"))
            {
                if (MyBag.instance.SetItem (1, id, 1))
                {
                    // If the player holds the removed weapon, every slot sprite is reset to white,
                    // the animator flags are cleared and the player gets id 8001 before UpdateGun.
                    if (Player.instance.id == id)
                    {
                        for (int i = 0; i < MyBag.instance.UseItems.Length; i++)
                        {
                            MyBag.instance.UseItems[i].GetComponent<UISprite> ().color = new Color (1, 1, 1, 1);
                        }
                        Player.instance.Animator.SetInteger ("WeaponType", 0);
                        Player.instance.Animator.SetBool ("Full", false);
                        Player.instance.Animator.SetBool ("Shoot", false);
                        Player.instance.Animator.SetBool ("Reload", false);
                        Player.instance.id = 8001;
                        Player.instance.UpdateGun ();
                    }
                    MyBag.instance.ItemTextStartTime = true;
                    ItemText.text = SetUpController.instance.Chinese ? "已放入背包" : "It's already in the backpack.";
                    // Clear comes after the id has been used above, because it resets id to 0.
                    Clear ();
                }
                else
                {

                    MyBag.instance.ItemTextStartTime = true;
                    ItemText.text = SetUpController.instance.Chinese ? "无法卸下,背包已满" : "Your backpack is full.";
                }
            }
        }
    }

    public void Use ()
    {
        if (id != 0)
        {
            
            // Both branches reset the same animator parameters, set Player.id and highlight this
            // slot; only ids strictly between 2000 and 7000 first stop the flashlight when it is
            // on.
            if (id > 2000 && id < 7000)
            {
                if (Player.instance.IsFlashlight)
                {
                    Player.instance.StopFlashlight ();
                }
                //动画切换
                Player.instance.Animator.SetInteger ("WeaponType", 0);
                Player.instance.Animator.SetBool ("Full", false);
                Player.instance.Animator.SetBool ("Shoot", false);
                Player.instance.Animator.SetBool ("Reload", false);
                //更新物品使用信息
                //传入物品ID
                Player.instance.id = id;
                //更新物品使用信息
                Player.instance.UpdateGun ();
                MyBag.instance.ChangeUseItemColor (UseItemIndex);

            }
            else
            {
                Player.instance.Animator.SetInteger ("WeaponType", 0);
                Player.instance.Animator.SetBool ("Full", false);
                Player.instance.Animator.SetBool ("Shoot", false);
                Player.instance.Animator.SetBool ("Reload", false);
                //更新物品使用信息
                //传入物品ID
                Player.instance.id = id;
                //更新物品使用信息
                Player.instance.UpdateGun ();
                MyBag.instance.ChangeUseItemColor (UseItemIndex);
            }
        }
    }

    /// <summary>
    /// 更新子弹数量
    /// </summary>
    public void UpdateBulletNum ()
    {
        // Reads stored figures from PlayerInformation rather than Player, so it works for a weapon
        // that is not in hand; id 6001 again leaves out the maximum.
        if (id != 6001)
            BulletNum.text = PlayerInformation.instance.GetBullet (id) + "/" + PlayerInformation.instance.GetMaxBullet (id);
        else
            BulletNum.text = PlayerInformation.instance.GetBullet (id).ToString ();
    }
}
