// Stand-in for the OpenHardwareMonitor library, which no registry here serves: only the members OHMLib
// calls. It reads the Linux sensor chips under /sys/class/hwmon, or under the folder HWMON_PATH names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace OpenHardwareMonitor.Hardware
{
    /// <summary>
    /// This stub has only these four hardware types and two sensor types; the library's enums have
    /// more members.
    /// </summary>
    public enum HardwareType { Mainboard, CPU, GpuNvidia, GpuAti }

    public enum SensorType { Temperature, Fan }

    public interface IVisitor
    {
        void VisitComputer(IComputer computer);
        void VisitHardware(IHardware hardware);
    }

    public interface IComputer
    {
        void Traverse(IVisitor visitor);
    }

    public interface IHardware
    {
        HardwareType HardwareType { get; }
        ISensor[] Sensors { get; }
        IHardware[] SubHardware { get; }
        void Update();
        void Accept(IVisitor visitor);
    }

    public interface ISensor
    {
        SensorType SensorType { get; }
        float? Value { get; }
    }

    public interface IParameter { }

    public class Computer : IComputer
    {
        private readonly List<Chip> hardware = new List<Chip>();

        /// <summary>
        /// In this stub the flags are read only inside Open, whereas the library adds or removes
        /// hardware when a flag changes on an open Computer.
        /// </summary>
        public bool MainboardEnabled { get; set; }
        public bool CPUEnabled { get; set; }
        public bool GPUEnabled { get; set; }
        public IHardware[] Hardware => hardware.ToArray();

        public void Open()
        {
            string root = Environment.GetEnvironmentVariable("HWMON_PATH") ?? "/sys/class/hwmon";
            if (!Directory.Exists(root))
                return;
            foreach (string dir in Directory.GetDirectories(root).Where(d => File.Exists(d + "/name")).OrderBy(d => d))
            {
                string name = File.ReadAllText(dir + "/name").Trim();
                HardwareType type = name == "coretemp" || name == "k10temp" ? HardwareType.CPU
                    : name == "nouveau" ? HardwareType.GpuNvidia
                    : name == "amdgpu" || name == "radeon" ? HardwareType.GpuAti : HardwareType.Mainboard;
                if (type == HardwareType.CPU ? CPUEnabled : type == HardwareType.Mainboard ? MainboardEnabled : GPUEnabled)
                    hardware.Add(new Chip { Dir = dir, Name = name, HardwareType = type });
            }
            hardware.ForEach(chip => chip.Update());
        }

        public void Close() => hardware.Clear();

        public void Accept(IVisitor visitor) => visitor.VisitComputer(this);

        public void Traverse(IVisitor visitor) => hardware.ForEach(chip => chip.Accept(visitor));

        public string GetReport() => string.Concat(hardware.Select(chip => chip.HardwareType + " " + chip.Name + "\n"
            + string.Concat(chip.Sensors.Cast<Sensor>().Select(s => "  " + s.Name + " " + s.SensorType + " " + s.Value + "\n"))));
    }

    // One hwmon folder: tempN_input (millidegrees Celsius) and fanN_input (RPM) files.
    internal class Chip : IHardware
    {
        public string Dir, Name;
        public HardwareType HardwareType { get; set; }
        public ISensor[] Sensors { get; private set; }
        /// <summary>
        /// Always empty in this stub; in the library a mainboard's Super I/O chips appear here as
        /// sub-hardware.
        /// </summary>
        public IHardware[] SubHardware => new IHardware[0];

        public void Update()
        {
            Sensors = Directory.GetFiles(Dir, "*_input").Select(Path.GetFileName).OrderBy(f => f)
                .Where(f => f.StartsWith("temp") || f.StartsWith("fan"))
                .Select(f => new Sensor { Name = f, SensorType = f.StartsWith("temp") ? SensorType.Temperature : SensorType.Fan,
                    Value = float.Parse(File.ReadAllText(Dir + "/" + f)) / (f.StartsWith("temp") ? 1000 : 1) }).ToArray();
        }

        public void Accept(IVisitor visitor) => visitor.VisitHardware(this);
    }

    internal class Sensor : ISensor
    {
        public string Name;
        public SensorType SensorType { get; set; }
        public float? Value { get; set; }
    }
}
