// Plays Android's part: launches MainActivity with an intent that has no extras, as the launcher
// does, and keeps the app running until Enter is pressed.
using System;
using Android.App;
using Android.Content;
using UXDivers.Norvivo.Mirimex;

class Program
{
    static void Main()
    {
        Activity.Launch(new Intent(null, typeof(MainActivity)));
        Console.WriteLine("Press Enter to quit.");
        Console.ReadLine();
    }
}
