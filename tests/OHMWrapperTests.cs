/*
 * Tests OHMWrapper against fake hwmon sensor chips written as plain files into a per-test
 * temporary folder. The constructor, which xUnit runs for each test, points HWMON_PATH and
 * XDG_CONFIG_HOME at that folder, so the hardware stub reads these chips and the wrapper's report
 * is looked for there. Each test builds chips with Chip, calls InitOHMLib, then checks getter
 * results in whole degrees Celsius or RPM.
 */
using System;
using System.IO;
using OHMLib;
using Xunit;

public class OHMWrapperTests
{
    /// <summary>
    /// A random name; the folder exists only once Chip creates it.
    /// </summary>
    private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private readonly OHMWrapper ohm = new OHMWrapper();

    public OHMWrapperTests()
    {
        Environment.SetEnvironmentVariable("HWMON_PATH", root);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", root);
    }

    // Files are given as "temp1_input=48000".
    private void Chip(string name, params string[] files)
    {
        Directory.CreateDirectory(Path.Combine(root, name));
        foreach (string file in files)
            File.WriteAllText(Path.Combine(root, name, file.Split('=')[0]), file.Split('=')[1]);
        File.WriteAllText(Path.Combine(root, name, "name"), name);
    }

    [Fact]
    public void GettersFindReadingsNvidiaBeforeAmd()
    {
        Chip("coretemp", "temp1_input=48000");
        Chip("nct6775", "temp1_input=35000", "fan1_input=1200");
        Chip("amdgpu", "temp1_input=60000");
        Chip("nouveau", "temp1_input=55000");
        Assert.Equal(1, ohm.InitOHMLib());
        // Folders are listed in path order, so amdgpu comes before nouveau; the expected 55 shows
        // the wrapper asks for Nvidia first.
        Assert.Equal(new[] { 48, 35, 55, 1200 },
            new[] { ohm.GetCpuTemperature(), ohm.GetMbdTemperature(), ohm.GetGpuTemperature(), ohm.GetFanSpeed() });
        Assert.Equal(1, ohm.ExitOHMLib());
    }

    [Fact]
    public void ReadingsOutOfRangeArePassedOver()
    {
        Chip("k10temp", "temp1_input=105000", "temp2_input=48000");
        Chip("it87", "temp1_input=15000", "fan1_input=0", "fan2_input=900");
        ohm.InitOHMLib();
        // The readings 105 and 0 lose to later ones, so the wrapper's ranges must exclude them
        // while admitting 15 and 900.
        Assert.Equal(new[] { 48, 15, 900 }, new[] { ohm.GetCpuTemperature(), ohm.GetMbdTemperature(), ohm.GetFanSpeed() });
    }

    [Fact]
    public void AmdWithoutNvidiaAndMissingHardwareGivesZero()
    {
        Chip("radeon", "temp1_input=60000");
        ohm.InitOHMLib();
        Assert.Equal(new[] { 60, 0 }, new[] { ohm.GetGpuTemperature(), ohm.GetCpuTemperature() });
    }

    [Fact]
    public void GettersSeeChangedReadings()
    {
        Chip("coretemp", "temp1_input=40000");
        ohm.InitOHMLib();
        // Overwrites the reading after InitOHMLib, so the getter must read fresh values to return
        // 62.
        Chip("coretemp", "temp1_input=62000");
        Assert.Equal(62, ohm.GetCpuTemperature());
    }

    [Fact]
    public void ReportOnlyIntoExistingFolder()
    {
        Chip("coretemp", "temp1_input=40000");
        ohm.InitOHMLib();
        string folder = Path.Combine(root, "LanriTro");
        ohm.GetReport();
        Assert.False(Directory.Exists(folder));
        Directory.CreateDirectory(folder);
        ohm.GetReport();
        Assert.Contains("temp1_input Temperature 40", File.ReadAllText(Path.Combine(folder, "aschom.txt")));
    }
}
