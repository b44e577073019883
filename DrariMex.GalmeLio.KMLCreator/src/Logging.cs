/*
 * Declares the logging callback type and the three message severities.
 */
namespace DrariMex.GalmeLio.KMLCreator
{
    public delegate void LogMessageHandler(string message);

    public enum MSGTYPE
    {
        INFO = 1,
        WARNING = 2,
        ERROR = 3
    }
}
