/*
 * Drives the settings panel: it loads saved language, gun-icon, joystick-skin, volume and
 * smoothness choices from PlayerPrefs in Awake and Start. Each frame it clamps the four sliders to
 * 0.05–0.95, applies the music volume and writes back any slider that moved. Button handlers
 * toggle the panel, mute and restore sound, reset defaults, cycle joystick skins and switch
 * language. Along the way they reach the MyBag, GunShop, Warehouse, Home and Player singletons to
 * hide, reopen or relabel their panels. Awake must set Language.value before Start calls
 * ChangeLanguage, because that call reads it to pick the texts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置
/// </summary>
public class SetUpController : MonoBehaviour {
	/// <summary>
	/// Set in Awake; other scripts read Chinese through it, so it holds whichever instance woke
	/// last.
	/// </summary>
	public static SetUpController instance;

	/// <summary>
	/// Inspector reference used by ChangeLanguage, while SetUp reaches the warehouse through
	/// Warehouse.Instance instead.
	/// </summary>
	public Warehouse Warehouse;
	public Home Home;
	public UISlider BgVolumeSlider, SoundSlider, MoveSlider, FireSlider;
	public AudioSource BgAudioSource;
	public UIToggle MainSound, GunIco;
	public UISprite OutSprite, InSprite;
	public Image MoveImage, FireImage;
	/// <summary>
	/// Indexed by RockerIndex: the pad base is RockerIndex*2+1 and the thumb is RockerIndex*2, with
	/// index 0 using 1, 0 and 4 instead. It therefore needs at least 2*Out.Length entries and never
	/// fewer than 5.
	/// </summary>
	public Sprite[] Joystick;
	 
	/// <summary>
	/// Last values written to PlayerPrefs; Update compares each slider against these to detect a
	/// change and save it once.
	/// </summary>
	private float BgVolume, Sound, Move, Fire;
	private bool MainSoundSet;
	/// <summary>
	/// Set is true while the settings panel is open and decides which branch SetUp takes.
	/// </summary>
	public bool Set, HidGunIco;
	/// <summary>
	/// Gate the UpdateName calls that ChangeLanguage makes on the bag, gun shop and warehouse.
	/// </summary>
	public bool GetBag, GetWarehourse, GetGunShop;
	public bool Chinese = true;

	public TweenPosition Up, Down;
	public TweenScale Main;
	/// <summary>
	/// Parallel sprite-name arrays indexed by RockerIndex; Out.Length sets how many skins Left and
	/// Right cycle through.
	/// </summary>
	public string[] Out, In;
	/// <summary>
	/// SetUp hides all of these while settings are open. On close it reactivates them and then
	/// hides indices 3, 12, 15 and conditionally 17, so it needs at least 18 entries.
	/// </summary>
	public GameObject[] ControllerUI;

	public int RockerIndex;
	[Space(50)]
	public RectTransform DayAndTime;
	public UILabel SetUpText, VolumeText, SoundText, TurnSmoothnessText, ShootSmoothnessText, AutoHideGunIconText, JoystickSkinText, RestoreDefault,
		   ItemInfoText, UseText, DiscardText, ShopText, ShopBuyText1, ShopBuyText2, ShopBuyText3, ShopBuyText4, BagText, BagOpenText, WarehouseText;
	public Text DeadText, DeadOkText;
	public UIPopupList Language;
	public Image Fliflashlight, Reload, Knife, Jump, Run;
	public Text FliflashlightText;
	public UISprite infobg1;
	public UISprite infobg2;
	public UISprite InfoSprite;
	public UIWidget infobutton1;
	public UIWidget infobutton2;

	/// <summary>
	/// Only chooses the dropdown value: a stored 1 gives Chinese, any other stored int gives
	/// English, and no key gives Chinese. The texts themselves are applied when Start calls
	/// ChangeLanguage.
	/// </summary>
	private void Awake()
	{
		instance = this;
		//载入语言 默认中文
		if (PlayerPrefs.HasKey("Chinese"))  //存在
		{
			if (PlayerPrefs.GetInt("Chinese") == 1)           //如果是中文
			{
				Language.value = "中文";
			}
			else                            //如则不是中文，设置成英文
			{
				Language.value = "English";
			}
		}
		else                              //如果不存在，则使用默认语言
		{
			Language.value = "中文";
		}
	}

	void Start() {
		ChangeLanguage();//转换语言
						 //判断枪械图标是否打开
		if (PlayerPrefs.HasKey("HidGunIco"))
		{
			if (PlayerPrefs.GetInt("HidGunIco") == 1)
			{
				HidGunIco = true;
				GunIco.value = true;
			}
			else
			{
				HidGunIco = false;
				GunIco.value = false;

			}
		}
		else
		{
			HidGunIco = true;
			GunIco.value = true;
		}

		//读取摇杆样式
		if (PlayerPrefs.HasKey("RockerIndex")) //存在
		{
			RockerIndex = PlayerPrefs.GetInt("RockerIndex");
			OutSprite.spriteName = Out[RockerIndex];
			InSprite.spriteName = In[RockerIndex];
			JoystickSkin();//摇杆按钮皮肤改变
						   //摇杆样式
			if (RockerIndex == 0)
			{
				MoveImage.sprite = Joystick[1];
				MoveImage.transform.Find("Thumb").GetComponent<Image>().sprite = Joystick[0];
				FireImage.sprite = Joystick[1];
				FireImage.transform.Find("Thumb").GetComponent<Image>().sprite = Joystick[4];
			}
			else
			{
				MoveImage.sprite = Joystick[RockerIndex * 2 + 1];
				MoveImage.transform.Find("Thumb").GetComponent<Image>().sprite = Joystick[RockerIndex * 2];
				FireImage.sprite = Joystick[RockerIndex * 2 + 1];
				FireImage.transform.Find("Thumb").GetComponent<Image>().sprite = Joystick[RockerIndex * 2];
			}
		}
		else               //不存在
		{
			JoystickSkin();
			RockerIndex = 0;
			OutSprite.spriteName = Out[RockerIndex];
			InSprite.spriteName = In[RockerIndex];
			MoveImage.sprite = Joystick[1];
			MoveImage.transform.Find("Thumb").GetComponent<Image>().sprite =  Joystick[0];
			FireImage.sprite = Joystick[1];
			FireImage.transform.Find("Thumb").GetComponent<Image>().sprite = Joystick[4];
		}

		//声音大小
		if (PlayerPrefs.HasKey("BgVolume")) //存在
		{
			BgVolume = PlayerPrefs.GetFloat("BgVolume");
			BgVolumeSlider.value = BgVolume;
		}
		else               //不存在
		{                    //使用默认的值
			// With no saved value the slider's inspector value becomes the baseline. Update then
			// writes nothing until the slider moves, provided that value already lies within
			// 0.05–0.95.
			BgVolume = BgVolumeSlider.value;
		}
		if (PlayerPrefs.HasKey("Sound")) //存在
		{
			Sound = PlayerPrefs.GetFloat("Sound");
			SoundSlider.value = Sound;
		}
		else               //不存在
		{
			Sound = SoundSlider.value;
		}
		// Both levels saved at the 0.05 floor means sound was muted, so the master toggle starts
		// off.
		if (PlayerPrefs.HasKey("BgVolume") && PlayerPrefs.HasKey("Sound"))
		{
			if (PlayerPrefs.GetFloat("BgVolume") == 0.05f && PlayerPrefs.GetFloat("Sound") == 0.05f)
			{
				MainSound.value = false;
			}
		}

		//移动帧
		if (PlayerPrefs.HasKey("MoveSmoothness")) //存在
		{
			Move = PlayerPrefs.GetFloat("MoveSmoothness");
			MoveSlider.value = Move;
		}
		else               //不存在
		{
			Move = MoveSlider.value;
		}
		//瞄准
		if (PlayerPrefs.HasKey("FireSmoothness")) //存在
		{
			Fire = PlayerPrefs.GetFloat("FireSmoothness");
			FireSlider.value = Fire;
		}
		else               //不存在
		{
			Fire = FireSlider.value;
		}
	}

	void Update() {
		//音量最大不会超过1
		BgVolumeSlider.value = Mathf.Clamp(BgVolumeSlider.value, 0.05f, 0.95f);
		SoundSlider.value = Mathf.Clamp(SoundSlider.value, 0.05f, 0.95f);
		MoveSlider.value = Mathf.Clamp(MoveSlider.value, 0.05f, 0.95f);
		FireSlider.value = Mathf.Clamp(FireSlider.value, 0.05f, 0.95f);

		//背景音量
		if (BgVolumeSlider.value <= 0.05f)  //如果背景音量小于或等于0.05
		{
			// The 0.05 floor counts as silence for the music source.
			BgAudioSource.volume = 0;       //背景音量等于0
		}
		else// 如果背景音量大于0.05
		{
			BgAudioSource.volume = BgVolumeSlider.value;      //背景音量等于滑动条的值
		}
		// BgVolume holds the last saved value, so this block runs once per change rather than
		// every frame.
		if (BgVolume != BgVolumeSlider.value)  //如果背景音量使用滑动条调节
		{
			if (BgVolumeSlider.value == 0.05f && SoundSlider.value == 0.05f)
			{
				MainSound.value = false;
			}
			// When music rises while effects sit at the floor, Sound1 receives 0.05. MainSD later
			// treats that as no saved level and restores effects to 0.5.
			if (BgVolumeSlider.value != 0.05f && SoundSlider.value == 0.05f)
			{
				PlayerPrefs.SetFloat("Sound1", SoundSlider.value);
			}
			// Any music level above the floor turns the master toggle back on.
			if (BgVolumeSlider.value > 0.05f)
			{
				MainSound.value = true;
			}
			PlayerPrefs.SetFloat("BgVolume", BgVolumeSlider.value);      //保存当前调节背景音量
			BgVolume = BgVolumeSlider.value;
		}
		if (Sound != SoundSlider.value)  //如果音效使用滑动条调节
		{
			if (BgVolumeSlider.value == 0.05f && SoundSlider.value == 0.05f)
			{
				MainSound.value = false;
			}
			// Mirror of the music block: BgVolume1 receives 0.05 here, which MainSD likewise reads
			// as no saved level.
			if (BgVolumeSlider.value == 0.05f && SoundSlider.value != 0.05f)
			{
				PlayerPrefs.SetFloat("BgVolume1", BgVolumeSlider.value);
			}
			if (SoundSlider.value > 0.05f)
			{
				MainSound.value = true;
			}
			PlayerPrefs.SetFloat("Sound", SoundSlider.value);                  //保存当前音效值
			Sound = SoundSlider.value;
		}
		//角色移动帧数
		if (Move != MoveSlider.value)  //如果角色移动帧数使用滑动条调节
		{
			PlayerPrefs.SetFloat("MoveSmoothness", MoveSlider.value);         //保存当前角色移动帧数
			Move = MoveSlider.value;
		}
		//瞄准帧数
		if (Fire != FireSlider.value)  //如果瞄准帧数使用滑动条调节
		{
			PlayerPrefs.SetFloat("FireSmoothness", FireSlider.value);         //保存当前瞄准帧数
			Fire = FireSlider.value;
		}
	}

	public void MainSD() {               //主音量的开关
		// Does nothing until the StartGame key exists, which StartGame.StartGamea writes. Turning
		// off stores the current levels in BgVolume1 and Sound1 and drops both sliders to 0.05.
		// Update then sees the change, silences the music and saves the floor values.
		if (PlayerPrefs.HasKey("StartGame"))
		{
			if (MainSound.value == false)      //如果被关闭
			{
				PlayerPrefs.SetFloat("BgVolume1", BgVolumeSlider.value);//记录当前声音到BgVolume1
				PlayerPrefs.SetFloat("Sound1", SoundSlider.value);//记录当前声音到Sound1
				SoundSlider.value = 0.05f;
				BgVolumeSlider.value = 0.05f;                  //声音调到最低
			}
			else
			{
				// Abs(...) <= 0 holds only for an exact 0.05, so a missing or floor level restores
				// 0.5 instead; e.g. BgVolume1 = 0.3 restores 0.3, while BgVolume1 = 0.05 gives
				// 0.5.
				if (!PlayerPrefs.HasKey("BgVolume1") || System.Math.Abs(PlayerPrefs.GetFloat("BgVolume1") - 0.05f) <= 0)             //如果没有背景声音最后的值，或者两个值一样
				{
					BgVolumeSlider.value = 0.5f;
				}
				else
				{
					BgVolumeSlider.value = PlayerPrefs.GetFloat("BgVolume1");
				}
				if (!PlayerPrefs.HasKey("Sound1") || System.Math.Abs(PlayerPrefs.GetFloat("Sound1") - 0.05f) <= 0)             //如果没有效果声音最后的值，或者两个值一样
				{
					SoundSlider.value = 0.5f;
				}
				else
				{
					SoundSlider.value = PlayerPrefs.GetFloat("Sound1");                                             //效果音量恢复0.05以前的值
				}
			}
		}


	}
	public void SetUp() {                //设置按钮
		// Opening plays the panel tweens forward, closes any open bag, gun shop or warehouse by
		// reversing its tween, shrinks the clock display and hides every ControllerUI entry.
		// Closing undoes this and reopens whichever panels still report IsOpen.
		if (!Set)
		{
			Up.PlayForward();
			Down.PlayForward();
			Main.PlayForward();
			if (MyBag.instance.IsOpen)         //如果背包打开
			{
				MyBag.instance.TweenScale.PlayReverse();//背包关闭
				// Opened is cleared but IsOpen stays set, which is how the close branch knows to
				// reopen the bag.
				MyBag.instance.Opened = false;
				MyBag.instance.InfoItem.SetActive(false);
			}
			if (GunShop.Instance.GunSopOpen)
			{
				GunShop.Instance.TweenPosition.PlayReverse();
			}
			if (Warehouse.Instance.IsOpen)     //如果仓库打开
			{
				Warehouse.Instance.TweenScale.PlayReverse();
				Warehouse.Instance.Opened = false;
				Warehouse.Instance.InfoItem.SetActive(false);
			}
			// A near-zero scale hides the clock display without deactivating it.
			DayAndTime.transform.localScale = new Vector3(0.000001f, 0.000001f, 1);
			Set = true;
			for (int i = 0; i < ControllerUI.Length; i++)
			{
				ControllerUI[i].SetActive(false);
			}
		}
		else                               //设置关闭
		{
			Up.PlayReverse();
			Down.PlayReverse();
			Main.PlayReverse();
			Set = false;
			if (MyBag.instance.IsOpen)         //如果背包打开
			{
				MyBag.instance.TweenScale.PlayForward();//背包打开
				MyBag.instance.Opened = true;
				// With the warehouse in use, the bag's second button stores items into it; without
				// it, the button discards them.
				if (Warehouse.Instance.IsWarehouse)
				{
					if (instance.Chinese)
					{
						Warehouse.Instance.UseButton.text = "使用";
						Warehouse.Instance.DiscardButton.text = "放仓库";
					}
					else
					{
						Warehouse.Instance.UseButton.text = "Use";
						Warehouse.Instance.DiscardButton.text = "Store";
					}

				}
				else
				{
					if (instance.Chinese)
					{
						Warehouse.Instance.UseButton.text = "使用";
						Warehouse.Instance.DiscardButton.text = "丢弃";
					}
					else
					{
						Warehouse.Instance.UseButton.text = "Use";
						Warehouse.Instance.DiscardButton.text = "Discard";
					}
				}
			}
			// Runs after the bag check, so when both panels are open the warehouse labels Carry
			// and Discard win.
			if (Warehouse.Instance.IsOpen)     //如果仓库打开
			{
				Warehouse.Instance.TweenScale.PlayForward();//仓库打开
				Warehouse.Instance.Opened = true;
				if (instance.Chinese)
				{
					Warehouse.Instance.UseButton.text = "携带";
					Warehouse.Instance.DiscardButton.text = "丢弃";
				}
				else
				{
					Warehouse.Instance.UseButton.text = "Carry";
					Warehouse.Instance.DiscardButton.text = "Discard";
				}
			}
			if (GunShop.Instance.GunSopOpen)
			{
				GunShop.Instance.TweenPosition.PlayForward();
			}
			DayAndTime.transform.localScale = new Vector3(1, 1, 1);
			foreach (GameObject item in ControllerUI)
			{
				item.SetActive(true);
			}
			// Every entry was just reactivated, so these lines hide specific ones again; entry 17
			// stays visible only while Player.instance.StartAiMBotCool is true.
			if (Player.instance.StartAiMBotCool == false)
			{
				ControllerUI[17].SetActive(false);
			}
			ControllerUI[15].SetActive(false);
			ControllerUI[3].SetActive(false);
			ControllerUI[12].SetActive(false);

		}
	}
	public void Default()   //恢复默认按钮
	{
		// Resets all four sliders to 0.5 and saves them, including BgVolume1 and Sound1, so a
		// later unmute also restores 0.5. Update then sees the slider changes and rewrites the
		// same values.
		BgVolumeSlider.value = 0.5f;
		SoundSlider.value = 0.5f;
		MoveSlider.value = 0.5f;
		FireSlider.value = 0.5f;

		PlayerPrefs.SetFloat("BgVolume", BgVolumeSlider.value);
		PlayerPrefs.SetFloat("Sound", SoundSlider.value);
		PlayerPrefs.SetFloat("BgVolume1", BgVolumeSlider.value);
		PlayerPrefs.SetFloat("Sound1", SoundSlider.value);
		PlayerPrefs.SetFloat("MoveSmoothness", MoveSlider.value);
		PlayerPrefs.SetFloat("FireSmoothness", FireSlider.value);

		//摇杆皮肤默认
		PlayerPrefs.SetFloat("RockerIndex", 0);
		// Resets the skin to index 0 and reapplies its tint, sprite names and pad sprites as Start
		// does.
		RockerIndex = 0;
		JoystickSkin();
		OutSprite.spriteName = Out[RockerIndex];
		InSprite.spriteName = In[RockerIndex];
		if (RockerIndex == 0)
		{
			MoveImage.sprite = Joystick[1];
			MoveImage.transform.Find("Thumb").GetComponent<Image>().sprite = Joystick[0];
			FireImage.sprite = Joystick[1];
			FireImage.transform.Find("Thumb").GetComponent<Image>().sprite = Joystick[4];
		}
		else
		{
			MoveImage.sprite = Joystick[RockerIndex * 2 + 1];
			MoveImage.transform.Find("Thumb").GetComponent<Image>().sprite = Joystick[RockerIndex * 2];
			FireImage.sprite = Joystick[RockerIndex * 2 + 1];
			FireImage.transform.Find("Thumb").GetComponent<Image>().sprite = Joystick[RockerIndex * 2];
		}
	}

	/// <summary>
	/// 摇杆左箭头
	/// </summary>
	public void Left()
	{
		// Steps back one skin, wrapping from 0 to Out.Length - 1. It then saves the index for
		// Start and applies names, button tint and pad sprites.
		RockerIndex--;
		if (RockerIndex < 0)
		{
			RockerIndex = Out.Length - 1;
		}
		JoystickSkin();
		PlayerPrefs.SetInt("RockerIndex", RockerIndex);//存储RockerIndex,在游戏开始时调用
		OutSprite.spriteName = Out[RockerIndex];
		InSprite.spriteName = In[RockerIndex];
		//摇杆样式
		if (RockerIndex == 0)
		{
			MoveImage.sprite = Joystick[1];
			MoveImage.transform.Find("Thumb").GetComponent<Image>().sprite = Joystick[0];
			FireImage.sprite = Joystick[1];
			FireImage.transform.Find("Thumb").GetComponent<Image>().sprite = Joystick[4];
		}
		else
		{
			MoveImage.sprite = Joystick[RockerIndex * 2 + 1];
			MoveImage.transform.Find("Thumb").GetComponent<Image>().sprite = Joystick[RockerIndex * 2];
			FireImage.sprite = Joystick[RockerIndex * 2 + 1];
			FireImage.transform.Find("Thumb").GetComponent<Image>().sprite = Joystick[RockerIndex * 2];
		}
	}

	/// <summary>
	/// 摇杆右箭头
	/// </summary>
	public void Right()
	{
		// Steps forward one skin, wrapping from Out.Length - 1 back to 0; e.g. with 5 skins, index
		// 4 goes to 0.
		RockerIndex++;
		if (RockerIndex > Out.Length - 1)
		{
			RockerIndex = 0;
		}
		JoystickSkin();
		PlayerPrefs.SetInt("RockerIndex", RockerIndex);//存储RockerIndex,在游戏开始时调用
		OutSprite.spriteName = Out[RockerIndex];
		InSprite.spriteName = In[RockerIndex];
		//摇杆样式
		if (RockerIndex == 0)
		{
			MoveImage.sprite = Joystick[1];
			MoveImage.transform.Find("Thumb").GetComponent<Image>().sprite = Joystick[0];
			FireImage.sprite = Joystick[1];
			FireImage.transform.Find("Thumb").GetComponent<Image>().sprite = Joystick[4];
		}
		else
		{
			MoveImage.sprite = Joystick[RockerIndex * 2 + 1];
			MoveImage.transform.Find("Thumb").GetComponent<Image>().sprite = Joystick[RockerIndex * 2];
			FireImage.sprite = Joystick[RockerIndex * 2 + 1];
			FireImage.transform.Find("Thumb").GetComponent<Image>().sprite = Joystick[RockerIndex * 2];
		}
	}

	/// <summary>
	/// 摇杆按钮皮肤样式
	/// </summary>
	public void JoystickSkin()
	{
		//是否是暗光主题
		switch (RockerIndex)
		{
			// Indices 3 and 4 tint the on-screen buttons dark grey; every other index restores
			// white.
			case 3:
				Skin(new Color(0.21960784313725490196078431372549f, 0.21960784313725490196078431372549f, 0.21960784313725490196078431372549f, 1));
				break;
			case 4:
				Skin(new Color(0.21960784313725490196078431372549f, 0.21960784313725490196078431372549f, 0.21960784313725490196078431372549f, 1));
				break;
			default:
				Skin(new Color(1, 1, 1, 1));
				break;
		}
	}

	/// <summary>
	/// 皮肤颜色
	/// </summary>
	/// <param name="color">颜色</param>
	public void Skin(Color color)
	{
		// Applies one tint to the five button images and the flashlight label text.
		Fliflashlight.color = color;
		Knife.color = color;
		Reload.color = color;
		Jump.color = color;
		Run.color = color;
		FliflashlightText.color = color;
	}

	/// <summary>
	///  显示隐藏枪械图标
	/// </summary>
	public void SetHidGunIco()
	{
		// Mirrors the toggle into HidGunIco and saves 1 or 0, the form Start reads back.
		if (GunIco.value == true)
		{
			HidGunIco = true;
			PlayerPrefs.SetInt("HidGunIco", 1);
		}
		else
		{
			HidGunIco = false;
			PlayerPrefs.SetInt("HidGunIco", 0);
		}
	}

	/// <summary>
	/// 转换语言
	/// </summary>
	public void ChangeLanguage()
	{
		// Rewrites every label for the chosen language, using font 50 for Chinese and 40 for
		// English (the shop buy buttons use 30 versus 40). It also sets Chinese, asks the bag, gun
		// shop and warehouse to refresh names when their flags allow, relabels the item buttons by
		// open panel, shifts the info panel, refreshes Home's time display and saves the choice.
		if (Language.value == "中文")       //如果是中文
		{                                  //转换成中文
			SetUpText.text = "设置";
			VolumeText.text = "音量:";
			VolumeText.fontSize = 50;
			SoundText.text = "音效:";
			SoundText.fontSize = 50;
			TurnSmoothnessText.text = "转向平滑:";
			TurnSmoothnessText.fontSize = 50;
			ShootSmoothnessText.text = "瞄准平滑:";
			ShootSmoothnessText.fontSize = 50;
			AutoHideGunIconText.text = "自动隐藏枪械图标:";
			AutoHideGunIconText.fontSize = 50;
			JoystickSkinText.text = "摇杆类型:";
			JoystickSkinText.fontSize = 50;
			RestoreDefault.text = "恢复默认";
			RestoreDefault.fontSize = 50;

			ItemInfoText.text = "信息:";
			UseText.text = "使用";
			DiscardText.text = "丢弃";
			ShopText.text = "武器商店";
			ShopText.fontSize = 50;
			ShopBuyText1.text = "买";
			ShopBuyText1.fontSize = 30;
			ShopBuyText2.text = "买";
			ShopBuyText2.fontSize = 30;
			ShopBuyText3.text = "买";
			ShopBuyText3.fontSize = 30;
			ShopBuyText4.text = "买";
			ShopBuyText4.fontSize = 30;

			BagText.text = "背包";
			BagOpenText.text = "背包";
			WarehouseText.text = "仓库";
			WarehouseText.fontSize = 50;

			DeadText.text = "你被僵尸打死了";
			DeadOkText.text = "好的";

			// Chinese must be set before the UpdateName calls and the label checks below, which
			// read it.
			Chinese = true;//是中文
			if (GetBag)
			{
				MyBag.instance.UpdateName();
			}
			if (GetGunShop)
			{
				GunShop.Instance.UpdateName();
			}
			if (GetWarehourse)
			{
				Warehouse.Instance.UpdateName();
			}
			// With the warehouse in use the bag check runs last, so its Use/Store labels win when
			// both panels are open; otherwise plain Use/Discard labels apply.
			if (this.Warehouse.IsWarehouse)
			{
				if (this.Warehouse.Opened)
				{
					if (Chinese)
					{
						this.Warehouse.UseButton.text = "携带";
						this.Warehouse.DiscardButton.text = "丢弃";
					}
					else
					{
						this.Warehouse.UseButton.text = "Carry";
						this.Warehouse.DiscardButton.text = "Discard";
					}
				}

				if (MyBag.instance.Opened)
				{
					if (instance.Chinese)
					{
						this.Warehouse.UseButton.text = "使用";
						this.Warehouse.DiscardButton.text = "放仓库";
					}
					else
					{
						this.Warehouse.UseButton.text = "Use";
						this.Warehouse.DiscardButton.text = "Store";
					}
				}
			}
			else
			{
				if (Chinese)
				{
					this.Warehouse.UseButton.text = "使用";
					this.Warehouse.DiscardButton.text = "丢弃";
				}
				else
				{
					this.Warehouse.UseButton.text = "Use";
					this.Warehouse.DiscardButton.text = "Discard";
				}
			}
			// The Chinese layout places the info sprite at x 0 and the buttons at -64 and 64.
			// English moves all three 40 units right, to 40, -24 and 104, and swaps the
			// background.
			infobg1.gameObject.SetActive(true);
			infobg2.gameObject.SetActive(false);
			InfoSprite.transform.localPosition = new Vector3(0, 76, 0);
			infobutton1.transform.localPosition = new Vector3(-64, -141, 0);
			infobutton2.transform.localPosition = new Vector3(64, -141, 0);
			Home.UpdateTime();
			// Stored as 1 or 0 for Awake to read on the next load.
			PlayerPrefs.SetInt("Chinese", 1);

		}
		else                                  //否则
		{                                    //转换成英文
			SetUpText.text = "SetUp";
			VolumeText.text = "Volume:";
			VolumeText.fontSize = 40;
			SoundText.text = "Sound:";
			SoundText.fontSize = 40;
			TurnSmoothnessText.text = "TurnSmoothness:";
			TurnSmoothnessText.fontSize = 40;
			ShootSmoothnessText.text = "AimSmoothness:";
			ShootSmoothnessText.fontSize = 40;
			AutoHideGunIconText.text = "AutoHideGunIcon:";
			AutoHideGunIconText.fontSize = 40;
			JoystickSkinText.text = "JoystickSkin:";
			JoystickSkinText.fontSize = 40;
			RestoreDefault.text = "Restore Default";
			RestoreDefault.fontSize = 40;

			ItemInfoText.text = "Information:";
			UseText.text = "Use";
			DiscardText.text = "Discard";
			ShopText.text = "Weapon Shop";
			ShopText.fontSize = 40;
			ShopBuyText1.text = "Buy";
			ShopBuyText1.fontSize = 40;
			ShopBuyText2.text = "Buy";
			ShopBuyText2.fontSize = 40;
			ShopBuyText3.text = "Buy";
			ShopBuyText3.fontSize = 40;
			ShopBuyText4.text = "Buy";
			ShopBuyText4.fontSize = 40;

			BagText.text = "Bag";
			BagOpenText.text = "Bag";
			WarehouseText.text = "Warehouse";
			WarehouseText.fontSize = 40;

			DeadText.text = "You were killed by a zombie";
			DeadOkText.text = "Well";

			Chinese = false;//不是中文
			if (GetBag)
			{
				MyBag.instance.UpdateName();
			}
			if (GetGunShop)
			{
				GunShop.Instance.UpdateName();
			}
			if (GetWarehourse)
			{
				Warehouse.Instance.UpdateName();
			}
			if (this.Warehouse.IsWarehouse)
			{
				if (this.Warehouse.Opened)
				{
					if (Chinese)
					{
						this.Warehouse.UseButton.text = "携带";
						this.Warehouse.DiscardButton.text = "丢弃";
					}
					else
					{
						this.Warehouse.UseButton.text = "Carry";
						this.Warehouse.DiscardButton.text = "Discard";
					}
				}

				if (MyBag.instance.Opened)
				{
					if (Chinese)
					{
						this.Warehouse.UseButton.text = "使用";
						this.Warehouse.DiscardButton.text = "放仓库";
					}
					else
					{
						this.Warehouse.UseButton.text = "Use";
						this.Warehouse.DiscardButton.text = "Store";
					}
				}
			}
			else
			{
				if (Chinese)
				{
					this.Warehouse.UseButton.text = "使用";
					this.Warehouse.DiscardButton.text = "丢弃";
				}
				else
				{
					this.Warehouse.UseButton.text = "Use";
					this.Warehouse.DiscardButton.text = "Discard";
				}
			}
			infobg1.gameObject.SetActive(false);
			infobg2.gameObject.SetActive(true);
			InfoSprite.transform.localPosition = new Vector3(40, 76, 0);
			infobutton1.transform.localPosition = new Vector3(-24, -141, 0);
			infobutton2.transform.localPosition = new Vector3(104, -141, 0);
			Home.UpdateTime();
			PlayerPrefs.SetInt("Chinese", 0);
		}

	}
}
