// Stand-in for the vibration plugin (Vibration): the device is not rebuilt; it counts the calls.
using System;

public class Vibration
{
    public static int Count;

    public static void Vibrate(long milliseconds)
    {
        Count++;
        Console.WriteLine("Vibrate " + milliseconds + " ms");
    }
}
