/*
 * Runs the player's bag panel. Start clones the Grid prefab Cells times (20 by default) into
 * numbered MyGrid cells. SetItem fills those cells: a weapon is stacked onto the cell that already
 * holds its id, or else goes to the first cell that accepts it. A clicked cell writes UseId and
 * UseIndex here and shows InfoItem, whose buttons call Use and Discard on that selection. When
 * Warehouse reports IsOpen or IsWarehouse, those two methods move whole stacks between the bag and
 * the warehouse instead. Update fades the shared ItemText label after other code sets
 * ItemTextStartTime.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 背包
/// </summary>
public class MyBag : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can reach the bag through it only after this object has
    /// awoken.
    /// </summary>
    public static MyBag instance;
    //物品音效 3拾取 4击中
    public AudioClip[] ItemAudio;
    //物品栏
    public GameObject[] UseItems;
    //物品单元格
    public UIGrid Grid;
    public int Cells = 20;
    public List<UIGrid> ItemGridsList = new List<UIGrid>();
    public bool IsOpen;
    public bool Opened;
    public TweenScale TweenScale;
    public GameObject InfoItem;
    public bool ItemTextStartTime;
    public int UseId;
    public int UseIndex;
    private UILabel ItemText;
    private float time;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // ItemText lives under SetUpController's object, so SetUpController.instance must already
        // be set when this Start runs.
        ItemText = SetUpController.instance.transform.Find("ItemText").GetComponent<UILabel>();
        for (int i = 0; i < Cells; i++)
        {
            GameObject go = NGUITools.AddChild(gameObject, Grid.gameObject);
            // Index lets a clicked cell report its position in ItemGridsList, which Use and
            // Discard read back through UseIndex.
            go.GetComponent<MyGrid>().Index = i;
            ItemGridsList.Add(go.GetComponent<UIGrid>());
        }
    }

    void Update()
    {
        if (ItemTextStartTime)
        {
            // The label is held fully opaque on every frame while the flag is on. Clearing the
            // flag below is what lets the one-second fade to alpha 0 run, after more than 3
            // seconds of accumulated frame time, without being reset here.
            ItemText.color = new Color(1, 1, 1, 1);
            time += Time.deltaTime;
            if (time > 3)
            {
                DOTween.To(() => ItemText.color, x => ItemText.color = x, new Color(1f, 1f, 1f, 0), 1);
                time = 0;
                ItemTextStartTime = false;
            }
        }
    }

    public bool SetItem(int really, int id, int num)
    {
        WeaponController.Weapons weapon = WeaponController.Instance.GetObjectInfoById(id);
        // An id already in the bag is stacked onto its cell, so adding 2 to a cell holding 3 gives
        // 5.
        UIGrid same = ItemGridsList.Find(g => g.GetComponent<MyGrid>().Id == id);
        if (same != null)
            return same.GetComponent<MyGrid>().SetItem(really, 1, weapon.Id, weapon.Name, num);
        // No cell holds this id, and MyGrid.SetItem refuses a cell holding another id, so the item
        // lands in the first empty cell. With every cell taken, the method returns false.
        for (int i = 0; i < ItemGridsList.Count; i++)
        {
            if (ItemGridsList[i].GetComponent<MyGrid>().SetItem(really, 1, weapon.Id, weapon.Name, num))
                return true;
        }
        return false;
    }

    public void UpdateName()
    {
        for (int i = 0; i < ItemGridsList.Count; i++)
        {
            ItemGridsList[i].GetComponent<MyGrid>().UpdateName();
        }
    }

    /// <summary>
    /// 背包按钮
    /// </summary>
    public void OpenBag()
    {
        IsOpen = true;
        Opened = true;
        TweenScale.PlayForward();
        bool chinese = SetUpController.instance.Chinese;
        // Button captions follow SetUpController's language flag. The discard button reads as a
        // store button while Warehouse.IsWarehouse is set.
        Warehouse.Instance.UseButton.text = chinese ? "使用" : "Use";
        if (Warehouse.Instance.IsWarehouse)
            Warehouse.Instance.DiscardButton.text = chinese ? "放仓库" : "Store";
        else
            Warehouse.Instance.DiscardButton.text = chinese ? "丢弃" : "Discard";
    }

    public void CloseBag()
    {
        IsOpen = false;
        Opened = false;
        TweenScale.PlayReverse();
        // Closing also hides the info panel that a cell click opened.
        InfoItem.SetActive(false);
    }

    //选中的物品放进的物品栏
    public void ChangeUseItemColor(int index)
    {
        // All slots go back to white first, so only the slot at index keeps the orange tint. An
        // index outside UseItems throws IndexOutOfRangeException.
        for (int i = 0; i < UseItems.Length; i++)
        {
            UseItems[i].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        }
        UseItems[index].GetComponent<UISprite>().color = new Color(1, 0.8f, 0, 1);
    }

    /// <summary>
    /// 信息面板的使用按钮:仓库打开时携带,否则把武器放进物品栏
    /// </summary>
    public void Use()
    {
        // With the warehouse panel open, the whole warehouse stack is offered to the bag. The
        // warehouse cell and its saved key are cleared only if the bag accepted the stack.
        if (Warehouse.Instance.IsOpen)
        {
            Warehouse warehouse = Warehouse.Instance;
            MyGrid cell = warehouse.ItemGridsList[warehouse.UseIndex].GetComponent<MyGrid>();
            if (SetItem(1, warehouse.UseId, cell.Num))
                cell.DiscardItem(1, 2, warehouse.UseId);
        }
        else if (UseId > 1000)
        {
            // This falls back to the first slot when none has id 0, so with every slot filled the
            // item is offered to UseItems[0].
            UseItem useItem = UseItems[0].GetComponent<UseItem>();
            for (int i = 0; i < UseItems.Length; i++)
            {
                if (UseItems[i].GetComponent<UseItem>().id == 0)
                {
                    useItem = UseItems[i].GetComponent<UseItem>();
                    break;
                }
            }
            MyGrid grid = ItemGridsList[UseIndex].GetComponent<MyGrid>();
            // Only one item leaves the stack: a cell of 3 shows 2 afterwards, while a cell of 1 is
            // emptied.
            if (useItem.SetItem(UseId))
            {
                //叠放的格子只取出一件
                if (--grid.Num > 0)
                    grid.UpdateName();
                else
                    grid.DiscardItem(0, 1, UseId);
            }
        }
        InfoItem.SetActive(false);
    }

    /// <summary>
    /// 信息面板的丢弃按钮:仓库打开时丢弃仓库物品,在仓库旁时放仓库,否则丢弃
    /// </summary>
    public void Discard()
    {
        // This is read before the branches because both paths outside an open warehouse clear this
        // bag cell.
        MyGrid grid = ItemGridsList[UseIndex].GetComponent<MyGrid>();
        if (Warehouse.Instance.IsOpen)
        {
            Warehouse.Instance.DiscardItem();
        }
        else if (Warehouse.Instance.IsWarehouse)
        {
            // The whole stack is offered to the warehouse, and the bag cell and its saved key are
            // cleared only if the warehouse took it.
            if (Warehouse.Instance.SetItem(1, UseId, grid.Num))
                grid.DiscardItem(1, 1, UseId);
        }
        else
        {
            grid.DiscardItem(1, 1, UseId);
            // Outside the warehouse the item leaves the bag, and PlayerInformation is told to drop
            // it too.
            PlayerInformation.instance.DeleteItem(UseId);
        }
        InfoItem.SetActive(false);
    }
}
