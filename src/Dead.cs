/*
 * Shows the death screen and restarts a run. Death formats the survival seconds, hides the
 * gameplay UI and sets StartTime, which Update uses to fade the backdrop in. Re resets the saved
 * health and strength and reloads the first scene. HideUi and ShowUi toggle the shared Ui array,
 * which GameController also uses when pausing.
 */
using UnityEngine;
using UnityEngine.UI;


public class Dead : MonoBehaviour
{
    public static Dead Instance;
    public Image DeadBg;
    public Image PlayerDead;
    public Text Title;
    public Text SafeTime;
    public bool StartTime;
    public GameObject[] Ui;
    public GameObject PlayGame;
    void Start()
    {
        // Instance is assigned in Start, so other scripts can reach it only after this object's
        // Start has run.
        Instance = this;
    }

    void Update()
    {
        if (StartTime)
        {
            // Alpha moves toward the target by frame time, and StartTime clears once the gap is
            // under 0.001.
            DeadBg.color = new Color(0, 0, 0, Mathf.Lerp(DeadBg.color.a, 0.5882353f, Time.deltaTime));
            if (0.5882353f-DeadBg.color.a< 0.001)
            {
                StartTime = false;
            }
        }
    }
    public void Death(float sec)
    {
        // Seconds are truncated to an int. For example, 3725 gives 1 hour, 2 minutes and 5
        // seconds. Only values above 3600 use the hours form.
        int t = (int)sec;
        if (t > 3600)
        {
            if (SetUpController.instance.Chinese)
            {
                SafeTime.text =
                    "存活时间:  " +
                    t / 3600 + "  时  " +
                    t % 3600 / 60 + "  分  " +
                    t % 60 + "  秒  "
                    ;
            }
            else
            {
                SafeTime.text =
                    "Survival Time:  " +
                    (t / 3600 > 1 ? t / 3600 + "  Hours  " : t / 3600 + "  Hour  ") +
                    (t % 3600 / 60 > 1 ? t % 3600 / 60 + "  Minutes  " : t % 3600 / 60 + "  Minute  ") +
                    (t % 60 > 1 ? t % 60 + "  Seconds  " : t % 60 + "  Second  ")
                    ;
            }
        }
        else
        {
            if (SetUpController.instance.Chinese)
            {
                SafeTime.text =
                    "存活时间:  " +
                    t / 60 + "  分  " +
                    t % 60 + "  秒  ";
            }
            else
            {
                SafeTime.text =
                    "Survival Time:  " +
                    (t % 3600 / 60 > 1 ? t % 3600 / 60 + "  Minutes  " : t % 3600 / 60 + "  Minute  ") +
                    (t % 60 > 1 ? t % 60 + "  Seconds  " : t % 60 + "  Second  ");
            }
        }

        HideUi();
        PlayGame.SetActive(false);
        // Alpha is reset to 0 so that each fade starts from transparent.
        DeadBg.color = new Color(0,0,0,0);
        DeadBg.gameObject.SetActive(true);
        PlayerDead.gameObject.SetActive(true);
        StartTime = true;
    }

    public void Re()
    {
        PlayerPrefs.SetFloat("PlayerBlood", 100);
        PlayerPrefs.SetFloat("PlayerStrength", 100);
        // Stores a comma-separated record: 1, then the current day, hour and minute.
        PlayerPrefs.SetString("IsGaming", 1
                                          + "," +
                                          System.DateTime.Now.Day
                                          + "," +
                                          System.DateTime.Now.Hour
                                          + "," +
                                          System.DateTime.Now.Minute);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }

    public void HideUi()
    {
        for (int i = 0; i < Ui.Length; ++i)
        {
            Ui[i].SetActive(false);
        }
    }

    public void ShowUi()
    {
        for (int i = 0; i < Ui.Length; ++i)
        {
            // Entries 10, 27 and 30 stay hidden. Entries 12 to 15 are hidden again unless Home
            // reports IsOut.
            if (i != 27 && i != 30&&i!=10)
                Ui[i].SetActive(true);
        }

        if (!Home.Instance.IsOut)
        {
            Ui[12].SetActive(false);
            Ui[13].SetActive(false);
            Ui[14].SetActive(false);
            Ui[15].SetActive(false);
        }
    }
}
