/*
 * Validates any object instance from outside and returns a ValidationResult.
 */
namespace TorneVik.Common
{
  public interface IValidator
  {
    ValidationResult Validate(object instance);
  }
}
