/*
 * Keeps a game clock in hours that runs while HomeTimeStart is set and prints as HH:MM with Day or
 * Night. It also fades a black screen, uses its trigger to track whether the player is outside,
 * and shows a speech bubble whose button sleeps until 8:00 or opens the warehouse.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 家:时钟,睡觉,玩家说话气泡
/// </summary>
public class Home : MonoBehaviour
{
    public static Home Instance;
    //时钟(小时)
    public float Clock = 8;
    public bool HomeTimeStart;
    public bool IsOut;
    public bool Sleep;
    public bool HasKilledZomble;
    public UILabel TimeText;
    public Image Black;
    public UILabel PlayerSpeakText;
    public Transform Information;
    public GameObject PlayerSpeakButton;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (HomeTimeStart)
        {
            //现实一分钟为游戏一小时
            Clock += Time.deltaTime / 60;
            if (Clock >= 24)
                Clock -= 24;
            UpdateTime();
        }
    }

    public void UpdateTime()
    {
        // Clock 13.75 gives 13:45 Day; day runs from 8:00 up to but not including 19:00.
        int hour = (int)Clock;
        int minute = (int)((Clock - hour) * 60);
        bool day = Clock >= 8 && Clock < 19;
        TimeText.text = hour.ToString("00") + ":" + minute.ToString("00") + "  " +
            (SetUpController.instance.Chinese ? (day ? "白天" : "夜晚") : (day ? "Day" : "Night"));
    }

    //黑屏淡入淡出
    public void ShowBlack()
    {
        Black.gameObject.SetActive(true);
        // Alpha goes from 0 to 1 in one second; HideBlack, invoked after that second, takes it
        // back to 0 in another, leaving the object active but clear.
        DOTween.To(() => Black.color, x => Black.color = x, new Color(0, 0, 0, 1), 1);
        Invoke("HideBlack", 1);
    }

    void HideBlack()
    {
        DOTween.To(() => Black.color, x => Black.color = x, new Color(0, 0, 0, 0), 1);
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
            IsOut = false;
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.CompareTag("Player"))
            IsOut = true;
    }

    public void ShowSpeak(string text)
    {
        PlayerSpeakText.text = text;
        Information.localScale = new Vector3(1, 1, 1);
        PlayerSpeakButton.SetActive(false);
    }

    public void ShowSpeakAndButton(string text)
    {
        PlayerSpeakText.text = text;
        Information.localScale = new Vector3(1, 1, 1);
        PlayerSpeakButton.SetActive(!SetUpController.instance.Set);
    }

    public void Hide()
    {
        Information.localScale = new Vector3(0, 0, 0);
        PlayerSpeakButton.SetActive(false);
    }

    /// <summary>
    /// 气泡按钮:睡觉到早上8点,或打开仓库
    /// </summary>
    public void PlayerSpeak()
    {
        // Sleep is checked before the warehouse; sleeping resets the clock to 8, clears
        // HasKilledZomble and hides the bubble.
        if (Sleep)
        {
            ShowBlack();
            Clock = 8;
            HasKilledZomble = false;
            UpdateTime();
            Hide();
        }
        else if (Warehouse.Instance.IsWarehouse)
        {
            Warehouse.Instance.OpenWarehouse();
        }
    }
}
