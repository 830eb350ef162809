/*
 * Runs the wrapper once: initializes it, prints CPU, mainboard and GPU temperatures and fan speed,
 * requests a report, then exits.
 */
using System;
using OHMLib;

class Program
{
    static void Main()
    {
        OHMWrapper ohm = new OHMWrapper();
        ohm.InitOHMLib();
        Console.WriteLine("CPU: " + ohm.GetCpuTemperature());
        Console.WriteLine("Mainboard: " + ohm.GetMbdTemperature());
        Console.WriteLine("GPU: " + ohm.GetGpuTemperature());
        Console.WriteLine("Fan: " + ohm.GetFanSpeed());
        ohm.GetReport();
        ohm.ExitOHMLib();
    }
}
