// Stand-in for the device vibration plug-in: no device is here, so a vibration is printed.
using UnityEngine;

public static class Vibration
{
    public static void Vibrate(long milliseconds)
    {
        Debug.Log("Vibration: " + milliseconds + " ms");
    }
}
