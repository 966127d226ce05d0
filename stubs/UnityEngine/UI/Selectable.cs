// Stands in for the Unity engine: UnityEngine.UI.Selectable and the controls built on it, which hold what is set on them.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public enum Transition
        {
            None,
            ColorTint,
            SpriteSwap,
            Animation
        }

        public Transition transition { get; set; } = Transition.ColorTint;
        public bool interactable { get; set; } = true;

        public bool IsInteractable()
        {
            // This stub ignores CanvasGroups; in Unity a parent CanvasGroup that is not
            // interactable also makes this return false.
            return interactable && isActiveAndEnabled;
        }
    }

    public class Button : Selectable
    {
    }

    public class Toggle : Selectable
    {
        private bool _isOn;
        private ToggleGroup _group;

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                _group?.Toggles.Remove(this);
                _group = value;
                _group?.Toggles.Add(this);
            }
        }

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                // Setting isOn fires no event in this stub; Unity's Toggle invokes onValueChanged
                // whenever the value changes.
                _isOn = value;
                if (value && _group != null)
                {
                    foreach (var other in _group.Toggles.ToArray())
                    {
                        if (other != this)
                        {
                            other.isOn = false;
                        }
                    }
                }
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> Toggles = new List<Toggle>();
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string>
        {
        }

        public SubmitEvent onEndEdit { get; } = new SubmitEvent();

        public string text { get; set; } = string.Empty;

        public void ActivateInputField()
        {
        }
    }
}
