/*
 * Log severities in increasing numeric order from Trace (0) to Fatal (5); DEBUG is an alias of
 * Debug.
 */
namespace TorneVik.Common
{
  public enum LogLevel
  {
    Trace,
    Debug,
    Info,
    Warn,
    Error,
    Fatal,
    DEBUG = Debug,
  }
}
