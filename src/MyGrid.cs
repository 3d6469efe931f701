/*
 * Holds one slot of the bag or the warehouse. SetItem stacks an amount onto an empty or same-id
 * cell and can save the count in PlayerPrefs, while DiscardItem empties the cell. UpdateName shows
 * the weapon's name in the chosen language with its count. A click passes Id and Index to
 * Warehouse or MyBag and opens MyBag's info panel.
 */
using UnityEngine;

/// <summary>
/// 背包和仓库的物品格子
/// </summary>
public class MyGrid : MonoBehaviour
{
    public int Index;
    //物品ID,0为空格子
    public int Id;
    public int Num;
    //1背包 2仓库
    public int Type;
    public UISprite Icon;
    public UILabel Label;

    /// <summary>
    /// A cell holding a different id refuses the item and returns false. An empty cell (Id 0) or
    /// one with the same id accepts it.
    /// </summary>
    public bool SetItem(int really, int type, int id, string name, int num)
    {
        //同一物品叠放在一个格子里
        if (Id != 0 && Id != id)
            return false;
        Id = id;
        Type = type;
        // The amount is added to the current count, so 2 onto 3 gives 5. When really is 1, the new
        // total is saved under the prefix plus the id, for example Item1005 = 5 for id 1005 in the
        // bag.
        Num += num;
        Icon.spriteName = name;
        UpdateName();
        //保存为已拥有
        if (really == 1)
            PlayerPrefs.SetInt((type == 1 ? "Item" : "WarehouseItem") + id, Num);
        return true;
    }

    public void DiscardItem(int really, int type, int id)
    {
        if (really == 1)
            PlayerPrefs.DeleteKey((type == 1 ? "Item" : "WarehouseItem") + id);
        Id = 0;
        Num = 0;
        Icon.spriteName = null;
        Label.text = string.Empty;
    }

    public void UpdateName()
    {
        if (Id == 0)
            return;
        WeaponController.Weapons weapon = WeaponController.Instance.GetObjectInfoById(Id);
        // The label is the name followed by " x" and the count, for example " x5" for five.
        Label.text = (SetUpController.instance.Chinese ? weapon.Name : weapon.Ename) + " x" + Num;
    }

    //选中物品,显示信息面板
    void OnClick()
    {
        if (Id == 0)
            return;
        // Type 2 routes the selection to Warehouse and any other type to MyBag. Both paths show
        // MyBag's InfoItem.
        if (Type == 2)
        {
            Warehouse.Instance.UseId = Id;
            Warehouse.Instance.UseIndex = Index;
        }
        else
        {
            MyBag.instance.UseId = Id;
            MyBag.instance.UseIndex = Index;
        }
        MyBag.instance.InfoItem.SetActive(true);
    }
}
