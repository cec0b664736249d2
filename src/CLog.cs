/*
 * Static wrappers over Unity's Debug logging at info, error and warning levels; each overload
 * taking an object puts that object's runtime type name in square brackets before the message.
 */
using UnityEngine;

public class CLog
{
	private const bool DEBUG = true;

	/***
	 * Log level info
	 */
	public static void Log(string message)
	{
		Debug.Log(message);
	}

	public static void Log(object obj, string message)
	{
		// For example, a LogScreen instance with message "ready" logs "[LogScreen] ready".
		Debug.Log("[" + obj.GetType().Name + "] " + message);
	}
	
	/***
	 * Log level error
	 */
	public static void Err(string message)
	{
		Debug.LogError(message);
	}
	
	public static void Err(object obj, string message)
	{
		Debug.LogError("[" + obj.GetType().Name + "] " + message);
	}
	
	/***
	 * Log level warning
	 */
	public static void Warn(string message)
	{
		Debug.LogWarning(message);
	}
	
	public static void Warn(object obj, string message)
	{
		Debug.LogWarning("[" + obj.GetType().Name + "] " + message);
	}
}
