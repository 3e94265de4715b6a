// Stand-in for the Unity engine's UI, TextMeshPro and SceneManagement parts.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public struct ColorBlock
    {
        public Color normalColor;

        public static ColorBlock defaultColorBlock => new ColorBlock { normalColor = Color.white };
    }

    public class Button : Behaviour
    {
        public ColorBlock colors = ColorBlock.defaultColorBlock;
    }
}

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text {}

    public class TMP_Dropdown : Behaviour
    {
        public int value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The build index of each scene asked for.
        /// </summary>
        public static List<int> loaded = new List<int>();

        /// <summary>
        /// This only records the index; Unity unloads the current scene and loads the one asked
        /// for.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => loaded.Add(sceneBuildIndex);
    }
}
