/*
 * Manages the warehouse grid panel as a singleton. Start builds the cells, records four buttons'
 * resting positions and forces a grid layout. SetItem places a weapon by id, trying first a cell
 * that already holds that id and then the first cell that accepts it. OpenWarehouse and
 * CloseWarehouse pick button labels from IsWarehouse and the language, play the scale tween, slide
 * the four buttons, and show MyBag's panel only while this one is closed. Update fades ItemText
 * once ItemTextStartTime is set.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class Warehouse : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so other components can reach it from their Start.
    /// </summary>
    public static Warehouse Instance;
    //物品单元格
    public UIGrid Grid;
    //物品数量
    private int ItemNum;
    //缩放动画
    public TweenScale TweenScale;
    //是否打开
    public bool IsOpen;
    public RectTransform Reload;
    public RectTransform Knife;
    public RectTransform AimBoot;
    public RectTransform Run;
    /// <summary>
    /// These four positions are captured in Start, and CloseWarehouse tweens the buttons back to
    /// them.
    /// </summary>
    public Vector3 _reloadPos;
    public Vector3 _knifePos;
    public Vector3 _aimBootPos;
    public Vector3 _runPos;

    public GameObject InfoItem;
    public UIScrollBar UiScrollBar;
    /// <summary>
    /// DiscardItem reads UseId as the item id and UseIndex as a position in ItemGridsList.
    /// </summary>
    public int UseId;
    public int UseIndex;
    public UILabel ItemText;
    /// <summary>
    /// Setting this true starts the three-second hold and fade done in Update.
    /// </summary>
    public bool ItemTextStartTime;
    private float time;

    /// <summary>
    /// Start creates Cells / 4 cells with integer division, so the default 100 gives 25, and 102
    /// would also give 25.
    /// </summary>
    public int Cells = 100;
    // 1 维护仓库格子列表	
    public List<UIGrid> ItemGridsList = new List<UIGrid> ();
    private UISprite _scrollBar;
    public bool IsWarehouse;
    /// <summary>
    /// OpenWarehouse and CloseWarehouse set both IsOpen and Opened; WarehouseBug also clears them
    /// directly.
    /// </summary>
    public bool Opened;
    public UILabel UseButton;
    public UILabel DiscardButton;
    private UIGrid MainGrid;
    void Awake ()
    {

        Instance = this;
    }

    void Start ()
    {
        // These Find paths must match the object hierarchy, because a missing name returns null
        // and the chained call then throws.
        _scrollBar = transform.Find ("BagScrollBar").Find ("ScrollBar").GetComponent<UISprite> ();
        ItemText = SetUpController.instance.transform.Find ("ItemText").GetComponent<UILabel> ();
        InfoItem = SetUpController.instance.transform.Find ("ItemInfo").gameObject;
        MainGrid = transform.Find("Items").Find("Scroll View").Find("Grid").GetComponent<UIGrid>();
        // The resting positions must be read before any open tween moves the buttons.
        _reloadPos = Reload.localPosition;
        _knifePos = Knife.localPosition;
        _aimBootPos = AimBoot.localPosition;
        _runPos = Run.localPosition;
        TweenScale = GetComponent<TweenScale>();
        //    初校验的格子  (输入的格子数量/列数)
        SetCells (Cells / 4);
        //强制重新更新位置
        MainGrid.enabled = false;
        MainGrid.enabled = true;

    }
    //--------------核心逻辑---背包仓库设置物品
    public bool SetItem (int really, int id, int num)
    {
        // The id must be in the weapon table, or weapon is null and weapon.Id below throws.
        WeaponController.Weapons weapon = WeaponController.Instance.GetObjectInfoById (id);
        // A cell already holding the same id gets the item, and its answer is final: if it
        // refuses, no other cell is tried.
        UIGrid same = ItemGridsList.Find (g => g.GetComponent<MyGrid> ().Id == id);
        if (same != null)
            return same.GetComponent<MyGrid> ().SetItem (really, 2, weapon.Id, weapon.Name, num);
        // Otherwise cells are tried in list order and the first that accepts wins; false means no
        // cell accepted. The value 2 and really go straight through to MyGrid.SetItem.
        for (int i = 0; i < ItemGridsList.Count; i++)
        {
            if (ItemGridsList[i].GetComponent<MyGrid> ().SetItem (really, 2, weapon.Id, weapon.Name, num))
            {
                //不强制及时刷新会导致下一个物品覆盖上一个物品
                MainGrid.enabled = false;
                MainGrid.enabled = true;
                return true;
            }
        }
        return false;
    }

    public void SetCells (int num)
    {
        // Indexes start at 0 on every call and match the cells' order in ItemGridsList.
        for (int i = 0; i < num; i++)
        {
            //物品栏排列
            //动态生成样式物品格子
            GameObject go = NGUITools.AddChild (MainGrid.gameObject, Grid.gameObject);
            go.transform.localPosition = Vector3.zero;
            go.GetComponent<MyGrid> ().Index = i;
            //把创建好的格子存在链表里
            ItemGridsList.Add (go.GetComponent<UIGrid> ());
        }
    }

    public void DiscardItem ()
    {
            // UseIndex must be a valid list position; the item leaves the cell first and then
            // PlayerInformation.
            ItemGridsList[UseIndex].GetComponent<MyGrid>().DiscardItem(1, 2, UseId);
            PlayerInformation.instance.DeleteItem (UseId);

    }

    public void UpdateName ()
    {
        for (int i = 0; i < ItemGridsList.Count; i++)
        {
            ItemGridsList[i].GetComponent<MyGrid> ().UpdateName ();
        }
    }

    void Update ()
    {
        // While the flag is set the label stays fully opaque; after more than 3 seconds of summed
        // deltaTime a 1-second DOTween fade to transparent starts, and the timer and flag reset.
        if (ItemTextStartTime)
        {
            ItemText.color = new Color (1, 1, 1, 1);
            time += Time.deltaTime;
            if (time > 3)
            {
                DOTween.To (() => ItemText.color, x => ItemText.color = x, new Color (1f, 1f, 1f, 0), 1);
                time = 0;
                ItemTextStartTime = false;
            }
        }
    }
    /// <summary>
    /// 打开背包
    /// </summary>
    public void OpenWarehouse ()
    {
        IsOpen = true;
        // IsWarehouse picks the labels: Carry/Discard at the warehouse and Use/Discard elsewhere,
        // in Chinese when SetUpController.instance.Chinese is true.
        if (IsWarehouse)
        {
            if (SetUpController.instance.Chinese)
            {
                UseButton.text = "携带";
                DiscardButton.text = "丢弃";
            }
            else {
                UseButton.text = "Carry";
                DiscardButton.text = "Discard";
            }
        }
        else
        {
            if (SetUpController.instance.Chinese)
            {
                UseButton.text = "使用";
                DiscardButton.text = "丢弃";
            }
            else {
                UseButton.text = "Use";
                DiscardButton.text = "Discard";
            }
         
        }
        //获取缩放脚本播放动画
        Opened = true;
        TweenScale.PlayForward();
        // The four buttons slide to fixed local positions over 0.5 seconds, and CloseWarehouse
        // returns them to the positions saved in Start.
        DOTween.To(()=> Reload.localPosition, x => Reload.localPosition = x,new Vector3(264, -111.5f, 0), 0.5f);
        DOTween.To(()=> Knife.localPosition, x => Knife.localPosition = x,new Vector3(300, -79.5f, 0), 0.5f);
        DOTween.To(()=> AimBoot.localPosition, x => AimBoot.localPosition = x,new Vector3(350, -79.5f, 0), 0.5f);
        DOTween.To(()=> Run.localPosition, x => Run.localPosition = x,new Vector3(363.1f, -86.5f, 0), 0.5f);
        // An open bag panel is shrunk and its info panel hidden, but MyBag.IsOpen stays true so
        // CloseWarehouse can bring the panel back.
        if (MyBag.instance.IsOpen)
        {
            MyBag.instance.TweenScale.PlayReverse();
            MyBag.instance.Opened = false;
            MyBag.instance.InfoItem.SetActive(false);
        }
    }
    /// <summary>
    /// 关闭背包
    /// </summary>
    public void CloseWarehouse ()
    {
        IsOpen = false;
        // Away from the warehouse the labels are Use/Discard; at it they are Use/Put In Warehouse.
        if (!IsWarehouse)
        {
            if (SetUpController.instance.Chinese)
            {
                UseButton.text = "使用";
                DiscardButton.text = "丢弃";
            }
            else
            {
                UseButton.text = "Use";
                DiscardButton.text = "Discard";
            }
        }
        else
        {
            if (SetUpController.instance.Chinese)
            {
                UseButton.text = "使用";
                DiscardButton.text = "放仓库";
            }
            else {
                UseButton.text = "Use";
                DiscardButton.text = "Put In Warehouse";
            }
        }

        Opened = false;
        InfoItem.SetActive(false);
        //获取缩放脚本播放动画	
        TweenScale.PlayReverse();
        DOTween.To(()=> Reload.localPosition,x => Reload.localPosition = x,_reloadPos, 0.5f);
        DOTween.To(()=> Knife.localPosition,x => Knife.localPosition = x,_knifePos, 0.5f);
        DOTween.To(()=> AimBoot.localPosition,x => AimBoot.localPosition = x,_aimBootPos, 0.5f);
        DOTween.To(()=> Run.localPosition,x => Run.localPosition = x,_runPos, 0.5f);
        // Restores the bag panel that OpenWarehouse shrank, relying on MyBag.IsOpen having been
        // left true.
        if (MyBag.instance.IsOpen)
        {
            MyBag.instance.TweenScale.PlayForward();
            MyBag.instance.Opened = true;
        }
    }
}
