// Stands in for the Unity engine: the attributes that scripts put on classes and fields for the editor.
using System;

namespace UnityEngine
{
    public sealed partial class SerializeField : Attribute
    {
    }

    public partial class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public partial class TooltipAttribute : Attribute
    {
        /// <summary>
        /// These attributes only hold the arguments that scripts write. GameObject.AddComponent
        /// reads RequireComponent to add the required parts first, and no inspector ever reads the
        /// rest.
        /// </summary>
        public readonly string tooltip;

        public TooltipAttribute(string tooltip)
        {
            this.tooltip = tooltip;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public partial class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
            m_Type2 = requiredComponent3;
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed partial class ContextMenu : Attribute
    {
        public readonly string menuItem;

        public ContextMenu(string itemName)
        {
            menuItem = itemName;
        }
    }

    public sealed partial class ExecuteInEditMode : Attribute
    {
    }

    public sealed partial class DisallowMultipleComponent : Attribute
    {
    }

    public sealed partial class SelectionBase : Attribute
    {
    }

    public sealed partial class AddComponentMenu : Attribute
    {
        /// <summary>
        /// Both constructors drop the menu name and order, where Unity's AddComponentMenu keeps
        /// them as componentMenu and componentOrder.
        /// </summary>
        public AddComponentMenu(string menuName)
        {
        }

        public AddComponentMenu(string menuName, int order)
        {
        }
    }

    public sealed partial class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }

        public string fileName { get; set; }

        public int order { get; set; }
    }
}
