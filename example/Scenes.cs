/*
 * Builds each scene of the game in code instead of loading it from data. RegisterAll first creates
 * the shared assets: 18 items, the mixer and its groups, and the ad placement. It then gives Host
 * one builder per scene index, for Host to call when that scene loads. Each game scene starts with
 * GameCommon for the managers, player, lights, effects, audio and main canvas, then lays its own
 * triggers, pickups and doors along the floor by x. Pickups are made as prefabs paired with slot
 * objects where managers can place them. Every object hidden through Hide is recorded in Hideable,
 * which Game.Screen reads to list what is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using UnityStandIn;

namespace Example
{
    /// <summary>
    /// Makes in code what each scene of the build holds (../shared/SCENES.md): the scripts of src/ with
    /// the fields they read, blank sprites and clips. Build indexes: 0 menu, 1 parlour, 2 kitchen,
    /// 3 bedroom 1, 4 bedroom 2, 5 about, 6 settings. The floor is y = 0; x positions are in the builders.
    /// </summary>
    public static class Scenes
    {
        /// <summary>The ad placement that the reward button asks for and the ad stand-in serves.</summary>
        public const string Placement = "rewardedVideo";
        /// <summary>Full height of the progress and power bars' masks.</summary>
        public const float BarHeight = 100;

        /// <summary>The shared Item assets, indexed by itemID (0–17).</summary>
        public static Item[] Items;
        /// <summary>
        /// Made once in RegisterAll and handed to every scene's ItemManager by MainCanvas, so all
        /// scenes share one list.
        /// </summary>
        public static ItemList ItemList;
        /// <summary>
        /// Shared by the settings slider's ValueSlider; RegisterAll starts its Master float at 0.
        /// </summary>
        public static AudioMixer Mixer;
        /// <summary>
        /// Fixed order Step, Fx, Button, Environ, Door; Audio reads the groups by index 0–4, so the
        /// two must stay in step.
        /// </summary>
        static AudioMixerGroup[] groups;

        /// <summary>Objects that a builder made hidden (panels, hidden buttons, things that appear later).</summary>
        internal static readonly List<GameObject> Hideable = new List<GameObject>();

        // itemID order of DataManager.SetNumByID; names after ItemManager's fields.
        static readonly string[][] itemTexts =
        {
            new[] { "kitchenNum", "厨房钥匙", "一把厨房门的钥匙。" },
            new[] { "bedRoom1Key", "卧室一钥匙", "一把卧室门的钥匙。" },
            new[] { "creedNum", "信物", "一件信物。" },
            new[] { "bedRoom2Key", "卧室二钥匙", "一把卧室门的钥匙。" },
            new[] { "batteryNum", "电池", "手电筒的电池。" },
            new[] { "Code1", "密码一", "一张写着密码的纸片。" },
            new[] { "Code2", "密码二", "一张写着密码的纸片。" },
            new[] { "Code3", "密码三", "一张写着密码的纸片。" },
            new[] { "diary0", "日记页一", "日记的一页。" },
            new[] { "diary1", "日记页二", "日记的一页。" },
            new[] { "diary2", "日记页三", "日记的一页。" },
            new[] { "diary3", "日记页四", "日记的一页。" },
            new[] { "diray", "日记本", "一本日记。" },
            new[] { "blueJewel", "蓝宝石", "一颗蓝色的宝石。" },
            new[] { "huoChai", "火柴", "一盒火柴。" },
            new[] { "tl_1", "仪式用品一", "仪式要用的东西。" },
            new[] { "tl_2", "仪式用品二", "仪式要用的东西。" },
            new[] { "tl_3", "仪式用品三", "仪式要用的东西。" },
        };

        /// <summary>Makes the shared assets fresh, names the served ad placement and registers scenes 0–6.</summary>
        public static void RegisterAll()
        {
            // The array length follows itemTexts, giving 18 items whose index equals their itemID.
            Items = new Item[itemTexts.Length];
            for (int i = 0; i < Items.Length; i++)
            {
                var item = ScriptableObject.CreateInstance<Item>();
                // The asset name is the first column, e.g. "Code1". Game.Find matches commands
                // against it, and Screen prints it beside the second column.
                item.name = itemTexts[i][0];
                item.itemID = i;
                item.itemName = itemTexts[i][1];
                item.itemInfo = itemTexts[i][2];
                // Each item gets a blank sprite named after the item.
                item.itemImage = Spr(item.name);
                Items[i] = item;
            }
            ItemList = ScriptableObject.CreateInstance<ItemList>();
            Mixer = new AudioMixer();
            Mixer.SetFloat("Master", 0);
            // The array order is the index order that Audio relies on.
            groups = new[] { "Step", "Fx", "Button", "Environ", "Door" }
                .Select(n => new AudioMixerGroup { name = n }).ToArray();
            // The check keeps repeated calls from adding the placement twice.
            if (!Advertisement.ServedPlacements.Contains(Placement))
                Advertisement.ServedPlacements.Add(Placement);
            // Array position becomes the scene index passed to Host.RegisterScene, so reordering
            // this array renumbers the scenes.
            Action[] builders = { Menu, Parlour, Kitchen, Bedroom1, Bedroom2, About, Settings };
            for (int i = 0; i < builders.Length; i++)
                Host.RegisterScene(i, builders[i]);
        }

        // ---------------------------------------------------------------- menu scenes (0, 5, 6)

        public static void Menu()
        {
            // The menu does not go through GameCommon, so it builds its own AudiaoManager here.
            Audio();
            var menu = UI("MainMenu", null);
            var mb = menu.AddComponent<MainButton>();
            // Each entry wires the button to a MainButton method and stores the returned image
            // object in the matching MainButton field.
            mb.startImage = MenuEntry("Start", menu, mb.StartClick);
            mb.SettingImage = MenuEntry("Setting", menu, mb.SettingClick);
            mb.exitImage = MenuEntry("Exit", menu, mb.ExitClick);
            mb.aboutImage = MenuEntry("About", menu, mb.AboutClick);
            // The image's parent is StartButton, so the label sits beside StartImage under the
            // button.
            mb.startText = Label("StartText", mb.startImage.transform.parent.gameObject, "开始");
        }

        // A button NAMEButton calling click, with its image NAMEImage (the object MainButton tweens).
        static GameObject MenuEntry(string name, GameObject menu, UnityAction click)
        {
            // The button is the child of the menu and the image the child of the button, giving
            // MainMenu/StartButton/StartImage.
            var button = Btn(name + "Button", menu, click);
            return UI(name + "Image", button.gameObject);
        }

        public static void About()
        {
            // The canvas is made inline as the button's parent; the button calls Back.BackScene on
            // its own script.
            Btn<Back>("BackButton", UI("AboutCanvas", null), b => b.BackScene);
        }

        public static void Settings()
        {
            var canvas = UI("SettingsCanvas", null);
            // The slider runs from -80 to 0, and 0 equals the Master value that RegisterAll gives
            // the mixer.
            var slider = UI("VolumeSlider", canvas, typeof(Slider)).GetComponent<Slider>();
            slider.minValue = -80;
            slider.maxValue = 0;
            // ValueSlider gets the shared mixer, and Describe reads the mixer's Master float
            // beside the slider value.
            slider.gameObject.AddComponent<ValueSlider>().audioMixer = Mixer;

            var toggle = UI("GaoNengToggle", canvas, typeof(Toggle)).GetComponent<Toggle>();
            var mode = toggle.gameObject.AddComponent<GaoNengModeToggle>();
            mode.toggle = toggle;
            // The ads panel starts hidden, as every Panel does.
            mode.adsPanel = Panel("AdsPanel", canvas);
            Label("AdsText", mode.adsPanel, "高能提示：惊吓之前会提醒你。");
            Closer("CloseAdsButton", mode.adsPanel);
            // The new toggle value is discarded; every change just calls OnClick, which reads the
            // toggle it was given.
            toggle.onValueChanged.AddListener(_ => mode.OnClick());

            Btn<Back>("BackButton", canvas, b => b.BackScene);
        }

        // ---------------------------------------------------------------- game scenes (1–4)

        public static void Parlour()
        {
            // GameCommon's return values go unused here; the parlour's own objects are laid from x
            // -4.4 to 13.85.
            GameCommon();
            var pm = Make("ParlorManager", null).AddComponent<ParlorManager>();
            // Each prefab and slot pair goes to ParlorManager. Collect's number is the itemID, so
            // 5 gives the Code1 item.
            pm.code1Prefab = Collect("Code1", 5);
            pm.code1Slot = At("Code1Slot", -3.0f);
            // The pickup is configured through the callback before Pickup turns it into a prefab.
            pm.creedPrefab = Pickup<Creed>("Creed", c => c.creed = Items[2]);
            pm.creedSlot = At("CreedSlot", -4.4f);
            // Door arguments are x, doorID and itemID; this door is 2 and uses item 1, the first
            // bedroom key.
            Door("Door2", -1.6f, 2, 1);
            pm.kitchenKeyPrefab = Pickup<KeyClick>("KitchenKey", k => k.item = Items[0]);
            pm.kitchenKeySlot = At("KitchenKeySlot", 1.0f);

            var box = Trigger<BoxCipther>("BoxCipther", 2.4f);
            box.boxSprite1 = Spr("boxClosed");
            box.boxSprite2 = Spr("boxOpen");
            // The box shows its closed sprite until its script swaps in boxSprite2.
            box.gameObject.AddComponent<SpriteRenderer>().sprite = box.boxSprite1;
            // The same hidden slot object is given to both the manager and the box.
            pm.key2Slot = box.key2Slot = Hide(At("Key2Slot", 3.8f));
            pm.key2Prefab = Pickup<KeyClick>("Key2", k => k.item = Items[1]);

            // The true flag sets cancelShowInItem. The doll pickups carry the diary-page items
            // 8–11, so this one carries item 10.
            pm.Doll2Prefab = Collect("Doll2", 10, true);
            pm.Doll2Slot = At("Doll2Slot", 5.2f);
            Picture("Newspaper", 6.6f, 1, "一张旧报纸。");

            var door4 = Door("Door4", 8.2f, 4, 0);
            // Door4 is marked as a cipher door both by flag and by the "CipherDoor" tag.
            door4.isCipher = true;
            door4.gameObject.tag = "CipherDoor";

            Trigger<GaoNeng>("GaoNeng0", 9.0f).type = 0;
            var tv = Trigger<Tv>("Tv", 9.6f);
            tv.audioSource = Sound(tv.gameObject, "tvSound");
            tv.screen = Hide(Make("TvScreen", tv.gameObject));
            // The scare trigger shares the TV's x. Its two hidden children sit under the TV, and
            // its gb is the TV's own screen object.
            var scare = Trigger<ScreenEvent>("ScreenEvent", 9.6f);
            scare.audioS = Sound(scare.gameObject, "tvSnow");
            scare.screenEvent = Hide(Make("TvScare", tv.gameObject));
            scare.screenXuehua = Hide(Make("TvSnow", tv.gameObject));
            scare.gb = tv.screen;

            Trigger<Draw1>("Draw1", 11.0f);
            // The lamp is under neither a FlashLight nor a LightManager, so Screen reports it as
            // "TaiDeng lit" or "TaiDeng dark".
            At("TaiDeng", 11.7f, null, typeof(Light2D), typeof(TaiDeng));
            pm.tl_Prefab = Collect("TL1", 15);
            pm.tl_1Slot = At("TL1Slot", 12.4f);
            Door("Door0", 13.85f, 0, 0);
        }

        public static void Kitchen()
        {
            // The kitchen runs from its door at 4.4 leftward through the toilet to -16.2.
            GameCommon();
            var km = Make("KitchenManager", null).AddComponent<KitchenManager>();
            Door("Door1", 4.4f, 1, 0);
            Lid("Refrigerator", 3.0f, Refrigerator.Interaction.refrigerator);
            var garbage = Trigger<Garbage>("Garbage", 1.6f);
            garbage.texts = new[] { "只有一些垃圾。", "一个空瓶子。" };
            var note = Trigger<ShowCreed>("Creed3", -1.0f);
            note.text = "一张纸条。";
            note.collectText = "拾取";
            // The note starts hidden, and the garbage script holds it as creed3.
            garbage.creed3 = Hide(note.gameObject);

            km.code2Prefab = Collect("Code2", 6);
            km.code2Slot = At("Code2Slot", -2.4f);
            km.dollPrefab = Collect("Doll", 8, true);
            km.dollSlot = At("DollSlot", -3.8f);
            km.doll3Prefab = Collect("Doll3", 11, true);
            km.doll3Slot = At("Doll3Slot", -5.2f);
            km.huoChaiPrefab = Collect("HuoChai", 14);
            km.huoChaiSlot = At("HuoChaiSlot", -6.6f);
            km.tl_2Prefab = Collect("TL2", 16);
            km.tl_2Slot = At("TL2Slot", -8.0f);
            km.tl_3Prefab = Collect("TL3", 17);
            km.tl_3Slot = At("TL3Slot", -9.4f);

            // The passage at the kitchen's end; the toilet lies to its left.
            var passage = Trigger<ToiletCollider>("ToiletCollider", -11.0f);
            // Both positions lie on either side of the passage at -11: the kitchen side at -10.2
            // and the toilet side at -12.
            passage.kitchenPostion = new Vector2(-10.2f, 0);
            passage.toiletPostion = new Vector2(-12.0f, 0);
            // Both cameras have priority 10, but only the kitchen one starts enabled; Screen lists
            // enabled cameras with their priority.
            passage.cm1 = Cam("KitchenCamera", 10, true);
            passage.cm2 = Cam("ToiletCamera", 10, false);

            Trigger<GaoNeng>("GaoNeng1", -12.0f).type = 1;
            var hand = Trigger<HandEvent>("HandEvent", -12.8f);
            // The hand camera is enabled from the start at the lower priority 8.
            hand.cinemachine = Cam("HandCamera", 8, true);
            // This is the only CinemachineBrain these builders make, so only the kitchen has a
            // MainCamera object.
            hand.brain = Make("MainCamera", null).AddComponent<CinemachineBrain>();
            hand.toilet2 = Hide(Make("Toilet2", hand.gameObject));
            hand.hand = Hide(Make("Hand", hand.gameObject));
            Lid("ToiletLid", -13.4f, Refrigerator.Interaction.toilet);
            var shower = Trigger<ShowerContorll>("Shower", -14.8f);
            // The particle system makes Screen report "Shower running" while it plays.
            shower.ps = shower.gameObject.AddComponent<ParticleSystem>();
            shower.audioSource = Sound(shower.gameObject, "shower");
            Picture("ToiletNote", -16.2f, 2, "一张字条。");
        }

        public static void Bedroom1()
        {
            // The player is kept to set the bed positions on its movement script; the scene canvas
            // is unused.
            var (player, _) = GameCommon();
            var bm = Make("Bedroom1Manager", null).AddComponent<Bedroom1Manager>();
            Trigger<Bed1>("Bed1", -2.8f);
            var move = player.GetComponent<TalnetiaMovement>();
            // The bed position matches the Bed1 trigger's x and is raised 0.5; waking puts the
            // player back on the floor at -2.5.
            move.bedPosition = new Vector2(-2.8f, 0.5f);
            move.wakePosition = new Vector2(-2.5f, 0);
            // Item 12 is the item named "diray", so the command name for this pickup's item is
            // diray.
            bm.dirayPrefab = Collect("Diary", 12);
            bm.diraySlot = At("DiarySlot", -1.2f);
            bm.code3Prefab = Collect("Code3", 7);
            bm.code3Slot = At("Code3Slot", 1.44f);
            var table = Trigger<TableController>("TableController", 2.84f);
            // The drawer starts hidden as a child of the table.
            table.drawer = Hide(Make("Drawer", table.gameObject));
            Door("Door3", 4.24f, 3, 0);
        }

        public static void Bedroom2()
        {
            // The scene canvas from GameCommon parents the strong box and shelf panels.
            var (_, sceneCanvas) = GameCommon();
            var bm = Make("Bedroom2Manager", null).AddComponent<Bedroom2Manager>();
            bm.Doll1Prefab = Collect("Doll1", 9, true);
            bm.Doll1Slot = At("Doll1Slot", -5.45f);
            bm.batteryPrefab = Collect("Battery", 4);
            bm.batterySlot = At("BatterySlot", -4.05f);
            Door("Door5", -2.65f, 5, 0);
            // Picture builds a live trigger at x 0, and Host.Prefab takes that object as a prefab
            // the way Pickup does.
            bm.creed5prefab = Host.Prefab(Picture("Creed5", 0, 3, "一张照片。").gameObject);
            bm.creed5Slot = At("Creed5Slot", -1.25f);

            var box = Trigger<StrongBox>("StrongBox", 1.0f);
            // The box gets a SpriteRenderer with no sprite; openSprite is held ready for the
            // script.
            box.gameObject.AddComponent<SpriteRenderer>();
            box.openSprite = Spr("strongBoxOpen");
            box.jewelSlot = At("JewelSlot", 2.4f);
            box.jewelPrefab = Collect("Jewel", 13);
            box.StrongBoxPanel = Panel("StrongBoxPanel", sceneCanvas);
            var dial = box.StrongBoxPanel.AddComponent<StrongBoxPanel>();
            dial.strongBox = box;
            // Four dial buttons are made, each with its index 0–3 in whichBut, a link to the panel
            // and a digit label starting at "0".
            for (int i = 0; i < 4; i++)
            {
                var digit = Btn<SrrongBoxButton>("StrongBoxButton" + i, box.StrongBoxPanel, b => b.ClickCode);
                digit.whichBut = i;
                digit.panel = dial;
                Label("StrongBoxDigit" + i, digit.gameObject, "0");
            }
            Closer("CloseStrongBoxButton", box.StrongBoxPanel);

            // The shelf moves 2 to the right when the jewel is in; the secret door is behind it.
            var shelf = Trigger<BlueJewelSlot>("BookShelf", 4.0f);
            // One object serves as the shelf both for its own script and for Bedroom2Manager.
            shelf.bookshelf = bm.bookShelf = shelf.gameObject;
            shelf.bed2M = bm;
            bm.jewelSlot = Make("ShelfJewelSlot", shelf.gameObject);
            bm.jewelPrefab = Host.Prefab(Make("ShelfJewel", null));
            // The slot panel is hidden like any Panel and sized 100 by 100.
            shelf.SlotPanel = Panel("SlotPanel", sceneCanvas, typeof(SlotPanel));
            shelf.SlotPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
            bm.jewelSlotUI = UI("JewelSlotUI", shelf.SlotPanel);
            // JewelUI is built without a parent and then taken as a prefab.
            bm.jewelPrefabUI = Host.Prefab(UI("JewelUI", null));
            Closer("CloseSlotPanelButton", shelf.SlotPanel);

            // Priority 9 and enabled; both secret doors share this camera.
            var cam = Cam("SecretCamera", 9, true);
            // The near door at x 5 starts hidden, while the far door at 28.6 is visible from the
            // start.
            bm.secretDoor0 = Hide(Passage("SecretDoor0", 5.0f, SecretDoor.DoorType.door0, cam));
            Passage("SecretDoor1", 28.6f, SecretDoor.DoorType.door1, cam);
            var table = Trigger<TLTable>("TLTable", 32.8f);
            // The candles stand 1.4 to each side of the table at 32.8, and each returns its hidden
            // flame object.
            table.candle1 = Candle("Candle1", 31.4f);
            table.candle2 = Candle("Candle2", 34.2f);
            table.tl = Hide(Make("TLOffering", table.gameObject));
        }

        // ---------------------------------------------------------------- common part of scenes 1–4

        /// <summary>DataManager, Player, the other managers, Canvas and SceneCanvas, in SCENES.md's order.</summary>
        static (GameObject player, GameObject sceneCanvas) GameCommon()
        {
            // DataManager is made first of the common objects.
            Make("DataManager", null, typeof(DataManager));
            // The player before GameManager: FlashLight.Start reads the saved power before a night turns it on.
            var player = At("Player", 0, null, typeof(Rigidbody2D), typeof(BoxCollider2D),
                typeof(TalnetiaMovement), typeof(FlashLight));
            // The tag is set right after creation, so any later lookup by tag can find the player.
            player.tag = "Player";
            // The player's collider is 0.3 wide and 1.6 high, unlike the 1 by 2 triggers.
            player.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 1.6f);
            var flash = player.GetComponent<FlashLight>();
            flash.flashLight = Make("Flashlight", player).AddComponent<Light2D>();
            // Both lights are children of the player, so Describe leaves them out of its lamp
            // notes.
            flash.flashLightP = Make("PlayerLight", player).AddComponent<Light2D>();
            Make("PlayerSprite", player, typeof(Animator), typeof(TalnetiaAnimation));
            // The impulse source sits on the same object as GameManager.
            var gm = Make("GameManager", null, typeof(CinemachineImpulseSource)).AddComponent<GameManager>();
            // The nightmare is placed at x 1.7 with its sprite, then taken as GameManager's
            // prefab.
            var nightmare = At("Nightmare", 1.7f, null, typeof(SpriteRenderer), typeof(Nightmare));
            nightmare.GetComponent<SpriteRenderer>().sprite = Spr("nightmare");
            gm.nightmarePrefab = Host.Prefab(nightmare);

            var lm = Make("LightManager", null).AddComponent<LightManager>();
            lm.gloabalLight = Make("GlobalLight", lm.gameObject).AddComponent<Light2D>();
            // Intensity 1 makes Screen report day.
            lm.gloabalLight.intensity = 1;

            var profile = new VolumeProfile();
            profile.Add<ChromaticAberration>().active = false;   // no script turns it on
            profile.Add<FilmGrain>();
            profile.Add<Bloom>();
            // The profile goes to PostManager as camera2; Screen reads the three effects through
            // PostManager.
            Make("PostManager", null).AddComponent<PostManager>().camera2 = profile;
            Audio();
            MainCanvas();

            // SceneCanvas is made after the main Canvas and returned for the scene's own panels.
            return (player, UI("SceneCanvas", null));
        }

        static void Audio()
        {
            // Each clip is a blank asset named for its use.
            var am = Make("AudiaoManager", null).AddComponent<AudiaoManager>();
            am.step = Clip("step");
            am.handEvent = Clip("handEvent");
            am.buttonClip = Clip("button");
            am.toiletClip = Clip("toilet");
            am.flash = Clip("flash");
            am.toiletMusClip = Clip("toiletMusic");
            am.doorClip = Clip("door");
            am.refrigeratorClip = Clip("refrigerator");
            am.tvEvent = Clip("tvEvent");
            am.bgmClips = new[] { Clip("bgm1"), Clip("bgm2") };
            am.clockClip = Clip("clock");
            am.heartBeatClip = Clip("heartBeat");
            am.crashClip = Clip("crash");
            // Groups are read by index in the order RegisterAll made them.
            am.stepM = groups[0];
            am.fxM = groups[1];
            am.buttonM = groups[2];
            am.environM = groups[3];
            am.doorM = groups[4];
        }

        /// <summary>"Canvas" with UIManager and ItemManager (the copies in later scenes destroy themselves).</summary>
        static void MainCanvas()
        {
            // Every game scene builds this canvas anew through GameCommon.
            var canvas = UI("Canvas", null);
            var ui = canvas.AddComponent<UIManager>();
            var im = canvas.AddComponent<ItemManager>();

            ui.dialogPanel = Panel("DialogPanel", canvas);
            ui.dialog = Label("Dialog", ui.dialogPanel);

            // The item viewer starts hidden, with its image, name, info panel and page buttons as
            // children.
            var shower = ui.itemShower = Panel("ItemShower", canvas, typeof(ItemShower));
            ui.itemImageShower = UI("ItemImage", shower, typeof(Image));
            Label("ItemImageText", ui.itemImageShower);
            ui.itemTextShower = Label("ItemName", shower).gameObject;
            ui.itemTextShower3Panel = Panel("ItemTextPanel", shower);
            Label("ItemInfo", ui.itemTextShower3Panel);
            ui.pageButton = Panel("PageButton", shower);
            ui.nextButton = UI("NextButton", ui.pageButton, typeof(NextPage));
            ui.preButton = UI("PreButton", ui.pageButton, typeof(PrePage));
            var news = UI("NewsButton", shower, typeof(Button), typeof(News)).GetComponent<News>();
            news.texts = new[] { "一则旧新闻。" };
            news.texts2 = new[] { "字条上写着几行字。" };
            // Closing the viewer hides the shower and its text panel, then asks UIManager to close
            // the page buttons.
            Btn("CloseItemButton", shower, () =>
            {
                shower.SetActive(false);
                ui.itemTextShower3Panel.SetActive(false);
                UIManager.ClosePageButton();
            });

            // Check, collect and flash prompts are hidden panels, each carrying its own script.
            ui.checkButton = Panel("CheckButton", canvas, typeof(Check));
            Label("CheckText", ui.checkButton);
            ui.collecButton = Panel("CollectButton", canvas, typeof(CollectItem));
            Label("CollectText", ui.collecButton, "拾取");
            ui.flashButton = Panel("FlashButton", canvas, typeof(FlashClick));
            // ItemButton is made visible rather than hidden; Inventory reports its y.
            ui.itemButton = Btn("ItemButton", canvas).gameObject;

            // ItemsPanel is a plain visible UI object. Items is its child, and Inventory finds the
            // panel as Items' parent.
            ui.itemsPanel = UI("ItemsPanel", canvas);
            im.items = UI("Items", ui.itemsPanel);
            im.items.tag = "Items";
            // The slot template is built at the root with its Image wired into Slot, then taken as
            // the prefab ItemManager fills slots from.
            var slot = UI("Item", null, typeof(Image), typeof(Slot), typeof(ItemOnDrag), typeof(CanvasGroup));
            slot.GetComponent<Slot>().itemImgae = slot.GetComponent<Image>();
            im.itemPrefab = Host.Prefab(slot);
            im.itemList = ItemList;
            // Items are assigned by itemID. The diary pages 8–11 have no ItemManager field here.
            im.kitchenNum = Items[0];
            im.bedRoom1Key = Items[1];
            im.creedNum = Items[2];
            im.bedRoom2Key = Items[3];
            im.batteryNum = Items[4];
            im.Code1 = Items[5];
            im.Code2 = Items[6];
            im.Code3 = Items[7];
            im.diray = Items[12];
            im.blueJewel = Items[13];
            im.huoChai = Items[14];
            im.tl_1 = Items[15];
            im.tl_2 = Items[16];
            im.tl_3 = Items[17];

            // Both bars are hidden panels whose mask child is 20 wide and BarHeight high, which
            // Screen reports as 100%.
            ui.prograssBar = Bar("PrograssBar", "PrograssMask", canvas);
            ui.powerPrograss = Bar("PowerPrograss", "PowerMask", canvas);

            var cipher = Panel("CipherPanel", canvas, typeof(CipherPanel)).GetComponent<CipherPanel>();
            cipher._eye = Spr("eye");
            cipher._angle = Spr("angle");
            cipher._heart = Spr("heart");
            cipher._drip = Spr("drip");
            cipher._cross = Spr("cross");
            // Three cipher cells get IDs 0–2, an Image and the eye sprite as their starting
            // symbol.
            for (int i = 0; i < 3; i++)
            {
                var cell = Btn<CiptherButton>("Cipher" + i, cipher.gameObject, c => c.OnCipherClick);
                cell._CipherId = i;
                cell.cipherPanel = cipher;
                cell.spriteImage = cell.gameObject.AddComponent<Image>();
                cell.spriteImage.sprite = cipher._eye;
            }
            // The close button calls UIManager's static method directly instead of hiding the
            // panel itself.
            Btn("CloseCipherButton", cipher.gameObject, UIManager.CloseCiptherPanel);
            ui.cipherPanel = cipher.gameObject;

            ui.doorCipherPanel = Panel("DoorCipherPanel", canvas, typeof(DoorCipher));
            // The panel is tagged "DoorCipher" as well as stored on UIManager.
            ui.doorCipherPanel.tag = "DoorCipher";
            var door = ui.doorCipherPanel.GetComponent<DoorCipher>();
            door.Image1 = UI("Image1", ui.doorCipherPanel, typeof(Image));
            door.Image2 = UI("Image2", ui.doorCipherPanel, typeof(Image));
            door.Image3 = UI("Image3", ui.doorCipherPanel, typeof(Image));
            Btn("CloseDoorCipherButton", ui.doorCipherPanel, () => UIManager.SetDoorCipherPanel(false));

            ui.gameOverPanel = Panel("GameOverPanel", canvas);
            ui.diedReson = Label("DiedReson", ui.gameOverPanel).gameObject;
            Btn<GameOverButton>("RestartButton", ui.gameOverPanel, g => g.Restart);
            // The main-menu button also gets the canvas as its uim.
            Btn<MainMenuButton>("MainMenuButton", ui.gameOverPanel, m => m.MainMenu).uim = canvas;

            ui.finishPanel = Panel("FinishPanel", canvas, typeof(Image));
            // A fully transparent black, so Screen lists FinishPanel with alpha 0 whenever it is
            // open.
            ui.finishPanel.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            ui.TeachPanel = Panel("TeachPanel", canvas);
            Label("TeachText", ui.TeachPanel);
            Closer("CloseTeachButton", ui.TeachPanel);
            ui.gaoNeng = Panel("GaoNengPanel", canvas);

            // The pause and menu panels start hidden, and their buttons on the canvas only show
            // them.
            var pause = Panel("PausePanel", canvas, typeof(PausePanel));
            Btn("PauseButton", canvas, () => pause.SetActive(true));
            var menu = Panel("MenuPanel", canvas, typeof(MenuPanel));
            Btn("MenuButton", canvas, () => menu.SetActive(true));
            var ad = Btn("AdButton", menu);
            var reward = ad.gameObject.AddComponent<PlayRewardAds>();
            reward.myButton = ad;
            // The reward button asks for the same placement that RegisterAll adds to the served
            // list.
            reward.isButtery = true;
            reward.myPlacementId = Placement;
            // The thank-you panel starts hidden under the menu panel.
            reward.thankPanel = Panel("ThankPanel", menu);
            Closer("CloseMenuButton", menu);
        }

        // ---------------------------------------------------------------- small helpers

        static Sprite Spr(string name) => new Sprite { name = name };
        /// <summary>
        /// The clip is a blank asset whose name is all that Screen prints when it plays.
        /// </summary>
        static AudioClip Clip(string name) => new AudioClip { name = name };

        /// <summary>
        /// Components go straight to the GameObject constructor. A null parent leaves the object at
        /// the scene root.
        /// </summary>
        static GameObject Make(string name, GameObject parent, params Type[] components)
        {
            var go = new GameObject(name, components);
            if (parent != null) go.transform.SetParent(parent.transform);
            return go;
        }

        /// <summary>A world object standing on the floor at x.</summary>
        static GameObject At(string name, float x, GameObject parent = null, params Type[] components)
        {
            // The position is set after parenting and is a world position, so y and z are 0 under
            // any parent.
            var go = Make(name, parent, components);
            go.transform.position = new Vector3(x, 0, 0);
            return go;
        }

        /// <summary>A UI object: its transform is a RectTransform.</summary>
        static GameObject UI(string name, GameObject parent, params Type[] components) =>
            Make(name, parent, new[] { typeof(RectTransform) }.Concat(components).ToArray());

        /// <summary>
        /// The object is both deactivated and recorded, which is how Screen can list it once
        /// something shows it.
        /// </summary>
        static GameObject Hide(GameObject go)
        {
            go.SetActive(false);
            Hideable.Add(go);
            return go;
        }

        /// <summary>
        /// Every panel starts hidden.
        /// </summary>
        static GameObject Panel(string name, GameObject parent, params Type[] components) =>
            Hide(UI(name, parent, components));

        static TextMeshProUGUI Label(string name, GameObject parent, string text = "")
        {
            var label = UI(name, parent, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            label.text = text;
            return label;
        }

        /// <summary>
        /// With no click, the button is made without a listener for the caller to wire or leave
        /// empty.
        /// </summary>
        static Button Btn(string name, GameObject parent, UnityAction click = null)
        {
            var button = UI(name, parent, typeof(Button)).GetComponent<Button>();
            if (click != null) button.onClick.AddListener(click);
            return button;
        }

        /// <summary>A button with script T on it, its onClick calling the method that click picks.</summary>
        static T Btn<T>(string name, GameObject parent, Func<T, UnityAction> click) where T : Component
        {
            // The script is added before click picks its method, so the listener is bound to this
            // button's own script.
            var button = Btn(name, parent);
            var script = button.gameObject.AddComponent<T>();
            button.onClick.AddListener(click(script));
            return script;
        }

        /// <summary>
        /// The closer hides the panel it was made on.
        /// </summary>
        static Button Closer(string name, GameObject panel) => Btn(name, panel, () => panel.SetActive(false));

        static GameObject Bar(string name, string mask, GameObject canvas)
        {
            var bar = Panel(name, canvas);
            // The mask starts at full BarHeight.
            UI(mask, bar, typeof(Mask)).GetComponent<RectTransform>().sizeDelta = new Vector2(20, BarHeight);
            return bar;
        }

        /// <summary>An object at x with a trigger about 1 wide and 2 high, and script T.</summary>
        static T Trigger<T>(string name, float x) where T : Component
        {
            // Every trigger is made at floor height with a 1 by 2 box and no parent.
            var go = At(name, x, null, typeof(BoxCollider2D));
            var box = go.GetComponent<BoxCollider2D>();
            box.size = new Vector2(1, 2);
            box.isTrigger = true;
            return go.AddComponent<T>();
        }

        /// <summary>A prefab (kept out of the scene) with a trigger and script T, set up by set.</summary>
        static GameObject Pickup<T>(string name, Action<T> set) where T : Component
        {
            // The pickup is built as a trigger at x 0 and configured, then handed to Host.Prefab.
            var script = Trigger<T>(name, 0);
            set(script);
            return Host.Prefab(script.gameObject);
        }

        static GameObject Collect(string name, int itemID, bool diaryPage = false) =>
            Pickup<Collectable>(name, c =>
            {
                // The pickup's item and its shown text both come from Items[itemID]; an itemID
                // outside 0–17 throws here.
                c.item = Items[itemID];
                c.showString = Items[itemID].itemInfo;
                c.cancelShowInItem = diaryPage;
            });

        static DoorManager Door(string name, float x, int doorID, int itemID)
        {
            var door = Trigger<DoorManager>(name, x);
            door.doorID = doorID;
            door.itemID = itemID;
            return door;
        }

        /// <summary>
        /// Each picture trigger has isDelta set and a blank sprite named after the object.
        /// </summary>
        static Draw2 Picture(string name, float x, int type, string text)
        {
            var draw = Trigger<Draw2>(name, x);
            draw.type = type;
            draw.isDelta = true;
            draw.text = text;
            draw.draw2Sprite = Spr(name);
            return draw;
        }

        /// <summary>Something that opens and shuts: a fridge or the toilet lid, its open look a hidden child.</summary>
        static void Lid(string name, float x, Refrigerator.Interaction interaction)
        {
            var lid = Trigger<Refrigerator>(name, x);
            lid.interaction = interaction;
            // The open look is a hidden child named after the object plus "Open", e.g.
            // "RefrigeratorOpen".
            lid.refrigerator2 = Hide(Make(name + "Open", lid.gameObject));
        }

        static AudioSource Sound(GameObject go, string clip)
        {
            // A fresh source is added on each call, so an object can carry several; Screen lists
            // each one playing a clip.
            var source = go.AddComponent<AudioSource>();
            source.clip = Clip(clip);
            return source;
        }

        static CinemachineVirtualCamera Cam(string name, int priority, bool enabled)
        {
            var cam = Make(name, null).AddComponent<CinemachineVirtualCamera>();
            cam.Priority = priority;
            // A disabled camera is left out of Screen's camera notes.
            cam.enabled = enabled;
            return cam;
        }

        static GameObject Passage(string name, float x, SecretDoor.DoorType type, CinemachineVirtualCamera cam)
        {
            var door = Trigger<SecretDoor>(name, x);
            door.door = type;
            // Both secret doors use the same two destinations: x 30 on the secret side and x 3.6
            // in the room.
            door.secretPos = new Vector2(30, 0);
            door.room2Pos = new Vector2(3.6f, 0);
            door.virtualCamera = cam;
            return door.gameObject;
        }

        /// <summary>A candle at x; returns its flame (hidden until lit).</summary>
        static GameObject Candle(string name, float x)
        {
            var candle = Trigger<Candles>(name, x);
            // The flame is hidden and stored on the candle's script before being returned.
            return candle.candle = Hide(Make(name + "Fire", candle.gameObject));
        }
    }
}
