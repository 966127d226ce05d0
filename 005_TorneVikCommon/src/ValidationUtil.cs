using System.ComponentModel.DataAnnotations;

namespace TorneVik.Common
{
    /// <summary>
    /// Validates an object by its data annotations: each public property marked [Required] must
    /// not be null.
    /// </summary>
    public static class ValidationUtil
    {
        public static ValidationResult Validate(object instance)
        {
            var result = ValidationResult.Success;
            foreach (var property in instance.GetType().GetProperties())
            {
                if (property.IsDefined(typeof(RequiredAttribute), true) && property.GetIndexParameters().Length == 0 && property.GetValue(instance, null) == null)
                {
                    result.AddError(property.Name + " is required");
                }
            }
            return result;
        }
    }
}
