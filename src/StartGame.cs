/*
 * Runs the start screen. Awake refills a depleted player and either skips the screen, when the
 * IsGaming timestamp is recent, or shows it. Start sets the prompt text by language and picks a
 * day or night image from the system clock. Update fades the prompt in and out, and StartGamea
 * begins play and hides the screen two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartGame : MonoBehaviour {

	public Text Text;
	public bool IsStartGame;
	public bool ok;
	public Sprite Day, Night;
	public Image image;
	public AudioClip BackMusic;
	public AudioSource GameController;
	public Button StartGameButton;
	void Awake() {
		// A saved health of 0.1 or less resets both health and strength to 100.
		if (PlayerPrefs.HasKey("PlayerBlood") && PlayerPrefs.GetFloat("PlayerBlood") <= 0.1f)
		{
			PlayerPrefs.SetFloat("PlayerBlood",100);
			PlayerPrefs.SetFloat("PlayerStrength", 100);
		}

		//是否为重新游戏状态
		if (PlayerPrefs.HasKey("IsGaming"))
		{
			string[] timeParts = PlayerPrefs.GetString("IsGaming").Split(',');
			// Parts 1 to 3 are compared with the current day, hour and minute. For example, saved
			// day 5, 10:30 checked at day 5, 10:30 skips the screen, while 10:31 shows it.
			if (System.DateTime.Now.Day > int.Parse(timeParts[1])||
				System.DateTime.Now.Hour > int.Parse(timeParts[2]) ||
				System.DateTime.Now.Minute - int.Parse(timeParts[3]) >= 1)
			{
				gameObject.SetActive(true);
				IsStartGame = false;
			}
			else
			{
				PlayerPrefs.SetInt("StartTime",0);
				GameController.clip = BackMusic;
				GameController.Play();
				IsStartGame = true;
				PlayerPrefs.DeleteKey("IsGaming");
				StartGameButton.gameObject.SetActive(false);
				gameObject.SetActive(false);
			}
		}
		else
		{
			gameObject.SetActive(true);
			IsStartGame = false;
		}

	}
	// Use this for initialization
	void Start () {
		image = GetComponent<Image>();
		Text = transform.Find("Text").GetComponent<Text>();
		if (PlayerPrefs.HasKey("StartGame"))
		{
			Text.text = SetUpController.instance.Chinese ? "点击继续游戏":"Click to continue";
		}
		else
		{
			Text.text = SetUpController.instance.Chinese ? "点击开始游戏":"Click to start";
		}

		//判断天气
		if (System.DateTime.Now.Hour >= 19 || System.DateTime.Now.Hour <= 6)
		{
			image.sprite = Night;
		}
		else
		{
			image.sprite = Day;
		}
	}
	void Des()
	{
		gameObject.SetActive(false);
	}
	void Update () {

		if (!IsStartGame)
		{
			// ok flips below 0.1 and above 0.9 alpha, and MoveTowards shifts alpha by
			// deltaTime/1.5 per frame, so each swing between those bounds takes about 1.2 seconds.
			if (Text.color.a < 0.1f)
			{
				ok = true;
			}
			if (Text.color.a > 0.9f)
			{
				ok = false;
			}
			//文字闪烁
			if (ok)
			{
				Text.color = new Color(1, 1, 1, Mathf.MoveTowards(Text.color.a, 1, Time.deltaTime / 1.5f));
			}
			else
			{
				Text.color = new Color(1, 1, 1, Mathf.MoveTowards(Text.color.a, 0, Time.deltaTime / 1.5f));
			}
		}
	
	}

	public void StartGamea()
	{
		Home.Instance.ShowBlack();
		Text.gameObject.SetActive(false);
		// Writing StartGame also lets SetUpController.MainSD act; the screen deactivates after 2
		// seconds through des.
		PlayerPrefs.SetInt("StartGame", 1);
		GameController.clip = BackMusic;
		GameController.Stop();
		Home.Instance.HomeTimeStart = true;
		IsStartGame = true;
		Invoke("des", 2);
		StartGameButton.gameObject.SetActive(false);
	}
	void des()
	{
		gameObject.SetActive(false);
	}
}
