using System;
using System.Reflection;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>Builds a script's object as its prefab would hold it: every empty GameObject field gets an inactive
    /// child with an Image (as the popups' panels have), every empty engine component field (Text, Image, Button,
    /// Canvas, AudioSource, SkeletonGraphic…) a child with that component. Fields of the game's own types are left
    /// for the test to set.</summary>
    public static class AutoWire
    {
        public static T Make<T>(bool active = true, Transform parent = null) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            // Inactive while the component is added and wired, so its Awake and OnEnable wait for
            // activation and see the fields already filled.
            go.SetActive(false);
            if (parent != null) go.transform.SetParent(parent, false);
            T c = go.AddComponent<T>();
            Wire(c);
            go.SetActive(active);
            return c;
        }

        /// <summary>A script that is there (Awake, OnEnable) but runs no Start or Update: the other scripts find it.</summary>
        public static T Inert<T>(Transform parent = null) where T : Behaviour
        {
            T c = Make<T>(true, parent);
            c.enabled = false;
            return c;
        }

        public static T Wire<T>(T c) where T : Component
        {
            // Stops at MonoBehaviour, so the engine's own fields are left alone; the null check
            // ends the walk for a component type not derived from it.
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A field already holding a live object is kept; a destroyed one tests false
                    // and is replaced like a null.
                    if (f.GetValue(c) is UnityEngine.Object o && o) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(GameObject))
                    {
                        GameObject child = Child(c, f.Name);
                        child.SetActive(false);
                        child.AddComponent<Image>();
                        f.SetValue(c, child);
                    }
                    else if (ft == typeof(Transform) || ft == typeof(RectTransform))
                    {
                        f.SetValue(c, Child(c, f.Name).transform);
                    }
                    else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && ft.Assembly != typeof(GameManage).Assembly
                        && ft != typeof(MonoBehaviour) && ft != typeof(Behaviour))
                    {
                        f.SetValue(c, Child(c, f.Name).AddComponent(ft));
                    }
                }
            }
            return c;
        }

        static GameObject Child(Component c, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(c.transform, false);
            return child;
        }

        /// <summary>The map as LoadData runs it, with what its checks open (popups, the map, the top bar).</summary>
        public static LoadData Map()
        {
            // These statics outlive a test, so they are set before LoadData reads them.
            PlayerPrefs.SetInt("FIRST_TIME_OPEN_QUEST_WEEKEND", 1);
            GameSetting.deleteTutorialMap = GameSetting.hasPromo = false;
            SupportEndless.isTutorial = TutorialMap.isTutorialMap = LoadData.fromUgrade = false;
            LoadData.levelScroll = 0;
            HeartAnimationControl.isHeartAnimation = false;
            GameData.gameState = GameState.START;
            var map = Make<LoadData>(active: false);
            // Fifteen level buttons, each with three stars and a Button, in place before the map
            // is activated below.
            map.Drag_Level = new DragSelectLevel[15];
            for (int i = 0; i < 15; i++)
            {
                map.Drag_Level[i] = Make<DragSelectLevel>(active: false, parent: map.transform);
                map.Drag_Level[i].star = new[] { new GameObject(), new GameObject(), new GameObject() };
                map.Drag_Level[i].gameObject.AddComponent<Button>();
            }
            map.iconLevel = new Sprite[3];
            Make<CanvasPopupMap>();
            Inert<MapController>();
            Inert<TopBarMap>();
            map.gameObject.SetActive(true);
            return map;
        }

        /// <summary>The scene's canvas, which popups are put under.</summary>
        public static GameObject Canvas()
        {
            // Reused when present, so a test's popups share one Canvas.
            return GameObject.Find("Canvas") ?? new GameObject("Canvas");
        }

        /// <summary>A popup the game opened from a prefab path ending in this name.</summary>
        public static GameObject Popup(string name)
        {
            // Unity names an instance after its source plus "(Clone)"; this path finds only direct
            // children of Canvas.
            return GameObject.Find("Canvas/" + name + "(Clone)");
        }
    }
}
