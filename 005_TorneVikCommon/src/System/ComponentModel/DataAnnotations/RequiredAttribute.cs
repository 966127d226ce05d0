using System;

namespace System.ComponentModel.DataAnnotations
{
    /// <summary>
    /// Require field not to be null
    /// </summary>
    public class RequiredAttribute : Attribute
    {
        /// <summary>
        /// Required attribute
        /// </summary>
        public RequiredAttribute()
        {
        }
    }

    /// <summary>
    /// Marks a field as limited to a range of values
    /// </summary>
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The error message for the attribute
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Range attribute; the given bounds are not stored
        /// </summary>
        public RangeAttribute(int x, int y)
        {
        }
    }
}
