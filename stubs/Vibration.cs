// Stand-in for the phone's vibration plug-in: there is no device here, so it says what the phone would do.
using System;

public static class Vibration
{
    public static void Vibrate(long milliseconds)
    {
        Console.WriteLine("(the phone would vibrate for " + milliseconds + " ms)");
    }
}
