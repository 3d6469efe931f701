/*
 * Drives the game scene end to end, one fact per feature. Each test rebuilds the scene through
 * Play.NewScene and starts behaviour with messages, trigger calls or collisions. It steps time in
 * frames of one thirtieth of a second, so 30 frames in an assertion are one second. It then checks
 * labels, saved PlayerPrefs and object state. Each test here starts from a fresh scene with
 * cleared PlayerPrefs, so none relies on what another left behind.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// One test a job, from its start (a click, an event, a trigger or a collision) to what it shows or saves.
public class JobsTest
{
    [Fact]
    public void StartScreenFadesToTheGameAndStartsTheClock()
    {
        NewScene();
        Assert.Equal("点击开始游戏", Get<Text>("StartGame/Text").text);
        // StartGamea starts the clock and saves StartGame as 1 at once; the start screen itself
        // only goes away after the fade.
        Send("StartGame", "StartGamea");
        Assert.True(Home.Instance.HomeTimeStart);
        Assert.Equal(1, PlayerPrefs.GetInt("StartGame"));
        // After 30 frames, one second, the start screen is still up and the black overlay is fully
        // opaque. By 62 frames the screen is hidden and the overlay has faded to zero alpha,
        // within 0.01.
        Frames(30);
        Assert.True(Find("StartGame").activeSelf);
        Assert.Equal(1, Get<Image>("Home/Black").color.a, 1);
        Frames(32);
        Assert.False(Find("StartGame").activeSelf);
        Assert.Equal(0, Get<Image>("Home/Black").color.a, 2);
    }

    [Fact]
    public void SettingsAreRestoredAndTheLanguageSwitchesEveryLabel()
    {
        // The prefs are seeded in NewScene's callback so they are in place before the scene is
        // built and read at startup.
        NewScene(() =>
        {
            PlayerPrefs.SetInt("Chinese", 0);
            PlayerPrefs.SetFloat("BgVolume", 0.3f);
            PlayerPrefs.SetInt("RockerIndex", 2);
            PlayerPrefs.SetInt("HidGunIco", 0);
        });
        SetUpController setUp = SetUpController.instance;
        Assert.Equal(0.3f, setUp.BgVolumeSlider.value);
        // RockerIndex 2 picks the Out2 and Joystick5 sprites. HidGunIco 0 leaves the gun-icon
        // toggle off, and Chinese 0 leaves the English SetUp title.
        Assert.Equal("Out2", setUp.OutSprite.spriteName);
        Assert.Equal("Joystick5", setUp.MoveImage.sprite.name);
        Assert.False(setUp.GunIco.value);
        Assert.Equal("SetUp", setUp.SetUpText.text);
        // A Glock in the bag gives a cell label to check after the switch.
        MyBag.instance.SetItem(1, 1001, 1);

        setUp.Language.value = "中文";
        // ChangeLanguage reads the dropdown value, relabels the settings title, the clock, the bag
        // cells and the shop names, and saves Chinese as 1.
        Send("SetUp", "ChangeLanguage");
        Assert.Equal("设置", setUp.SetUpText.text);
        Assert.Equal("08:00  白天", Get<UILabel>("Home/TimeText").text);
        Assert.Equal("格洛克 x1", Cell(0).Label.text);
        Assert.Equal("格洛克", Get<UILabel>("Shop/Name1001").text);
        Assert.Equal(1, PlayerPrefs.GetInt("Chinese"));

        // SetUp toggles the panel. Opening scales it to one and hides all of ControllerUI. Closing
        // shows them again, except ControllerUI[17], which stays hidden.
        Send("SetUp", "SetUp");
        Assert.True(setUp.Set);
        Assert.Equal(new Vector3(1, 1, 1), setUp.Main.transform.localScale);
        Assert.All(setUp.ControllerUI, ui => Assert.False(ui.activeSelf));
        Send("SetUp", "SetUp");
        Assert.False(setUp.Set);
        Assert.True(setUp.ControllerUI[0].activeSelf);
        Assert.False(setUp.ControllerUI[17].activeSelf);
    }

    [Fact]
    public void PauseStopsTimeAndResumeBringsTheControlsBack()
    {
        NewScene();
        // PlayGame toggles pause: timeScale drops to 0 and the pause panel replaces the HUD.
        Send("GameController", "PlayGame");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("GameController/PlayeGame").activeSelf);
        Assert.False(Find("Hud/Ui0").activeSelf);
        float clock = Home.Instance.Clock;
        // The clock is forced on to show that the pause alone holds it: 30 frames leave Clock
        // unchanged.
        Home.Instance.HomeTimeStart = true;
        Frames(30);
        Assert.Equal(clock, Home.Instance.Clock);
        // A second PlayGame resumes at timeScale 1 and restores Hud/Ui0, while Hud/Ui12 stays
        // hidden.
        Send("GameController", "PlayGame");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("GameController/PlayeGame").activeSelf);
        Assert.True(Find("Hud/Ui0").activeSelf);
        Assert.False(Find("Hud/Ui12").activeSelf);
    }

    [Fact]
    public void GunsSitInTheHandAndTheOneInHandFollowsTheQuickSlot()
    {
        NewScene();
        Transform hand = GameController.Instance.PlayRightHand;
        Assert.Equal("Hand_Right_jnt", hand.name);
        // All gun models are parented to the right-hand joint.
        Assert.All(GameController.Instance.Guns, gun => Assert.Same(hand, gun.transform.parent));
        // By 31 frames, a little over a second, the knife, 8001, is in hand.
        Frames(31);
        Assert.True(GameController.Instance.GetGun(8001).gameObject.activeSelf);
        // Equip puts 4001 in the first quick slot and takes it in hand. This hides the knife,
        // shows 4001 and sets the animator's WeaponType to 4.
        Equip(4001);
        Assert.Equal(4001, Player.instance.id);
        Assert.True(GameController.Instance.GetGun(4001).gameObject.activeSelf);
        Assert.False(GameController.Instance.GetGun(8001).gameObject.activeSelf);
        Assert.Equal(4, Player.instance.Animator.GetInteger("WeaponType"));
    }

    [Fact]
    public void ABulletHurtsAZombieAndMarksAWall()
    {
        NewScene();
        Equip(4001);
        // Fire spawns a Bullet4001 clone and saves the clip count, down from 30 to 29.
        Send("GameController/Player", "Fire");
        Frames(1);
        Assert.Equal(29, PlayerPrefs.GetInt("Bullet4001"));
        // The bullet hitting the zombie takes its blood to 65, tints it red and prints a hit sound
        // at volume 0.5. Seven frames later the tint is white again.
        string sounds = Output(() => Hit("Bullet4001(Clone)", "Zombie1"));
        Zombie zombie = Get<Zombie>("Zombie1");
        Assert.Equal(65, zombie.NowBlood);
        Assert.Equal(Color.red, zombie.GetComponent<Renderer>().material.color);
        Assert.Contains("sound: hit 0.5", sounds);
        Frames(7);
        Assert.Equal(Color.white, zombie.GetComponent<Renderer>().material.color);

        // A second shot hits the bed instead of a zombie. It leaves an Effect clone, and the
        // bullet is removed a frame later; Find throws once the object is gone.
        Send("GameController/Player", "Fire");
        Frames(1);
        Hit("Bullet4001(Clone)", "Bed");
        Frames(1);
        Assert.NotNull(Find("Effect(Clone)"));
        Assert.ThrowsAny<System.Exception>(() => Find("Bullet4001(Clone)"));
    }

    [Fact]
    public void ReloadFillsTheClipAndItsEventsPlayTheSounds()
    {
        NewScene();
        Equip(4001);
        // Two shots leave 28 in the clip. Reload tops it up to 30 by taking 2 from the 120 in
        // reserve, which leaves 118.
        Send("GameController/Player", "Fire");
        Send("GameController/Player", "Fire");
        Send("GameController/Player", "Reload");
        Assert.Equal(30, Player.instance.BulletNum);
        Assert.Equal(118, PlayerPrefs.GetInt("MaxBullet4001"));
        // While reloading, IsNoToChange for the knife is false, so the knife can't take over. The
        // Reloaded animation event sets it back to true.
        Assert.False(Player.instance.IsNoToChange("刀"));
        // AutoGunU and AutoGunM are animation events that each print their matching reload sound.
        Assert.Contains("sound: AutoGun1U", Output(() => Send("GameController/Player", "AutoGunU")));
        Assert.Contains("sound: AutoGun1M", Output(() => Send("GameController/Player", "AutoGunM")));
        Send("GameController/Player", "Reloaded");
        Assert.True(Player.instance.IsNoToChange("刀"));
        Frames(1);
        // After a frame, the quick slot label shows clip and reserve as 30/118.
        Assert.Equal("30/118", Get<UILabel>("QuickSlots/Slot0/BulletNum").text);
    }

    [Fact]
    public void TheKnifeTurnsToTheNearestZombieWithItsSoundsAndTrail()
    {
        NewScene();
        // Both zombies enter the knife range. After a frame the attack turns to Zombie1, the
        // nearer one, which gives a yaw of about 36.87 degrees, within 0.1.
        Enter("GameController/Player/KnifeRange", "Zombie1");
        Enter("GameController/Player/KnifeRange", "Zombie2");
        Frames(1);
        // Attack with the knife in hand sets the Knife bool and WeaponType 8.
        Send("GameController/Player", "Attack");
        Animator animator = Player.instance.Animator;
        Assert.True(animator.GetBool("Knife"));
        Assert.Equal(8, animator.GetInteger("WeaponType"));
        Assert.Same(Find("Zombie1"), PlayerKnifeAttack.instance.Enemy);
        Assert.Equal(36.87f, Player.instance.transform.eulerAngles.y, 1);
        // KnifeAudio takes the clip number as its argument: 3 plays KnifeAudio3 at 0.5.
        Assert.Contains("sound: KnifeAudio3 0.5", Output(() => Send("GameController/Player", "KnifeAudio", "3")));
        // KnifeLightStart and KnifeLightEnd show and hide the knfielight trail object.
        Send("GameController/Player", "KnifeLightStart");
        Assert.True(Find("GameController/Player/knfielight").activeSelf);
        Send("GameController/Player", "KnifeLightEnd");
        Assert.False(Find("GameController/Player/knfielight").activeSelf);
    }

    [Fact]
    public void AZombieDiesAtNoBloodAndHurtsThePlayerItTouches()
    {
        NewScene();
        // Blood at zero removes the zombie within a frame and sets HasKilledZomble, the flag that
        // the bed checks.
        Get<Zombie>("Zombie1").NowBlood = 0;
        Frames(1);
        Assert.ThrowsAny<System.Exception>(() => Find("Zombie1"));
        Assert.True(Home.Instance.HasKilledZomble);
        // Zombie2 colliding with the player lowers the player's blood and saves it as 90.
        Hit("Zombie2", "GameController/Player");
        Assert.Equal(90, PlayerPrefs.GetFloat("PlayerBlood"));
    }

    [Fact]
    public void AnItemPickedUpGoesIntoTheBag()
    {
        NewScene();
        // The item's id is overwritten so that the pickup is known to be 4001, the AK47.
        Get<Item>("ItemPoints/Point0/0").id = 4001;
        // Entering the item's trigger puts it in the first bag cell, shows the pickup text, prints
        // the pickup sound and switches off the point's light.
        string sounds = Output(() => Enter("ItemPoints/Point0/0", "GameController/Player"));
        Assert.Equal(4001, Cell(0).Id);
        Assert.Equal("获得 AK47", Get<UILabel>("SetUp/ItemText").text);
        Assert.Contains("sound: pickup", sounds);
        Assert.False(Get<Light>("ItemPoints/Point0").enabled);
        // Three entries are left in ItemsGameObjects, and by the next frame the picked object is
        // gone from its point.
        Assert.Equal(3, ItemMapController.instance.ItemsGameObjects.Count);
        Frames(1);
        Assert.Equal(0, Find("ItemPoints/Point0").transform.childCount);
    }

    [Fact]
    public void QuickSlotsEquipSwapAndTakeOff()
    {
        NewScene();
        // Equipping moves 4001 out of the bag entirely and shows 30/120 on its slot.
        Equip(4001);
        Assert.Equal("30/120", Get<UILabel>("QuickSlots/Slot0/BulletNum").text);
        Assert.Equal(0, MyBag.instance.ItemGridsList.Count(g => g.GetComponent<MyGrid>().Id == 4001));
        // 1001 goes to the second slot and takes the hand; the slot in hand is tinted, not white.
        Equip(1001);
        Assert.Equal(1001, Player.instance.id);
        Assert.NotEqual(Color.white, Get<UISprite>("QuickSlots/Slot1/Item").color);
        // Use on slot 0 takes 4001 back.
        Send("QuickSlots/Slot0/Item", "Use");
        Assert.Equal(4001, Player.instance.id);

        // Setting a new id on the slot in hand swaps the weapon: 2001 is now held and 4001 goes
        // back into the bag.
        Get<UseItem>("QuickSlots/Slot0/Item").SetItem(2001);
        Assert.Equal(2001, Get<UseItem>("QuickSlots/Slot0/Item").id);
        Assert.Equal(2001, Player.instance.id);
        Assert.Contains(MyBag.instance.ItemGridsList, g => g.GetComponent<MyGrid>().Id == 4001);

        // TakeOff returns the held weapon to the bag, falls back to the knife and deletes the
        // slot's saved UseItem0 key.
        Send("QuickSlots/Slot0/Item", "TakeOff");
        Assert.Equal(8001, Player.instance.id);
        Assert.Equal("已放入背包", Get<UILabel>("SetUp/ItemText").text);
        Assert.False(PlayerPrefs.HasKey("UseItem0"));
    }

    [Fact]
    public void TheBagOpensSelectsDiscardsAndCloses()
    {
        NewScene();
        // OpenBag scales the bag to one; away from the warehouse the discard button keeps its
        // default label.
        Send("Bag", "OpenBag");
        Assert.True(MyBag.instance.IsOpen);
        Assert.Equal(new Vector3(1, 1, 1), Find("Bag").transform.localScale);
        Assert.Equal("丢弃", Warehouse.Instance.DiscardButton.text);
        MyBag.instance.SetItem(1, 1001, 1);
        MyBag.instance.SetItem(1, 2001, 1);
        // Bullets are saved for 1001 so the test can check that its Bullet key is deleted along
        // with its Item key.
        PlayerInformation.instance.SetBullet(1001, 3);
        // Clicking cell 0 selects 1001 and opens the item info. Discard then empties the cell,
        // deletes both keys and hides the info.
        Send("Bag/0", "OnClick");
        Assert.Equal(1001, MyBag.instance.UseId);
        Assert.True(Find("SetUp/ItemInfo").activeSelf);
        Send("Bag", "Discard");
        Assert.Equal(0, Cell(0).Id);
        Assert.False(PlayerPrefs.HasKey("Item1001"));
        Assert.False(PlayerPrefs.HasKey("Bullet1001"));
        Assert.False(Find("SetUp/ItemInfo").activeSelf);
        // The same weapon again goes to its own cell, not the empty one before it; Use takes one of the two.
        MyBag.instance.SetItem(1, 2001, 1);
        Assert.Equal((0, "MP5 x2", 2), (Cell(0).Id, Cell(1).Label.text, PlayerPrefs.GetInt("Item2001")));
        Send("Bag/1", "OnClick");
        Send("Bag", "Use");
        // Use moves one MP5 into quick slot 0 and leaves x1 in the cell.
        Assert.Equal(("MP5 x1", 2001), (Cell(1).Label.text, MyBag.instance.UseItems[0].GetComponent<UseItem>().id));
        // CloseBag scales the bag back to zero.
        Send("Bag", "CloseBag");
        Assert.False(MyBag.instance.IsOpen);
        Assert.Equal(Vector3.zero, Find("Bag").transform.localScale);
    }

    [Fact]
    public void TheWarehouseStoresCarriesAndClosesWhenLeft()
    {
        NewScene();
        // Staying in WarehouseZone shows the storage prompt and the speak button. It also switches
        // the bag's discard button to its store label.
        Stay("WarehouseZone", "GameController/Player");
        Assert.Equal("要存点什么吗?", Home.Instance.PlayerSpeakText.text);
        Assert.True(Home.Instance.PlayerSpeakButton.activeSelf);
        MyBag.instance.SetItem(1, 1001, 1);
        MyBag.instance.SetItem(1, 1001, 1);
        Send("Bag", "OpenBag");
        Assert.Equal("放仓库", Warehouse.Instance.DiscardButton.text);
        Send("Bag/0", "OnClick");
        // Discard now stores instead of throwing away: both Glocks leave the bag and
        // WarehouseItem1001 counts 2.
        Send("Bag", "Discard");
        Assert.Equal(0, Cell(0).Id);
        Assert.Equal(2, PlayerPrefs.GetInt("WarehouseItem1001"));

        // PlayerSpeak opens the warehouse, whose use button carries items out. Carrying brings
        // both Glocks back as one cell of 2 and deletes the warehouse key.
        Send("Home", "PlayerSpeak");
        Assert.True(Warehouse.Instance.IsOpen);
        Assert.Equal("携带", Warehouse.Instance.UseButton.text);
        Send("Warehouse/Items/Scroll View/Grid/0", "OnClick");
        Send("Bag", "Use");
        Assert.Equal((1001, 2), (Cell(0).Id, Cell(0).Num));
        Assert.False(PlayerPrefs.HasKey("WarehouseItem1001"));

        // Leaving the zone closes the warehouse, hides the Information panel and restores the
        // discard label. Entering WarehouseBug leaves the bag closed.
        Exit("WarehouseZone", "GameController/Player");
        Assert.False(Warehouse.Instance.IsOpen);
        Assert.Equal(Vector3.zero, Home.Instance.Information.localScale);
        Assert.Equal("丢弃", Warehouse.Instance.DiscardButton.text);
        Enter("WarehouseBug", "GameController/Player");
        Assert.False(MyBag.instance.IsOpen);
    }

    [Fact]
    public void SleepingAtNightWakesAtEight()
    {
        NewScene();
        // At 22 o'clock the bed offers sleep. PlayerSpeak sets the clock to 8, relabels the time
        // and hides the button.
        Home.Instance.Clock = 22;
        Enter("Bed", "GameController/Player");
        Stay("Bed", "GameController/Player");
        Assert.Equal("睡觉?", Home.Instance.PlayerSpeakText.text);
        Assert.True(Home.Instance.PlayerSpeakButton.activeSelf);
        Send("Home", "PlayerSpeak");
        Assert.Equal(8, Home.Instance.Clock);
        Assert.Equal("08:00  白天", Get<UILabel>("Home/TimeText").text);
        Assert.False(Home.Instance.PlayerSpeakButton.activeSelf);
        // Fifteen frames later the black overlay is above 0.4 alpha, so sleeping fades the screen.
        Frames(15);
        Assert.True(Get<Image>("Home/Black").color.a > 0.4f);
    }

    [Fact]
    public void DeathShowsTheTimeSurvivedAndRestartSkipsTheStartScreen()
    {
        NewScene();
        // 75 frames plus the one in NewScene are about 2.5 seconds. The death text shows 2
        // seconds, so partial seconds are dropped.
        Frames(75);
        // Damage 100 makes a single touch kill the player.
        Get<Zombie>("Zombie2").Damage = 100;
        Hit("Zombie2", "GameController/Player");
        Assert.True(Player.instance.IsDead);
        Assert.Equal("存活时间:  0  分  2  秒  ", Get<Text>("Dead/SafeTime").text);
        Assert.True(Find("Dead/PlayerDead").activeSelf);
        Assert.False(Find("Hud/Ui0").activeSelf);
        // 300 more frames later, Dead.StartTime is off.
        Frames(300);
        Assert.False(Dead.Instance.StartTime);

        // Re restarts straight into play: the start screen is hidden, the player is alive, blood
        // is saved as 100 and IsGaming is deleted.
        Send("Dead", "Re");
        Frames(1);
        Assert.False(Find("StartGame").activeSelf);
        Assert.False(Player.instance.IsDead);
        Assert.Equal(100, PlayerPrefs.GetFloat("PlayerBlood"));
        Assert.False(PlayerPrefs.HasKey("IsGaming"));
    }

    [Fact]
    public void TheFlashlightTogglesAndATwoHandedGunPutsItOut()
    {
        NewScene();
        // Flashlight switches the light on. Equipping 4001 then turns it off and clears
        // IsFlashlight.
        Send("GameController/Player", "Flashlight");
        Assert.True(Get<Light>("GameController/Player/Light").enabled);
        Equip(4001);
        Assert.False(Player.instance.IsFlashlight);
        Assert.False(Get<Light>("GameController/Player/Light").enabled);
    }

    [Fact]
    public void TheClockRunsAndItemsLightUpOnlyOutside()
    {
        NewScene();
        // StartGamea starts the clock, and a single 30-second frame moves it from 08:00 to 08:30.
        Send("StartGame", "StartGamea");
        Engine.Frame(30);
        Assert.Equal("08:30  白天", Get<UILabel>("Home/TimeText").text);
        // Leaving Home sets IsOut, and the item lights come on within 31 frames; coming back in
        // switches them off again.
        Exit("Home", "GameController/Player");
        Assert.True(Home.Instance.IsOut);
        Frames(31);
        Assert.True(Get<Light>("ItemPoints/Point0").enabled);
        Enter("Home", "GameController/Player");
        Frames(31);
        Assert.False(Get<Light>("ItemPoints/Point0").enabled);
    }

    [Fact]
    public void FootstepsCameraFpsHpBarAndTimedDestroy()
    {
        NewScene();
        // Foot takes the step number: 1 prints foot1 at 0.5.
        Assert.Contains("sound: foot1 0.5", Output(() => Send("GameController/Player", "Foot", "1")));
        // After three seconds the camera has followed the player to x 10, the fps readout shows 30
        // and the hp bar sits at (3, 2, 4).
        Find("GameController/Player").transform.position = new Vector3(10, 0, 0);
        Frames(90);
        Assert.Equal(10, Find("Camera").transform.position.x, 1);
        Assert.Equal("Fps:  30", Get<Text>("Fps/FpsText").text);
        Assert.Equal(new Vector3(3, 2, 4), Find("HpBar").transform.position);
        // An Effect clone lasts about a second: it is present after 29 frames and gone by 32.
        Object.Instantiate(Find("Prefabs/Effect"));
        Frames(29);
        Assert.NotNull(Find("Effect(Clone)"));
        Frames(3);
        Assert.ThrowsAny<System.Exception>(() => Find("Effect(Clone)"));
    }

    [Fact]
    public void TheGunShopOpensClosesAndNamesItsWeapons()
    {
        NewScene();
        Assert.Equal("AK47", Get<UILabel>("Shop/Name4001").text);
        // Shop toggles the panel between local position zero and 1000 units below.
        Send("Shop", "Shop");
        Assert.True(GunShop.Instance.GunSopOpen);
        Assert.Equal(Vector3.zero, Find("Shop").transform.localPosition);
        Send("Shop", "Shop");
        Assert.Equal(new Vector3(0, -1000, 0), Find("Shop").transform.localPosition);
    }
}
