/*
 * Turns one-line text commands into player input and renders the current game state as plain text
 * lines. Execute splits a command into words and picks an action by the command word plus its
 * argument count. It checks the numbers, then calls the action, which feeds Host an axis, touch,
 * click, drag, button or slider value and advances frames. Click, Drag and Slide resolve names
 * through Find, which tries an active inventory slot holding an item of that asset name before a
 * plain object name. Screen passes each active object to Describe, which sorts what it finds into
 * the object's own lines, trigger positions ("here") and state notes ("also"). Screen then adds
 * the open hideable objects and the inventory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;
using UnityStandIn;

namespace Example
{
    /// <summary>
    /// What a player does (walk, touch, wait, click, drag, press, slide) and what a player sees.
    /// Each action returns null when done, or one line saying why it did nothing (an unknown name).
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// Seconds of Host time after which Walk stops holding the axis, so an x the player cannot
        /// reach ends the loop instead of hanging it.
        /// </summary>
        const float WalkLimit = 30;
        /// <summary>
        /// Key rejects any name not listed here and replies with this list instead of pressing
        /// anything.
        /// </summary>
        static readonly string[] buttons = { "OpenItem" };

        /// <summary>
        /// Host.Find runs on every read, so a player from a newly loaded scene is found; loops
        /// re-read it because it can vanish between frames.
        /// </summary>
        public static GameObject Player => Host.Find("Player");

        /// <summary>Holds Horizontal toward x until the player is there or has passed it (30 s at most).</summary>
        public static string Walk(float x)
        {
            var player = Player;
            if (player == null) return "no player in this scene";
            // dir is -1, 0 or 1. With the player at 2 and x = 5, dir is 1 and the loop runs while
            // 5 - position > 0.075. If x equals the position, dir is 0, the product is 0 and no
            // frame is held.
            float dir = Math.Sign(x - player.transform.position.x), end = Host.Time + WalkLimit;
            // Movement follows the axis one step late, so let go one step (0.05) early.
            while (Host.Time < end && !Host.QuitRequested && (player = Player) != null
                   && (x - player.transform.position.x) * dir > 0.075f)
            {
                // The axis is set again before every frame, so it stays held for the whole walk.
                Host.SetAxis("Horizontal", dir);
                Host.Frame();
            }
            // Releasing the axis to 0 stops the player; without it the next command would start
            // with the player still moving.
            Host.SetAxis("Horizontal", 0);
            // The short run after release gives the one late movement step time to land before the
            // caller reads the screen.
            Host.Run(0.04f);
            return null;
        }

        /// <summary>Holds a touch at screen x for that many seconds.</summary>
        public static string Touch(float screenX, float seconds)
        {
            // The touch is put at mid-height because only its screen x is taken as an argument.
            Host.SetTouch(new Vector2(screenX, UnityEngine.Screen.height / 2f));
            Host.Run(seconds);
            // Lifting the touch and running one more frame lets scripts see the release before the
            // command returns.
            Host.SetTouch(null);
            Host.Frame();
            return null;
        }

        public static string Wait(float seconds)
        {
            Host.Run(seconds);
            return null;
        }

        /// <summary>Presses and releases an active object (an inventory item's name stands for its slot).</summary>
        public static string Click(string name)
        {
            // Because Find checks slots first, an item's asset name such as Code1 clicks the slot
            // holding it rather than an object of the same name.
            var target = Find(name);
            if (target == null) return "unknown name: " + name;
            Host.Click(target);
            return null;
        }

        /// <summary>Drags an object and drops it on target ("none": nowhere).</summary>
        public static string Drag(string name, string target)
        {
            var item = Find(name);
            if (item == null) return "unknown name: " + name;
            GameObject drop = null;
            // The assignment inside the condition looks up target unless it is "none", which
            // leaves drop null so the item is dropped on nothing.
            if (target != "none" && (drop = Find(target)) == null) return "unknown name: " + target;
            Host.Drag(item, drop);
            Host.Frame();
            return null;
        }

        /// <summary>Presses an input button for one frame.</summary>
        public static string Key(string button)
        {
            // The comparison is case-sensitive, so "openitem" is refused.
            if (!buttons.Contains(button)) return "unknown button: " + button + " (buttons: " + string.Join(" ", buttons) + ")";
            Host.PressButton(button);
            Host.Frame();
            return null;
        }

        public static string Slide(string name, float value)
        {
            var go = Find(name);
            // A missing object and an object without a Slider give the same reply.
            var slider = go == null ? null : go.GetComponent<Slider>();
            if (slider == null) return "unknown slider: " + name;
            // The value is written directly; the frame afterward lets scripts that read the slider
            // see it.
            slider.value = value;
            Host.Frame();
            return null;
        }

        /// <summary>Runs one command line; returns null, or the line saying why nothing happened.</summary>
        public static string Execute(string line)
        {
            // A null separator array splits on whitespace, and dropping empty entries makes "walk
            // 3" yield two words. A blank line yields none and returns null.
            var a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) return null;
            float f, g;
            // The key joins the command word and the argument count. "walk 3" becomes "walk/1",
            // while "walk 3 4" or "Walk 3" falls to default as unknown.
            switch (a[0] + "/" + (a.Length - 1))
            {
                case "walk/1": return Num(a[1], out f) ? Walk(f) : "not a number: " + a[1];
                // The x may be negative or off-screen; only the hold time must be zero or more.
                case "touch/2": return Num(a[1], out f) && Num(a[2], out g) && g >= 0 ? Touch(f, g) : "not numbers: " + line;
                case "wait/1": return Num(a[1], out f) && f >= 0 ? Wait(f) : "not a number: " + a[1];
                case "click/1": return Click(a[1]);
                case "drag/2": return Drag(a[1], a[2]);
                case "key/1": return Key(a[1]);
                case "slide/2": return Num(a[2], out f) ? Slide(a[1], f) : "not a number: " + a[2];
                // Quit replies null; Program checks Host.QuitRequested and prints no screen after
                // it.
                case "quit/0": Application.Quit(); return null;
                default:
                    return "unknown command: " + line
                        + " (walk X, touch X S, wait S, click NAME, drag NAME TARGET, key BUTTON, slide NAME VALUE, quit)";
            }
        }

        /// <summary>
        /// Invariant culture makes "3.5" parse the same everywhere. NaN and infinity are refused
        /// even though TryParse accepts text for them.
        /// </summary>
        static bool Num(string s, out float v) =>
            float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) && !float.IsNaN(v) && !float.IsInfinity(v);

        /// <summary>An active object by name; an inventory item's asset name (Code1, diray…) finds its slot.</summary>
        static GameObject Find(string name)
        {
            // The first active slot whose item name matches wins. With no matching slot the name
            // falls through to Host.Find.
            foreach (var go in Host.Objects)
            {
                if (!go.activeInHierarchy) continue;
                var slot = go.GetComponent<Slot>();
                if (slot != null && slot.item != null && slot.item.name == name) return go;
            }
            return Host.Find(name);
        }

        /// <summary>
        /// Invariant formatting keeps decimal points in every screen line regardless of the
        /// machine's culture.
        /// </summary>
        static string F(string format, params object[] args) => string.Format(CultureInfo.InvariantCulture, format, args);

        /// <summary>The screen in plain lines.</summary>
        public static string Screen()
        {
            // Sections are written in this order: header, per-object lines, open, inventory, here,
            // also.
            var sb = new StringBuilder();
            Header(sb);
            var here = new List<KeyValuePair<float, string>>();
            var state = new List<string>();
            foreach (var go in Host.Objects)
                if (go.activeInHierarchy) Describe(go, sb, here, state);

            // Hideable outlives scenes. Entries whose objects were destroyed compare equal to null
            // under Unity's == and are pruned before they are read.
            Scenes.Hideable.RemoveAll(go => go == null);
            var open = Scenes.Hideable.Where(go => go.activeInHierarchy).Select(go =>
            {
                var image = go.GetComponent<Image>();
                // A fading panel shows its alpha. FinishPanel, built with a transparent color,
                // reads "FinishPanel (alpha 0)".
                return image != null && image.color.a < 1 ? F("{0} (alpha {1:0.##})", go.name, image.color.a) : go.name;
            });
            sb.AppendLine("open: " + string.Join(", ", open));
            Inventory(sb);
            if (here.Count > 0)
                sb.AppendLine("here: " + string.Join(", ", here.OrderBy(h => h.Key).Select(h => F("{0} {1:0.##}", h.Value, h.Key))));
            if (state.Count > 0) sb.AppendLine("also: " + string.Join(", ", state));
            return sb.ToString();
        }

        // Scene, day or night, effects, time; the player's position, facing and flashlight.
        static void Header(StringBuilder sb)
        {
            sb.Append("== scene ").Append(Host.ActiveScene);
            var lm = LightManager.lm;
            if (lm != null && lm.gloabalLight != null)
            {
                float light = lm.gloabalLight.intensity;
                // Intensity 0.5 or more counts as day; the starting intensity of 1 prints "day
                // (light 1)".
                sb.Append(F(" | {0} (light {1:0.##})", light >= 0.5f ? "day" : "night", light));
            }
            var pm = PostManager.pm;
            if (pm != null && pm.fg != null)
            {
                var on = new[] { pm.ca.active ? "chromatic" : null, pm.fg.active ? "grain" : null, pm.bl.active ? "bloom" : null }
                    .Where(e => e != null).ToList();
                // Active effects are joined with "+" in a fixed order, e.g. "grain+bloom", or
                // "off" when none is active.
                sb.Append(" | effects ").Append(on.Count > 0 ? string.Join("+", on) : "off");
            }
            if (Time.timeScale == 0) sb.Append(" | paused");
            sb.AppendLine(F(" | time {0:0.00}", Host.Time));

            var player = Player;
            if (player == null) return;
            var pos = player.transform.position;
            // A negative x scale means the sprite is mirrored, reported as facing left.
            sb.Append(F("player x {0:0.00} y {1:0.00} facing {2}", pos.x, pos.y, player.transform.localScale.x < 0 ? "left" : "right"));
            var anim = player.GetComponentInChildren<Animator>();
            if (anim != null) sb.Append(F(" | XVelocity {0:0.##}", anim.GetFloat("XVelocity")));
            var flash = player.GetComponent<FlashLight>();
            if (flash != null && flash.flashLight != null)
                sb.Append(F(" | flashlight {0} power {1:0.0}", flash.flashLight.enabled ? "on" : "off", flash.flashPower));
            sb.AppendLine();
        }

        // What one active object shows: its text, sprite, slider or toggle (own lines); its trigger (here);
        // sound, lamp, camera, bar, unusable button (state).
        static void Describe(GameObject go, StringBuilder sb, List<KeyValuePair<float, string>> here, List<string> state)
        {
            string name = go.name;
            var text = go.GetComponent<TextMeshProUGUI>();
            // Carriage returns are dropped before newlines become " / ", so "\r\n" gives one
            // separator and each text stays on one screen line.
            if (text != null && !string.IsNullOrEmpty(text.text))
                sb.AppendLine(name + ": " + text.text.Replace("\r", "").Replace("\n", " / "));
            var slot = go.GetComponent<Slot>();
            var sprite = SpriteOf(go);
            // Slots get no sprite line; their items are reported by the holds line below or by
            // Inventory.
            if (sprite != null && slot == null) sb.AppendLine(name + ": [" + sprite.name + "]");
            var holder = go.transform.parent;
            // Slots under Items are already listed by Inventory, so only a slot elsewhere is
            // reported, as held by its parent.
            if (slot != null && slot.item != null && holder != null && holder.gameObject.name != "Items")
                sb.AppendLine(holder.gameObject.name + " holds " + slot.item.name + "(" + slot.item.itemName + ")");
            var slider = go.GetComponent<Slider>();
            var mixer = go.GetComponent<ValueSlider>();
            float master = 0;
            if (slider != null)
                sb.AppendLine(F("{0}: {1:0.##}{2}", name, slider.value, mixer != null && mixer.audioMixer != null
                    && mixer.audioMixer.GetFloat("Master", out master) ? F(" (mixer Master {0:0.##})", master) : ""));
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null) sb.AppendLine(name + ": " + (toggle.isOn ? "on" : "off"));

            var box = go.GetComponent<BoxCollider2D>();
            // Only trigger colliders count, keyed by world x for the sorted "here" line.
            if (box != null && box.isTrigger) here.Add(new KeyValuePair<float, string>(go.transform.position.x, name));

            var button = go.GetComponent<Button>();
            if (button != null && !button.interactable) state.Add(name + " not usable");
            var mask = go.GetComponent<Mask>();
            // The mask's height is shown as a share of BarHeight; a height of 50 prints "PowerMask
            // 50%".
            if (mask != null) state.Add(F("{0} {1:0}%", name, go.GetComponent<RectTransform>().rect.height / Scenes.BarHeight * 100));
            foreach (var source in go.GetComponents<AudioSource>())
                if (source.isPlaying && source.clip != null) state.Add("sound " + source.clip.name);
            var ps = go.GetComponent<ParticleSystem>();
            if (ps != null && ps.isPlaying) state.Add(name + " running");
            var lamp = go.GetComponent<Light2D>();
            // Lights under the flashlight or the light manager are left out because Header already
            // reports them.
            if (lamp != null && go.GetComponentInParent<FlashLight>() == null && go.GetComponentInParent<LightManager>() == null)
                state.Add(name + (lamp.enabled ? " lit" : " dark"));
            var cam = go.GetComponent<CinemachineVirtualCamera>();
            if (cam != null && cam.enabled) state.Add(F("camera {0} {1}", name, cam.Priority));
        }

        // The slots under Items, and where ItemsPanel and ItemButton have slid to.
        static void Inventory(StringBuilder sb)
        {
            var items = Host.Find("Items");
            if (items == null) return;
            var names = new List<string>();
            // Only direct children of Items are read, in child order, and empty slots are skipped.
            for (int i = 0; i < items.transform.childCount; i++)
            {
                var slot = items.transform.GetChild(i).GetComponent<Slot>();
                if (slot != null && slot.item != null) names.Add(slot.item.name + "(" + slot.item.itemName + ")");
            }
            // The panel is Items' parent, which the Scenes builders make as ItemsPanel.
            var panel = items.transform.parent.GetComponent<RectTransform>();
            var itemButton = Host.Find("ItemButton");
            sb.Append(F("inventory [ItemsPanel y {0:0}", panel.anchoredPosition.y));
            if (itemButton != null) sb.Append(F(", ItemButton y {0:0}", itemButton.GetComponent<RectTransform>().anchoredPosition.y));
            sb.AppendLine("]: " + string.Join(", ", names));
        }

        /// <summary>
        /// An Image's sprite is preferred; an Image without a sprite falls through to a
        /// SpriteRenderer.
        /// </summary>
        static Sprite SpriteOf(GameObject go)
        {
            var image = go.GetComponent<Image>();
            if (image != null && image.sprite != null) return image.sprite;
            var renderer = go.GetComponent<SpriteRenderer>();
            return renderer != null ? renderer.sprite : null;
        }
    }
}
