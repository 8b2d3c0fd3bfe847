/*
 * Takes a snapshot of serial port names when constructed or when UpdateCurrentState is called, and
 * compares later port lists against it. WereDeviceAdded compares only counts, while the diff
 * methods list the names that are not in the snapshot.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.IO.Ports;
namespace RALNOZA.QUATETRA
{
    public class PortDiff
    {
        List<string> originalState = new List<string>();
        public PortDiff()
        {
            UpdateCurrentState();
        }
        public void UpdateCurrentState()
        {
            originalState.Clear();
            string[] ports = SerialPort.GetPortNames();
            originalState.AddRange(ports);
        }
        public bool WereDeviceAdded()
        {
            string[] ports = SerialPort.GetPortNames();
            // A port removed while another is added leaves the count equal, so this returns false.
            if (ports.Length > originalState.Count)
                return true;
            else
                return false;
        }
        public void GetDiffFromPreviousState(ref List<string> diff)
        {
            // Any list passed in is replaced; ports that disappeared are not reported.
            diff = new List<string>();
            string[] ports = SerialPort.GetPortNames();
            foreach (string port in ports)
            {
                if (!(originalState.Contains(port)))
                    diff.Add(port);
            }
        }
        public void GetDiffFromPreviousStateInCommaDelimitedForm(out string diffPorts)
        {
            diffPorts = "";
            try
            {
                List<string> diffList = null;
                GetDiffFromPreviousState(ref diffList);
                foreach (string port in diffList)
                {
                    // Drops the first three characters, so "COM12" becomes "12"; a shorter name
                    // throws, and the empty catch keeps the partial string built so far.
                    diffPorts += port.Remove(0, 3);
                    diffPorts += ",";
                }
                if (diffPorts.Length > 0)
                {
                    // Each port appends a comma, so "COM3" and "COM12" yield "3,12".
                    if (diffPorts.LastIndexOf(',') == diffPorts.Length - 1)
                    {
                        diffPorts = diffPorts.Substring(0, diffPorts.Length - 1);
                    }
                }
            }
            catch
            {
            }
        }
    }
}
