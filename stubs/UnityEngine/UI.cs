// Stand-in for UnityEngine.UI and UnityEngine.EventSystems: the widgets hold what the game sets, so
// the host can show their texts and press their buttons. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        float m_fillAmount = 1f;
        public float fillAmount { get { return m_fillAmount; } set { m_fillAmount = System.Math.Clamp(value, 0f, 1f); } }
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;

        // The OnClick call that the scene file wires to this widget: the handler, and its argument for a row of buttons.
        public Component onClickTarget;
        public string onClickHandler;
        public object onClickArgument;

        /// <summary>A press from the event system: a toggle flips, then the wired handler runs.</summary>
        public void Press()
        {
            if (this is Toggle toggle) toggle.isOn = !toggle.isOn;
            Engine.SendMessage(onClickTarget, onClickHandler, onClickArgument == null ? new object[0] : new[] { onClickArgument });
        }
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }

        public string text { get; set; } = "";
        public TouchScreenKeyboardType keyboardType { get; set; }
        public ContentType contentType { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>Set by the host while a touch lands on the UI.</summary>
        public bool pointerOverUI { get; set; }

        public bool IsPointerOverGameObject(int pointerId) { return pointerOverUI; }
    }
}
