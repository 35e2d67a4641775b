/*
 * Value type bundling one log entry's time, type, message and stack trace, all as strings.
 */
using UnityEngine;

public struct LogData
{
    public string time;
    public string type;
    public string message;
    public string stackTrace;
}
