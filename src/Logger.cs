/*
 * Forwards messages, warnings, errors and exceptions to Unity's console only in debug builds.
 */
using System;
using UnityEngine;

public static class Logger
{

    /// <summary>
    /// This is read once, when the class is first used, so in a release build every call below is
    /// dropped.
    /// </summary>
    private static bool logging = Debug.isDebugBuild;

    public static void Log(object output)
    {
        if (logging) Debug.Log(output);
    }

    public static void Warning(object output)
    {
        if (logging) Debug.LogWarning(output);
    }

    public static void Error(object output)
    {
        if (logging) Debug.LogError(output);
    }

    public static void Exception(Exception ex)
    {
        if (logging) Debug.LogException(ex);
    }

}
