/*
 * Checks the branches behind the end-to-end features: data parsing under another culture,
 * death-time wording, settings, full-bag refusals, slot swaps, warehouse discard, bed conditions,
 * reloads, knife takeover, collisions and resuming a recent session. Each test builds its own
 * scene through Play's helpers, sometimes twice. It then reads back labels, saved PlayerPrefs and
 * component fields.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// The rules, branches and error paths that the jobs rest on.
public class RulesTest
{
    [Fact]
    public void WeaponDataIsReadForEachLineForm()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR"); // a comma is its decimal separator
        // The culture is restored in finally, so a failed build can't leave comma decimals in
        // place for later tests.
        try { NewScene(); } finally { CultureInfo.CurrentCulture = culture; }
        WeaponController weapons = WeaponController.Instance;
        // The ids cover a clip, a pistol, a shotgun, a gatling and the knife, each read from a
        // differently shaped data line. Decimal fields such as the pistol's 0.3 Rate1 must still
        // come out right under the comma culture.
        WeaponController.Weapons clip = weapons.GetObjectInfoById(101);
        Assert.Equal(("手枪弹夹", 20, "Pistol Clip"), (clip.Name, clip.Price, clip.Ename));
        WeaponController.Weapons pistol = weapons.GetObjectInfoById(1001);
        Assert.Equal((1, 20f, 12, 5, 0.3f, 0, 300, "Glock"), (pistol.WeaponType, pistol.Damage, pistol.Clip, pistol.Clips, pistol.Rate1, pistol.Index, pistol.Price, pistol.Ename));
        WeaponController.Weapons shotgun = weapons.GetObjectInfoById(3001);
        Assert.Equal((7, 700, "Double Barrel"), (shotgun.Index, shotgun.Price, shotgun.Ename));
        WeaponController.Weapons gatling = weapons.GetObjectInfoById(6001);
        Assert.Equal((18, 5000, "Gatling"), (gatling.Index, gatling.Price, gatling.Ename));
        WeaponController.Weapons knife = weapons.GetObjectInfoById(8001);
        Assert.Equal((8, 23, 90f, "Knife"), (knife.WeaponType, knife.Index, knife.Grot2, knife.Ename));
        // An unknown id gives null.
        Assert.Null(weapons.GetObjectInfoById(9999));
        // Each weapon's Index equals its position in GameController.Id.
        Assert.All(GameController.Instance.Id.Select((id, i) => (id, i)), p => Assert.Equal(p.i, weapons.GetObjectInfoById(p.id).Index));
    }

    [Fact]
    public void DeathTimeIsWrittenInHoursOrMinutesWithSingularAndPlural()
    {
        NewScene();
        // 125 s is 2 min 5 s. 3725 s adds an hour: 3600 + 120 + 5.
        Dead.Instance.Death(125);
        Assert.Equal("存活时间:  2  分  5  秒  ", Dead.Instance.SafeTime.text);
        Dead.Instance.Death(3725);
        Assert.Equal("存活时间:  1  时  2  分  5  秒  ", Dead.Instance.SafeTime.text);
        // In English the units are singular at 1 and plural otherwise: 61 s is 1 Minute 1 Second,
        // and 7322 s is 2 Hours 2 Minutes 2 Seconds.
        SetUpController.instance.Chinese = false;
        Dead.Instance.Death(61);
        Assert.Equal("Survival Time:  1  Minute  1  Second  ", Dead.Instance.SafeTime.text);
        Dead.Instance.Death(7322);
        Assert.Equal("Survival Time:  2  Hours  2  Minutes  2  Seconds  ", Dead.Instance.SafeTime.text);
    }

    [Fact]
    public void SlidersAreClampedAndSavedAndMainSoundMutesAndRestores()
    {
        NewScene();
        SetUpController setUp = SetUpController.instance;
        // After a frame the sound slider is clamped from 1.5 to 0.95 and saved, and the move
        // slider's 0.7 is saved as MoveSmoothness.
        setUp.SoundSlider.value = 1.5f;
        setUp.MoveSlider.value = 0.7f;
        Frames(1);
        Assert.Equal(0.95f, setUp.SoundSlider.value);
        Assert.Equal(0.95f, PlayerPrefs.GetFloat("Sound"));
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("MoveSmoothness"));

        setUp.MainSound.value = false;
        // MainSD with the toggle off changes nothing while StartGame is unset. Once StartGame is
        // 1, both sliders drop to 0.05.
        Send("SetUp", "MainSD");
        Assert.Equal(0.95f, setUp.SoundSlider.value);
        PlayerPrefs.SetInt("StartGame", 1);
        Send("SetUp", "MainSD");
        Assert.Equal((0.05f, 0.05f), (setUp.SoundSlider.value, setUp.BgVolumeSlider.value));
        Frames(1);
        // The toggle is still off after a frame. Turning it on restores sound to 0.95 and music to
        // 0.5.
        Assert.False(setUp.MainSound.value);
        setUp.MainSound.value = true;
        Send("SetUp", "MainSD");
        Assert.Equal((0.95f, 0.5f), (setUp.SoundSlider.value, setUp.BgVolumeSlider.value));

        // SetHidGunIco copies the toggle to the HidGunIco field and saves it as 0.
        setUp.GunIco.value = false;
        Send("SetUp", "SetHidGunIco");
        Assert.Equal(0, PlayerPrefs.GetInt("HidGunIco"));
        Assert.False(setUp.HidGunIco);
    }

    [Fact]
    public void JoystickSkinsWrapBothWaysDarkSkinsDimButtonsAndDefaultRestores()
    {
        NewScene();
        SetUpController setUp = SetUpController.instance;
        // Left from skin 0 wraps round to 4, saved as RockerIndex. Skin 4 dims the knife button to
        // a red of about 0.2196.
        Send("SetUp", "Left");
        Assert.Equal(4, PlayerPrefs.GetInt("RockerIndex"));
        Assert.Equal(("Out4", "Joystick9", "Joystick8"), (setUp.OutSprite.spriteName, setUp.MoveImage.sprite.name, Get<Image>("SetUp/FireImage/Thumb").sprite.name));
        Assert.Equal(0.2196f, setUp.Knife.color.r, 3);
        // Right from 4 wraps round to 0, and the knife is white again. Skin 2 keeps Run white,
        // while skin 3 tints the flashlight text.
        Send("SetUp", "Right");
        Assert.Equal(0, setUp.RockerIndex);
        Assert.Equal(("Joystick1", "Joystick4"), (setUp.MoveImage.sprite.name, Get<Image>("SetUp/FireImage/Thumb").sprite.name));
        Assert.Equal(Color.white, setUp.Knife.color);
        Send("SetUp", "Right");
        Send("SetUp", "Right");
        Assert.Equal(Color.white, setUp.Run.color);
        Send("SetUp", "Right");
        Assert.NotEqual(Color.white, setUp.FliflashlightText.color);

        setUp.FireSlider.value = 0.9f;
        // Default resets the skin to 0 and the fire slider and Sound1 key to 0.5, and the buttons
        // are white again.
        Send("SetUp", "Default");
        Assert.Equal((0, 0.5f, 0.5f), (setUp.RockerIndex, setUp.FireSlider.value, PlayerPrefs.GetFloat("Sound1")));
        Assert.Equal(Color.white, setUp.Knife.color);
    }

    [Fact]
    public void APickedUpWeaponBringsItsClipUnlessTheBagIsFull()
    {
        NewScene();
        // Each weapon picked up from its own point brings its clip into the next cell: 1003 then
        // 102, 3002 then 302, and so on.
        int[] weapons = { 1003, 3002, 5001, 7003 };
        for (int i = 0; i < 4; i++)
        {
            Get<Item>("ItemPoints/Point" + i + "/0").id = weapons[i];
            Enter("ItemPoints/Point" + i + "/0", "GameController/Player");
        }
        Assert.Equal(new[] { 1003, 102, 3002, 302, 5001, 501, 7003, 702 }, Enumerable.Range(0, 8).Select(i => Cell(i).Id));

        NewScene();
        // 19 weapons plus the picked-up 1001 fill all 20 cells, so 1001 lands in cell 19 and there
        // is no room for its clip.
        foreach (int id in GameController.Instance.Id.Where(id => id > 2000).Take(19)) MyBag.instance.SetItem(1, id, 1);
        Get<Item>("ItemPoints/Point0/0").id = 1001;
        Enter("ItemPoints/Point0/0", "GameController/Player");
        Assert.Equal(1001, Cell(19).Id);
        Assert.Equal("获得 格洛克,背包已满,无法获得弹夹", Get<UILabel>("SetUp/ItemText").text);
        // With the bag full, 1002 isn't picked up and stays at its point, while Point0's item is
        // gone by the next frame.
        Get<Item>("ItemPoints/Point1/0").id = 1002;
        Enter("ItemPoints/Point1/0", "GameController/Player");
        Assert.Equal("无法拾起,背包已满", Get<UILabel>("SetUp/ItemText").text);
        Frames(1);
        Assert.Equal(1, Find("ItemPoints/Point1").transform.childCount);
        Assert.Equal(0, Find("ItemPoints/Point0").transform.childCount);
    }

    [Fact]
    public void AWeaponGoesToTheFirstFreeSlotOrSwapsTheFirstUnlessTheBagIsFull()
    {
        NewScene();
        // Four pistols fill the four quick slots in order.
        foreach (int id in new[] { 1001, 1002, 1003, 1004 }) Equip(id);
        Assert.Equal(new[] { 1001, 1002, 1003, 1004 }, MyBag.instance.UseItems.Select(s => s.GetComponent<UseItem>().id));
        // With no free slot, Use swaps 2001 into the first one. 1001 returns to the bag's cell 1,
        // and cell 0, just emptied, stays empty.
        MyBag.instance.SetItem(1, 2001, 1);
        Send("Bag/0", "OnClick");
        Send("Bag", "Use");
        Assert.Equal(2001, MyBag.instance.UseItems[0].GetComponent<UseItem>().id);
        Assert.Equal((0, 1001), (Cell(0).Id, Cell(1).Id));

        // 19 more weapons fill the bag, so swapping 4001 into slot 1 returns false, keeps 1002 and
        // shows the full-bag text. TakeOff is refused in the same way.
        foreach (int id in GameController.Instance.Id.Where(id => id > 2000).Take(19)) MyBag.instance.SetItem(1, id, 1);
        Assert.False(MyBag.instance.UseItems[1].GetComponent<UseItem>().SetItem(4001));
        Assert.Equal(1002, MyBag.instance.UseItems[1].GetComponent<UseItem>().id);
        Assert.Equal("无法使用,背包已满", Get<UILabel>("SetUp/ItemText").text);
        Send("QuickSlots/Slot1/Item", "TakeOff");
        Assert.Equal("无法卸下,背包已满", Get<UILabel>("SetUp/ItemText").text);
    }

    [Fact]
    public void DiscardingInTheWarehouseEmptiesTheSelectedCellAndForgetsTheBullets()
    {
        NewScene();
        // Items and bullets are put straight into the warehouse. With it open, Discard empties
        // only the selected cell 1 and deletes its WarehouseItem and Bullet keys, keeping 1001's.
        Warehouse.Instance.SetItem(1, 1001, 1);
        Warehouse.Instance.SetItem(1, 2001, 1);
        PlayerInformation.instance.SetBullet(2001, 5);
        Stay("WarehouseZone", "GameController/Player");
        Send("Home", "PlayerSpeak");
        Send("Warehouse/Items/Scroll View/Grid/1", "OnClick");
        Send("Bag", "Discard");
        Assert.Equal(0, Warehouse.Instance.ItemGridsList[1].GetComponent<MyGrid>().Id);
        Assert.Equal(1001, Warehouse.Instance.ItemGridsList[0].GetComponent<MyGrid>().Id);
        Assert.False(PlayerPrefs.HasKey("WarehouseItem2001"));
        Assert.False(PlayerPrefs.HasKey("Bullet2001"));
        Assert.True(PlayerPrefs.HasKey("WarehouseItem1001"));
    }

    [Fact]
    public void TheBedOffersSleepAtNightOrAfterAKillAndOnlyOncePerVisit()
    {
        NewScene();
        // At 10 o'clock the bed shows its daytime text without a button, and a kill during the
        // same visit doesn't change that.
        Home.Instance.Clock = 10;
        Enter("Bed", "GameController/Player");
        Stay("Bed", "GameController/Player");
        Assert.Equal("天亮了!", Home.Instance.PlayerSpeakText.text);
        Assert.False(Home.Instance.PlayerSpeakButton.activeSelf);
        Home.Instance.HasKilledZomble = true;
        Stay("Bed", "GameController/Player");
        Assert.Equal("天亮了!", Home.Instance.PlayerSpeakText.text);
        // Leaving clears Sleep and hides the Information panel.
        Exit("Bed", "GameController/Player");
        Assert.False(Home.Instance.Sleep);
        Assert.Equal(Vector3.zero, Home.Instance.Information.localScale);

        // On a new visit, the earlier kill makes the bed offer sleep even by day.
        Enter("Bed", "GameController/Player");
        Stay("Bed", "GameController/Player");
        Assert.Equal("睡觉?", Home.Instance.PlayerSpeakText.text);
        Assert.True(Home.Instance.PlayerSpeakButton.activeSelf);
        // With the settings marked open, no button is shown even at 3 o'clock.
        SetUpController.instance.Set = true;
        Home.Instance.Clock = 3;
        Enter("Bed", "GameController/Player");
        Stay("Bed", "GameController/Player");
        Assert.False(Home.Instance.PlayerSpeakButton.activeSelf);
    }

    [Fact]
    public void TheGrenadeReloadEventRefillsFromWhatIsLeft()
    {
        NewScene();
        // Six shots empty this clip, and Reload leaves 0 in the clip with 18 in reserve; the
        // refill waits for the animation event.
        Equip(5002);
        for (int i = 0; i < 6; i++) Send("GameController/Player", "Fire");
        Send("GameController/Player", "Reload");
        Assert.Equal((0, 18), (Player.instance.BulletNum, Player.instance.BulletMaxNum));
        // Each AutoGunU moves what fits: 6 from 18 leaves 12, both saved, and it sets the animator
        // speed to 1.4. A second event adds nothing to the full clip.
        Send("GameController/Player", "AutoGunU");
        Assert.Equal((6, 12), (PlayerPrefs.GetInt("Bullet5002"), PlayerPrefs.GetInt("MaxBullet5002")));
        Assert.Equal(1.4f, Player.instance.Animator.speed);
        Send("GameController/Player", "AutoGunU");
        Assert.Equal(6, Player.instance.BulletNum);

        // With only 4 in reserve, the event moves those 4 and leaves 0.
        Player.instance.BulletNum = 0;
        Player.instance.BulletMaxNum = 4;
        Send("GameController/Player", "AutoGunU");
        Assert.Equal((4, 0), (PlayerPrefs.GetInt("Bullet5002"), PlayerPrefs.GetInt("MaxBullet5002")));
    }

    [Fact]
    public void FireNeedsAGunAndBulletsAndReloadTakesOnlyWhatIsLeft()
    {
        NewScene();
        // With the knife in hand, Fire and Reload do nothing and the knife stays switchable.
        Send("GameController/Player", "Fire");
        Send("GameController/Player", "Reload");
        Assert.True(Player.instance.IsNoToChange("刀"));
        Equip(1001);
        // The reserve is set to 2 and the slot is used again before firing. The 13th shot finds
        // the 12-round clip empty, so 12 bullets exist, and Reload then moves only the 2 that are
        // left.
        PlayerInformation.instance.SetMaxBullet(1001, 2);
        Send("QuickSlots/Slot0/Item", "Use");
        for (int i = 0; i < 13; i++) Send("GameController/Player", "Fire");
        Frames(1);
        Assert.Equal(12, Engine.Objects.Count(o => o.name == "Bullet1001(Clone)"));
        Send("GameController/Player", "Reload");
        Assert.Equal((2, 0), (Player.instance.BulletNum, Player.instance.BulletMaxNum));
    }

    [Fact]
    public void TheKnifeFollowsZombiesInRangeAndTakesOverFromAGunUnlessReloading()
    {
        NewScene();
        // Zombie2 alone becomes the target. Once Zombie1 enters it takes over, and with both gone
        // the target is null.
        Enter("GameController/Player/KnifeRange", "Zombie2");
        Frames(1);
        Assert.Same(Find("Zombie2"), PlayerKnifeAttack.instance.Enemy);
        Enter("GameController/Player/KnifeRange", "Zombie1");
        Frames(1);
        Assert.Same(Find("Zombie1"), PlayerKnifeAttack.instance.Enemy);
        Exit("GameController/Player/KnifeRange", "Zombie1");
        Exit("GameController/Player/KnifeRange", "Zombie2");
        Frames(1);
        Assert.Null(PlayerKnifeAttack.instance.Enemy);

        Equip(4001);
        // Attack during a reload keeps 4001. After Reloaded, Attack switches to the knife, swaps
        // the shown guns, whitens slot 0 and sets the Knife bool.
        Send("GameController/Player", "Reload");
        Send("GameController/Player", "Attack");
        Assert.Equal(4001, Player.instance.id);
        Send("GameController/Player", "Reloaded");
        Send("GameController/Player", "Attack");
        Assert.Equal(8001, Player.instance.id);
        Assert.True(GameController.Instance.GetGun(8001).gameObject.activeSelf);
        Assert.False(GameController.Instance.GetGun(4001).gameObject.activeSelf);
        Assert.Equal(Color.white, Get<UISprite>("QuickSlots/Slot0/Item").color);
        Assert.True(Player.instance.Animator.GetBool("Knife"));
    }

    [Fact]
    public void PelletsPassGunsAndEachOtherAndTheGrenadeBlastHurtsEachZombieOnce()
    {
        NewScene();
        Equip(3001);
        Send("GameController/Player", "Fire");
        // One shotgun shot prints a single shot sound for all of its pellets.
        string sounds = Output(() => Frames(1));
        Assert.Single(Regex.Matches(sounds, "sound: shot3001"));
        GameObject pellet = Find("Bullet3001(Clone)/散弹1");
        // A pellet hitting the gun or another pellet keeps flying and stays non-kinematic. Hitting
        // Zombie1 takes it to 85, and a frame later the shot is gone and a Blood effect exists.
        pellet.SendMessage("OnCollisionEnter", new Collision(GameController.Instance.GetGun(3001).GetComponent<Collider>()));
        Hit("Bullet3001(Clone)/散弹1", "Bullet3001(Clone)/散弹2");
        Assert.False(pellet.GetComponent<Rigidbody>().isKinematic);
        Hit("Bullet3001(Clone)/散弹1", "Zombie1");
        Assert.Equal(85, Get<Zombie>("Zombie1").NowBlood);
        Frames(1);
        Assert.ThrowsAny<Exception>(() => Find("Bullet3001(Clone)"));
        Assert.NotNull(Find("Blood(Clone)"));

        Equip(5001);
        Send("GameController/Player", "Fire");
        Frames(1);
        // A grenade hitting the bed prints the boom at 0.35 within 62 frames.
        Hit("Bullet5001(Clone)", "Bed");
        Assert.Contains("sound: boom 0.35", Output(() => Frames(62)));
        // Both zombies are set to 150. Three Stay messages from the blast, two of them for
        // Zombie2, take each zombie down by 100 only once.
        Get<Zombie>("Zombie1").NowBlood = Get<Zombie>("Zombie2").NowBlood = 150;
        Stay("Boom(Clone)", "Zombie2");
        Stay("Boom(Clone)", "Zombie1");
        Stay("Boom(Clone)", "Zombie2");
        Assert.Equal((50, 50), (Get<Zombie>("Zombie1").NowBlood, Get<Zombie>("Zombie2").NowBlood));
    }

    [Fact]
    public void ARestartWithinAMinuteSkipsTheStartScreenAndAnOldOneShowsIt()
    {
        DateTime now = DateTime.Now;
        // IsGaming holds a flag with the day, hour and minute of the last session, and the current
        // minute counts as recent. So the start screen and its button stay hidden, the background
        // music plays, the key is deleted and blood resets to 100.
        string sounds = Output(() => NewScene(() =>
        {
            PlayerPrefs.SetString("IsGaming", "1," + now.Day + "," + now.Hour + "," + now.Minute);
            PlayerPrefs.SetFloat("PlayerBlood", 0);
        }));
        Assert.False(Find("StartGame").activeSelf);
        Assert.False(Find("StartGame/StartGameButton").activeSelf);
        Assert.Contains("sound: BackMusic", sounds);
        Assert.False(PlayerPrefs.HasKey("IsGaming"));
        Assert.Equal(100, PlayerPrefs.GetFloat("PlayerBlood"));

        NewScene(() =>
        {
            // A session from the day before, with StartGame set, shows the start screen with its
            // continue label.
            PlayerPrefs.SetString("IsGaming", "1," + (now.Day - 1) + "," + now.Hour + "," + now.Minute);
            PlayerPrefs.SetInt("StartGame", 1);
        });
        Assert.True(Find("StartGame").activeSelf);
        Assert.Equal("点击继续游戏", Get<Text>("StartGame/Text").text);
    }
}
