/*
 * Lets an object validate itself and return a ValidationResult.
 */
namespace TorneVik.Common
{
  public interface IValidatable
  {
    ValidationResult IsValid();
  }
}
