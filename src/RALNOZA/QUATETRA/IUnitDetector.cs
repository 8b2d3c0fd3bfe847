/*
 * Declares a contract for detecting units: callers choose whether units are matched by physical
 * address or port number, and whether changes are noticed by events or a timer. They also supply
 * the expected ports, addresses and hardware id, then call Start and later Stop. Changes are
 * reported through OnChange.
 */
using System.IO.Ports;
using System.Collections.Generic;
using System.Management;

namespace RALNOZA.QUATETRA
{
    public delegate void ActivePositionsChangedGlobal(int panel, bool connected, int portno);

    public enum DetectionInstance
    {
        DETECT_INST_PHY_ADDR,
        DETECT_INST_PORT_NO
    }

    public enum DetectionEventMode
    {
        DETECT_MODE_EVENT,
        DETECT_MODE_TIMER
    }


    public interface IUnitDetector
    {

        event ActivePositionsChangedGlobal OnChange;

        /// <summary>
        /// Write-only, so the chosen instance and mode cannot be read back through this interface.
        /// </summary>
        DetectionInstance SetDetectionInstance
        {
            set;
        }

        DetectionEventMode SetEventMode
        {
            set;
        }

        List<string> PortKeyWord { get; }

        Dictionary<int, int[]> ExpectedListOfPorts
        {
            get;
            set;
        }

        Dictionary<int, string> ExpectedListOfPhysicalAddress
        {
            get;
            set;
        }

        string ExpectedHardwareId
        {
            get;
            set;
        }
        void Stop();
        void Start();

    }
}
