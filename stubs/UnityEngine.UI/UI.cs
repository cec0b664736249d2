// Stand-in for Unity's uGUI (UnityEngine.UI) and UnityEngine.Events: the widgets' values only, as
// the scripts set and read them. Nothing is drawn; the host clicks by calling onClick.Invoke or
// the scripts' handlers.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public enum TextAnchor { UpperLeft, MiddleCenter }

    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        /// <summary>
        /// Starts all zero, unlike uGUI, where a Graphic starts white.
        /// </summary>
        public Color color { get; set; }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        [SerializeField]
        private string m_Text = string.Empty;

        public string text { get { return m_Text; } set { m_Text = value; } }
        public Font font { get; set; }
        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField]
        private bool m_Interactable = true;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// A plain field: unlike uGUI, setting it neither clamps it to a range nor raises
        /// onValueChanged.
        /// </summary>
        public float value;
    }

    public class ScrollRect : MonoBehaviour { }

    public class LayoutElement : MonoBehaviour
    {
        public float minWidth { get; set; }
        public float minHeight { get; set; }
    }
}
