// Stand-in for the maker's Howin logger: writes its arguments, joined by spaces, through the engine's Debug log.
using System.Linq;
using UnityEngine;

public static class HowinLog
{
    static string Join(object[] args) => args == null ? "Null" : string.Join(" ", args.Select(a => a?.ToString() ?? "Null"));
    public static void Log(params object[] args) => Debug.Log(Join(args));
    public static void Error(params object[] args) => Debug.LogError(Join(args));
    public static void Warning(object message) => Debug.LogWarning(message);
}
