// Stand-in for the Unity engine's scene manager, event system and UI, and for TextMeshPro: what the
// scripts use of them. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>Loading removes the scene's objects and builds the scene registered under the name anew.</summary>
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string activeScene;

        /// <summary>Stand-in for the build's scene list: the build action creates the scene's objects.</summary>
        public static void Register(string name, Action build) => scenes[name] = build;

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        /// <summary>During a frame the scene loads when the frame ends.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
            if (!Engine.inFrame)
                Engine.LoadScene();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.UIElements
{
    /// <summary>LogicScript names this namespace and uses nothing in it.</summary>
    internal class Placeholder { }
}

namespace TMPro
{
    using UnityEngine;

    public enum FontStyles { Normal = 0, Bold = 1 }

    public class TMP_Text : MonoBehaviour
    {
        public string text;
        public Color color = Color.white;
        public FontStyles fontStyle;
        public float outlineWidth;
        public Color outlineColor;
        public float fontSize = 36f;
    }

    public class TextMeshProUGUI : TMP_Text { }
}
