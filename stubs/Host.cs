// The host side of the Unity stand-in: what Unity's editor, player and input devices do for the scripts.
// The example host and the tests build scenes, run frames and press, drag and hold input through this.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    public static class Host
    {
        // Every object destroyed now (DontDestroyOnLoad ones too), builders dropped, PlayerPrefs, log, time,
        // input, Random, tweens and the ad stand-in emptied.
        public static void Reset()
        {
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            UnityEngine.Time.time = UnityEngine.Time.deltaTime = 0;
            UnityEngine.Time.timeScale = 1;
            Input.Reset();
            QuitRequested = false;
            // Unity seeds Random differently on each run, but here every Reset seeds it with 0, so
            // the same draws repeat after each reset.
            UnityEngine.Random.InitState(0);
            DG.Tweening.DOTween.Reset();
            UnityEngine.Advertisements.Advertisement.Reset();
        }

        public static void RegisterScene(int buildIndex, Action build) => Engine.builders[buildIndex] = build;
        public static void LoadScene(int buildIndex) => Engine.LoadNow(buildIndex);
        public static void Build(Action make) => Engine.Build(make);

        public static GameObject Prefab(GameObject go)
        {
            Engine.MarkPrefab(go);
            return go;
        }

        public static void Frame() => Engine.Frame();
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / Engine.FrameTime - 0.001); i > 0; i--) Engine.Frame();
        }

        // Pointer down, one frame, pointer up and click, each to the first object from target upward that handles it.
        public static void Click(GameObject target)
        {
            var data = Pointer(target);
            Execute<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            Engine.Frame();
            Execute<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            Execute<IPointerClickHandler>(target, h => h.OnPointerClick(data));
        }

        public static void Drag(GameObject item, GameObject target)
        {
            var data = Pointer(target);
            Execute<IBeginDragHandler>(item, h => h.OnBeginDrag(data));
            Execute<IDragHandler>(item, h => h.OnDrag(data));
            Engine.Frame();
            // Unlike Unity's input module, which sends OnDrop to the object under the pointer on
            // release, no drop event goes to target here; target appears only in the raycast
            // result of the event data.
            Execute<IEndDragHandler>(item, h => h.OnEndDrag(data));
        }

        static PointerEventData Pointer(GameObject over) => new PointerEventData(EventSystem.current)
        {
            position = over == null ? Vector2.zero : (Vector2)over.transform.position,
            pointerCurrentRaycast = new RaycastResult { gameObject = over },
        };

        static void Execute<T>(GameObject target, Action<T> send)
        {
            for (var t = target.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.components.OfType<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
                if (handlers.Count == 0) continue;
                foreach (var h in handlers) Engine.Guard(() => send(h));
                return;
            }
        }

        public static void SetAxis(string axis, float value) => Input.axes[axis] = value;
        public static void PressButton(string button) => Input.buttonsDown.Add(button);
        public static void SetTouch(Vector2? position) =>
            Input.touch = position is Vector2 p ? new Touch { position = p, phase = TouchPhase.Began } : (Touch?)null;

        public static IReadOnlyList<string> Log => Engine.log;
        public static IReadOnlyList<string> Errors => Engine.errors;

        public static void LoadPrefs(string path) => PlayerPrefs.Load(path);
        public static bool QuitRequested { get; internal set; }

        public static IEnumerable<GameObject> Objects => Engine.objects.Where(g => !g.destroyed).ToList();
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        public static int PendingScene => Engine.pendingScene;
        public static bool SceneJustLoaded => Engine.justLoaded;
        public static int ActiveScene => Engine.activeScene;
        public static float Time => Engine.hostTime;
    }
}
