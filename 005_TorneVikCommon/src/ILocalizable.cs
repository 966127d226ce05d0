/*
 * Produces a copy for localization; T is covariant, so the result can be treated as a base type.
 */
namespace TorneVik.Common
{
  public interface ILocalizable<out T>
  {
    T CopyForLocalization();
  }
}
