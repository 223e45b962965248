/*
 * Names three message severities: INFO, WARNING and ERROR.
 */
namespace Configure_Fennovik_License_Server.Utilities
{
    public enum LogMessageType
    {
        INFO,
        WARNING,
        ERROR
    }
}
