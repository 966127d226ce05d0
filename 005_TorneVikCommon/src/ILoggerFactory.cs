/*
 * Hands out loggers by name; the name argument defaults to null when omitted.
 */
namespace TorneVik.Common
{
  public interface ILoggerFactory
  {
    ILogger GetLogger(string name = null);
  }
}
