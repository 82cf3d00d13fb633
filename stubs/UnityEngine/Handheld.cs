// Stand-in for Unity's Handheld: a vibration prints a line.
using System;

namespace UnityEngine
{
    public class Handheld
    {
        public static void Vibrate() { Console.WriteLine("[vibrate]"); }
    }
}
