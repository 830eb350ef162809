/*
 * Wraps an OpenHardwareMonitor Computer to read CPU, mainboard and GPU temperatures and a
 * mainboard fan speed as integers, and to write a text report to disk. InitOHMLib must run first,
 * because it creates the computer and updateVisitor fields that every other method uses.
 * ExitOHMLib closes the computer. Each getter refreshes all enabled hardware through the visitor
 * before it reads, so each call sees current values.
 */
using System;
using System.Text;
using OpenHardwareMonitor;
using OpenHardwareMonitor.Hardware;
using System.IO;

namespace OHMLib
{
    public class OHMWrapper
    {

        private Computer computer;
        private UpdateVisitor updateVisitor;

        /// <summary>
        /// Asks for a reading with bounds 20..70 first; if the result is below 20 (a returned 0,
        /// for example), it asks again with the wider bounds 0..200.
        /// </summary>
        public int GetCpuTemperature()
        {
            computer.Accept(updateVisitor);
            int cpuTemp = computer.GetDeviceSensorValue(HardwareType.CPU,SensorType.Temperature,20,70);
            if (cpuTemp<20)
                cpuTemp = computer.GetDeviceSensorValue(HardwareType.CPU, SensorType.Temperature, 0, 200);
            return cpuTemp;
        }

        public int GetMbdTemperature()
        {
            computer.Accept(updateVisitor);
            int motherBoardTemp = computer.GetDeviceSensorValue(HardwareType.Mainboard, SensorType.Temperature, 20, 70);
            if (motherBoardTemp < 20)
                motherBoardTemp = computer.GetDeviceSensorValue(HardwareType.Mainboard, SensorType.Temperature, 0, 200);
            return motherBoardTemp;
        }

        /// <summary>
        /// Tries the Nvidia GPU first with the same narrow-then-wide pattern. Only a result of 0 or
        /// less moves on to the ATI query, whose result, even 0, is returned as it is.
        /// </summary>
        public int GetGpuTemperature()
        {
            computer.Accept(updateVisitor);
            int gpuTemp = computer.GetDeviceSensorValue(HardwareType.GpuNvidia, SensorType.Temperature, 20, 70);
            if (gpuTemp < 20)
                gpuTemp = computer.GetDeviceSensorValue(HardwareType.GpuNvidia, SensorType.Temperature, 0, 200);
            if (gpuTemp > 0)
                return gpuTemp;

            gpuTemp = computer.GetDeviceSensorValue(HardwareType.GpuAti, SensorType.Temperature, 20, 70);
            if (gpuTemp < 20)
                gpuTemp = computer.GetDeviceSensorValue(HardwareType.GpuAti, SensorType.Temperature, 0, 200);
            return gpuTemp;
        }

        //we  only want to get a fan speed value here so a min and max of 20...6000 will be used in that the gethardware 
        //routine searches for correct hardware /sensor combination
        public int GetFanSpeed()
        {
            computer.Accept(updateVisitor);
            return computer.GetDeviceSensorValue(HardwareType.Mainboard, SensorType.Fan, 20,6000);
        }
        
        /// <summary>
        /// Builds the report before checking the folder. If the folder under the roaming
        /// application-data directory is missing, it returns without writing. Otherwise
        /// FileMode.Create overwrites any earlier file.
        /// </summary>
        public void GetReport()
        {
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string rptPath = folderPath+"\\LanriTro\\aschom.txt";
            string sData = computer.GetReport();
      
            if (!Directory.Exists(Path.GetDirectoryName(rptPath)))
                return;

            FileStream fileHandle = new FileStream(rptPath, FileMode.Create);
            // Encoding.Default depends on the runtime and machine, so the bytes written can differ
            // between systems.
            byte[] writeBuffer = Encoding.Default.GetBytes(sData);
            fileHandle.Write(writeBuffer, 0, writeBuffer.Length);
            fileHandle.Flush();
            fileHandle.Close();
    
        }
 
        /// <summary>
        /// The three groups are enabled before Open so that they are included when the computer
        /// opens; always returns 1.
        /// </summary>
        public int InitOHMLib()
        {
            computer = new Computer();
            updateVisitor = new UpdateVisitor();

            computer.MainboardEnabled = true;
            computer.CPUEnabled = true;
            computer.GPUEnabled = true;
            computer.Open();
            return 1;
        }
        /// <summary>
        /// Requires InitOHMLib to have run first, since computer is null until then; always returns
        /// 1.
        /// </summary>
        public int ExitOHMLib()
        {
            computer.Close();
            return 1;
        }
    }
}
