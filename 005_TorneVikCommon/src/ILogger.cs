/*
 * Minimal logger contract: ask whether a level is enabled, then log a message at that level.
 */
namespace TorneVik.Common
{
  public interface ILogger
  {
    bool IsEnabled(LogLevel level);
    void Log(LogLevel level, string message);
  }
}
