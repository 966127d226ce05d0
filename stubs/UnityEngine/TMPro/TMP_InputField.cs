// Stands in for the Unity engine's TextMesh Pro: TMP_InputField, which holds its text and tells its listeners when it changes.
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        public class SubmitEvent : UnityEvent<string>
        {
        }

        private string _text = string.Empty;

        public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; } = new SubmitEvent();

        public string text
        {
            get { return _text; }
            set
            {
                value = value ?? string.Empty;
                if (_text != value)
                {
                    _text = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
