// Stand-in for Unity's UI, events, scene manager, TextMeshPro and Cinemachine, not those packages:
// only the members that src/ and example/ call.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>The host's own: what builds the scene of that name.</summary>
        public static void Register(string sceneName, Action build) => scenes[sceneName] = build;

        public static void LoadScene(string sceneName) => Engine.sceneToLoad = scenes[sceneName];
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}

namespace Cinemachine
{
    public class CinemachineFreeLook : UnityEngine.Component
    {
        public int Priority;
    }

    public class CinemachineVirtualCamera : UnityEngine.Component
    {
        public int Priority;
    }
}
