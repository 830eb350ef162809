/*
 * Refreshes each hardware node, including nested sub-hardware, when Computer.Accept is given it;
 * visiting a sensor or a parameter does nothing.
 */
using OpenHardwareMonitor;
using OpenHardwareMonitor.Hardware;


namespace OHMLib
{
    class UpdateVisitor : IVisitor
    {
        public void VisitComputer(IComputer computer)
        {
            computer.Traverse(this);
        }
        public void VisitHardware(IHardware hardware)
        {
            // Update runs before the recursion, so a parent hardware node is refreshed before its
            // sub-hardware.
            hardware.Update();
            foreach (IHardware subHardware in hardware.SubHardware) subHardware.Accept(this);
        }
        public void VisitSensor(ISensor sensor) { }
        public void VisitParameter(IParameter parameter) { }
    }
}
