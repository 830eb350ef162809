/*
 * Reads a single sensor value from a Computer: hardware of the asked type is searched in list
 * order, and each item's sensors come from the recursive Sensors helper.
 */
using System.Collections.Generic;
using System.Linq;
using OpenHardwareMonitor.Hardware;

namespace OHMLib
{
    public static class ComputerExtensions
    {
        // The first sensorType value in min..max on hardwareType or its sub-hardware; 0 when none is.
        public static int GetDeviceSensorValue(this Computer computer, HardwareType hardwareType, SensorType sensorType, int min, int max)
        {
            foreach (IHardware hardware in computer.Hardware.Where(h => h.HardwareType == hardwareType))
                foreach (ISensor sensor in Sensors(hardware))
                    if (sensor.SensorType == sensorType && sensor.Value >= min && sensor.Value <= max)
                        return (int)sensor.Value;
            return 0;
        }

        private static IEnumerable<ISensor> Sensors(IHardware hardware)
        {
            // A hardware item's own sensors come before its sub-hardware's, at any depth.
            return hardware.Sensors.Concat(hardware.SubHardware.SelectMany(Sensors));
        }
    }
}
