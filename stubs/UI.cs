// Stand-in for the engine's UI widgets (UnityEngine.UI): they keep what the scripts set on them.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        Sprite current;
        public float fillAmount = 1;
        /// <summary>
        /// False by default here, while Unity's Graphic starts with raycastTarget true.
        /// </summary>
        public bool raycastTarget;

        public Sprite sprite
        {
            get => current;
            set { current = value; Console.WriteLine($"[Image] {name}: sprite {value?.name}"); }
        }
    }

    public class Button : Behaviour
    {
        public Image image => GetComponent<Image>();
    }

    public class Text : Behaviour
    {
        string current = "";

        public string text
        {
            get => current;
            set { current = value; Console.WriteLine($"[Text] {name}: {value}"); }
        }
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}
