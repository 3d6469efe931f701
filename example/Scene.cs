// The host's part: what Unity's scene would hold, built in code, with blank sprites and clips in place of the art.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scene
{
    public static void Build()
    {
        // The builder handed to SceneManager ignores the index and runs Build again.
        SceneManager.Builder = index => Build();
        string path = Path.Combine(AppContext.BaseDirectory, "WeaponInfo.txt");
        // Every non-empty line of WeaponInfo.txt, found beside the program, must start with an
        // integer before its first comma; only ids above 1000 are kept.
        int[] weaponIds = File.ReadAllLines(path).Where(l => l.Length > 0).Select(l => int.Parse(l.Split(',')[0])).Where(id => id > 1000).ToArray();
        // The Prefabs root stays inactive so the templates placed under it stay out of play;
        // Player.Fire and ItemMapController make copies of them.
        Transform prefabs = Make(null, "Prefabs").transform;
        prefabs.gameObject.SetActive(false);

        Add<WeaponController>(null, "WeaponController").Text = new TextAsset(File.ReadAllText(path));

        // 游戏控制器与玩家
        GameObject game = Make(null, "GameController", typeof(GameController), typeof(AudioSource), typeof(PlayerInformation));
        GameController gameController = game.GetComponent<GameController>();
        Transform joint = game.transform;
        // Each name becomes a child of the one before it, so Player sits directly under
        // GameController and Hand_Right_jnt ends the chain.
        foreach (string name in new[] { "Player", "Hips_jnt", "Spine_jnt", "Spine_jnt 1", "Chest_jnt", "Shoulder_Right_jnt", "Arm_Right_jnt", "Forearm_Right_jnt", "Hand_Right_jnt" })
            joint = Make(joint, name).transform;
        GameObject player = game.transform.Find("Player").gameObject;
        // Home and Zombie compare colliders against this tag.
        player.tag = "Player";
        foreach (Type type in new[] { typeof(Player), typeof(Animator), typeof(AudioSource), typeof(PlayerKnifeAttack), typeof(GunReloadAudio), typeof(FootSound), typeof(Collider) })
            player.AddComponent(type);
        // The Animator is set before Wire, and Wire leaves filled fields alone; Wire then makes
        // the Light child, which is switched off here to match IsFlashlight starting false.
        player.GetComponent<Player>().Animator = player.GetComponent<Animator>();
        Wire(player.GetComponent<Player>(), player.transform);
        player.GetComponent<Player>().Light.enabled = false;
        Wire(player.GetComponent<PlayerKnifeAttack>(), player.transform);
        Wire(player.GetComponent<GunReloadAudio>(), player.transform);
        player.GetComponent<FootSound>().FootSounds = new[] { Clip("foot0"), Clip("foot1") };
        // KnifeRange is a child of Player with its own Collider and is the target for knife-reach
        // trigger commands.
        Add<KnifeRange>(player.transform, "KnifeRange").gameObject.AddComponent<Collider>();
        gameController.PlayGameImage = Add<Image>(game.transform, "PlayGameImage");
        gameController.PlayeGame = Make(game.transform, "PlayeGame");
        gameController.PlayeGame.SetActive(false);
        gameController.PlayGameImage1 = new Sprite { name = "PlayGameImage1" };
        gameController.PlayGameImage2 = new Sprite { name = "PlayGameImage2" };

        // 武器和子弹
        GameObject blood = Make(prefabs, "Blood", typeof(Destroy));
        GameObject effect = Make(prefabs, "Effect", typeof(Destroy));
        GameObject boom = Make(prefabs, "Boom", typeof(GrenadeBulletBoom), typeof(Collider));
        // Id, Guns and Bullets are parallel in weaponIds order, so Guns[i] and Bullets[i] belong
        // to weaponIds[i]; each gun is named Gun plus its id and hangs under GameController.
        gameController.Id = weaponIds;
        gameController.Guns = weaponIds.Select(id => Make(game.transform, "Gun" + id, typeof(Collider))).ToArray();
        foreach (GameObject gun in gameController.Guns) gun.tag = "Gun";
        gameController.Bullets = weaponIds.Select(id =>
        {
            GameObject bullet = Make(prefabs, "Bullet" + id);
            // id / 1000 picks the bullet kind, e.g. 3001 / 1000 = 3. A 3 gives a holder with five
            // pellet children, a 5 gives a grenade that spawns Boom, and any other value gives one
            // Bullet with a Ballistic child.
            if (id / 1000 == 3)
            {
                for (int i = 1; i <= 5; i++)
                {
                    ShotGunBullet pellet = Make(bullet.transform, "散弹" + i, typeof(ShotGunBullet), typeof(Rigidbody), typeof(BoxCollider)).GetComponent<ShotGunBullet>();
                    pellet.tag = "ShotGunBullet";
                    Make(pellet.transform, "步枪拖尾");
                    pellet.Effect = effect;
                    pellet.Blood = blood;
                    pellet.AudioClip = Clip("shot" + id);
                }
            }
            else if (id / 1000 == 5)
            {
                foreach (Type type in new[] { typeof(GrenadeBullet), typeof(Rigidbody), typeof(AudioSource), typeof(Collider) })
                    bullet.AddComponent(type);
                bullet.GetComponent<GrenadeBullet>().Effcet = boom;
                bullet.GetComponent<GrenadeBullet>().AudioClip = Clip("boom");
            }
            else
            {
                bullet.AddComponent<Rigidbody>();
                bullet.AddComponent<Collider>();
                Bullet script = bullet.AddComponent<Bullet>();
                script.Blood = blood;
                script.Effect = effect;
                script.Ballistic = Make(bullet.transform, "Ballistic");
                script.AudioClip = Clip("shot" + id);
            }
            return bullet;
        }).ToArray();

        // 设置与界面
        GameObject hud = Make(null, "Hud");
        // Makes 31 placeholder UI objects; the first 18 go to SetUp.ControllerUI and all 31 go to
        // Dead.Ui.
        GameObject[] ui = Enumerable.Range(0, 31).Select(i => Make(hud.transform, "Ui" + i)).ToArray();
        SetUpController setUp = Add<SetUpController>(null, "SetUp");
        UILabel itemText = Add<UILabel>(setUp.transform, "ItemText");
        GameObject itemInfo = Make(setUp.transform, "ItemInfo");
        itemInfo.SetActive(false);
        setUp.BgAudioSource = game.GetComponent<AudioSource>();
        setUp.Joystick = Enumerable.Range(0, 10).Select(i => new Sprite { name = "Joystick" + i }).ToArray();
        setUp.Out = Enumerable.Range(0, 5).Select(i => "Out" + i).ToArray();
        setUp.In = Enumerable.Range(0, 5).Select(i => "In" + i).ToArray();
        setUp.ControllerUI = ui.Take(18).ToArray();
        setUp.GetBag = setUp.GetWarehourse = setUp.GetGunShop = true;

        // The warehouse, bag and settings panel start at scale zero with TweenScale.to set to one,
        // so PlayForward shows them.
        Warehouse warehouse = Add<Warehouse>(null, "Warehouse");
        setUp.Warehouse = warehouse;
        warehouse.TweenScale = warehouse.gameObject.AddComponent<TweenScale>();
        warehouse.TweenScale.to = new Vector3(1, 1, 1);
        warehouse.transform.localScale = Vector3.zero;
        Add<UISprite>(Make(warehouse.transform, "BagScrollBar").transform, "ScrollBar");
        // Builds the nested path Warehouse/Items/Scroll View/Grid.
        Add<UIGrid>(Make(Make(warehouse.transform, "Items").transform, "Scroll View").transform, "Grid");
        // There is one Cell template under Prefabs; its UIGrid is shared as Grid by both Warehouse
        // and MyBag.
        MyGrid cell = Make(prefabs, "Cell", typeof(UIGrid), typeof(MyGrid)).GetComponent<MyGrid>();
        Wire(cell, cell.transform);
        warehouse.Grid = cell.GetComponent<UIGrid>();
        warehouse.InfoItem = itemInfo;
        warehouse.ItemText = itemText;
        warehouse.UseButton = Add<UILabel>(itemInfo.transform, "UseButton");
        warehouse.DiscardButton = Add<UILabel>(itemInfo.transform, "DiscardButton");
        // Wire runs after the assignments above, so only the fields still empty get new children.
        Wire(warehouse, warehouse.transform);

        Home home = Make(null, "Home", typeof(Home), typeof(Collider)).GetComponent<Home>();
        setUp.Home = home;
        // Wire makes TimeText, Black, PlayerSpeakText, Information and PlayerSpeakButton as
        // children named after the fields. The lines below leave the fade screen clear and
        // inactive and the speech bubble hidden, the states ShowBlack fades from and Hide leaves
        // behind.
        Wire(home, home.transform);
        home.Black.color = new Color(0, 0, 0, 0);
        home.Black.gameObject.SetActive(false);
        home.Information.localScale = Vector3.zero;
        home.PlayerSpeakButton.SetActive(false);

        // SetUp is wired only after Home and Warehouse are assigned, so those two are kept; Wire
        // creates the sliders, toggle, images and tween that the next lines set.
        Wire(setUp, setUp.transform);
        foreach (UISlider slider in new[] { setUp.BgVolumeSlider, setUp.SoundSlider, setUp.MoveSlider, setUp.FireSlider })
            slider.value = 0.5f;
        setUp.MainSound.value = true;
        Add<Image>(setUp.MoveImage.transform, "Thumb");
        Add<Image>(setUp.FireImage.transform, "Thumb");
        setUp.Main.to = new Vector3(1, 1, 1);
        setUp.Main.transform.localScale = Vector3.zero;

        // 背包与物品栏
        MyBag bag = Make(null, "Bag", typeof(MyBag), typeof(TweenScale)).GetComponent<MyBag>();
        bag.TweenScale = bag.GetComponent<TweenScale>();
        bag.TweenScale.to = new Vector3(1, 1, 1);
        bag.transform.localScale = Vector3.zero;
        bag.ItemAudio = new[] { "item0", "item1", "item2", "pickup", "hit" }.Select(Clip).ToArray();
        bag.Grid = cell.GetComponent<UIGrid>();
        bag.InfoItem = itemInfo;
        GameObject quickSlots = Make(null, "QuickSlots");
        // Makes four quick slots, each with a BulletNum label and an Item whose UseItemIndex is
        // its slot number, 0 to 3.
        bag.UseItems = Enumerable.Range(0, 4).Select(i =>
        {
            GameObject slot = Make(quickSlots.transform, "Slot" + i, typeof(UIPlaySound));
            Add<UILabel>(slot.transform, "BulletNum");
            UseItem useItem = Make(slot.transform, "Item", typeof(UseItem), typeof(UISprite)).GetComponent<UseItem>();
            useItem.UseItemIndex = i;
            return useItem.gameObject;
        }).ToArray();

        Dead dead = Add<Dead>(null, "Dead");
        Wire(dead, dead.transform);
        dead.DeadBg.gameObject.SetActive(false);
        dead.PlayerDead.gameObject.SetActive(false);
        dead.Ui = ui;

        StartGame startGame = Make(null, "StartGame", typeof(Image), typeof(StartGame)).GetComponent<StartGame>();
        startGame.image = startGame.GetComponent<Image>();
        // StartGame.GameController is given the GameController object's AudioSource, not the
        // GameController script.
        startGame.GameController = game.GetComponent<AudioSource>();
        Wire(startGame, startGame.transform);

        // 地图:家,床,仓库,物品点,僵尸,商店
        Make(null, "Bed", typeof(Sleep), typeof(Collider));
        Make(null, "WarehouseZone", typeof(WarehouseCollider), typeof(Collider));
        Make(null, "WarehouseBug", typeof(WarehouseBug), typeof(Collider));
        ItemMapController items = Add<ItemMapController>(null, "ItemPoints");
        items.MapItems = Enumerable.Range(0, 4).Select(i => Make(items.transform, "Point" + i, typeof(Light), typeof(PointLight)).transform).ToArray();
        // Point i sits at x = 20 × (i + 1), which gives 20, 40, 60 and 80.
        for (int i = 0; i < 4; i++) items.MapItems[i].position = new Vector3(20 * (i + 1), 0, 0);
        items.ItemPrefab = Make(prefabs, "Item", typeof(Item), typeof(Collider));
        // Only ids below 8000 can appear on the map, so 8001, the knife in Player, never does.
        items.Ids = weaponIds.Where(id => id < 8000).ToArray();
        foreach (string name in new[] { "Zombie1", "Zombie2" })
        {
            GameObject zombie = Make(null, name, typeof(Zombie), typeof(Renderer), typeof(Collider));
            // KnifeRange collects only objects with the Enemy tag.
            zombie.tag = "Enemy";
        }
        Find("Zombie1").transform.position = new Vector3(3, 0, 4);
        Find("Zombie2").transform.position = new Vector3(8, 0, 0);
        GunShop shop = Make(null, "Shop", typeof(GunShop), typeof(TweenPosition)).GetComponent<GunShop>();
        shop.TweenPosition = shop.GetComponent<TweenPosition>();
        // The shop starts at its from position, 1000 units down; to is left at zero, so
        // PlayForward puts the shop at the local origin and PlayReverse moves it back down.
        shop.TweenPosition.from = new Vector3(0, -1000, 0);
        shop.transform.localPosition = shop.TweenPosition.from;
        // Names[i] is the label for Ids[i], and GunShop.UpdateName fills them in that order.
        shop.Ids = new[] { 1001, 2001, 3001, 4001 };
        shop.Names = shop.Ids.Select(id => Add<UILabel>(shop.transform, "Name" + id)).ToArray();

        Add<CameraController>(null, "Camera").Player = player.transform;
        Find("Camera").transform.position = new Vector3(0, 10, -10);
        Wire(Add<ShowFps>(null, "Fps"), Find("Fps").transform);
        Add<Ugui_Hp>(null, "HpBar").my_Hp_3DT = Find("Zombie1").transform;
    }

    // The object at a path of names from a root, joined by /; a number stands for the child at that index.
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        // The first root whose name matches the first part is the starting point; if two roots
        // share a name, whichever Engine.Objects lists first is used.
        Transform found = Engine.Objects.FirstOrDefault(o => o.transform.parent == null && o.name == parts[0])?.transform;
        foreach (string part in parts.Skip(1))
            found = found == null ? null : int.TryParse(part, out int index) ? (index < found.childCount ? found.GetChild(index) : null) : found.Find(part);
        // Program prints this as error: no object at PATH.
        return found == null ? throw new ArgumentException("no object at " + path) : found.gameObject;
    }

    /// <summary>
    /// A null parent leaves the object a root, where Find can reach it by its name.
    /// </summary>
    private static GameObject Make(Transform parent, string name, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.parent = parent;
        return go;
    }

    private static T Add<T>(Transform parent, string name) where T : Component => Make(parent, name, typeof(T)).GetComponent<T>();

    private static AudioClip Clip(string name) => new AudioClip { name = name };

    // Fills each public field left empty, as the scene's inspector would: an object or component gets a child of the field's name,
    // a clip or sprite a blank one of that name; fields hidden from the inspector are left alone.
    private static void Wire(MonoBehaviour target, Transform parent)
    {
        // Only public instance fields are filled; properties are never touched.
        foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // Values already set, such as Player.Animator or SetUp.Home, are kept; a value-type
            // field is never null, so number and bool fields are always skipped.
            if (field.GetValue(target) != null || field.IsDefined(typeof(HideInInspectorAttribute))) continue;
            if (type == typeof(AudioClip)) field.SetValue(target, Clip(field.Name));
            else if (type == typeof(Sprite)) field.SetValue(target, new Sprite { name = field.Name });
            else if (type == typeof(GameObject)) field.SetValue(target, Make(parent, field.Name));
            else if (typeof(Component).IsAssignableFrom(type))
                field.SetValue(target, Make(parent, field.Name, type == typeof(Transform) ? Type.EmptyTypes : new[] { type }).GetComponent(type));
        }
    }
}
