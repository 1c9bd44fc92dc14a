// Stand-in for the Unity modules and Standard Assets that the scripts in src/ use: scene loading
// in build order, UI texts and buttons, the event system, UnityEvent, cross-platform input (handed
// on to Input) and a placeholder for the first-person controller (the host moves the player).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int pending = -1;
        static Scene active;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => Request(scenes.FindIndex(s => s.name == sceneName), sceneName);
        public static void LoadScene(int sceneBuildIndex) => Request(sceneBuildIndex, "#" + sceneBuildIndex);

        // The load itself happens at the end of the frame.
        static void Request(int index, string scene)
        {
            if (index >= 0 && index < scenes.Count)
                pending = index;
            else
                Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
        }

        internal static void Load(int index)
        {
            pending = -1;
            foreach (var g in GameObject.all.ToArray())
                if (!g.transform.parent && !g.kept)
                    Object.Destroy(g);
            scenes[index].build();
            active = new Scene { name = scenes[index].name, buildIndex = index };
            Engine.Wake();
            foreach (var behaviour in Engine.Live<MonoBehaviour>())
                Engine.Send(behaviour, "OnLevelWasLoaded", index);
            Engine.Begin();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = new Color(1, 1, 1);
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }

    public class StandaloneInputModule : Behaviour
    {
        public bool forceModuleActive;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonDown(string name) => Input.GetButtonDown(name);
    }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    // Placeholder for the player's controller: walking and looking are done by the host.
    public class FirstPersonController : MonoBehaviour { }
}
