// Replacement for the HIDevices DLL (USB HID access) that MiriTra's Comms was written against.
// It keeps only the members Comms calls and hands the real work on to the HidSharp package.
using System;
using System.Collections.Generic;
using System.Linq;
using HidSharp;

namespace HIDevices
{
    /// <summary>
    /// One USB HID device, found by vendor id and usage, read and written one report at a time.
    /// </summary>
    public class HIDevice
    {
        private readonly HidDevice device;
        private HidStream stream;

        private HIDevice(HidDevice device)
        {
            this.device = device;
        }

        /// <summary>
        /// Lists the devices of a vendor whose report descriptor declares the given usage id.
        /// </summary>
        public static HIDevice[] Enumerate(int vendorId, int usage)
        {
            List<HIDevice> found = new List<HIDevice>();
            foreach (HidDevice dev in DeviceList.Local.GetHidDevices(vendorId))
            {
                try
                {
                    if (dev.GetReportDescriptor().DeviceItems.Any(item => item.Usages.GetAllValues().Any(u => (u & 0xFFFF) == usage)))
                        found.Add(new HIDevice(dev));
                }
                catch (Exception)
                {
                    // A device whose descriptor cannot be read is not listed.
                }
            }
            return found.ToArray();
        }

        public bool IsOpen
        {
            get { return stream != null; }
        }

        public bool Open()
        {
            HidStream opened;
            if (!device.TryOpen(out opened))
                return false;
            opened.ReadTimeout = 1;
            stream = opened;
            return true;
        }

        public void Close()
        {
            stream.Dispose();
            stream = null;
        }

        /// <summary>
        /// Sends buf as one output report with the given report id, cut or padded to the report length.
        /// </summary>
        public void Write(byte[] buf, int reportId)
        {
            byte[] report = new byte[device.GetMaxOutputReportLength()];
            report[0] = (byte)reportId;
            Array.Copy(buf, 0, report, 1, Math.Min(buf.Length, report.Length - 1));
            stream.Write(report);
        }

        /// <summary>
        /// Reads one input report, if one is waiting, into buf at offset; returns the bytes copied (0 when none came).
        /// </summary>
        public uint Read(byte[] buf, uint offset, uint count)
        {
            byte[] report = new byte[device.GetMaxInputReportLength()];
            int read;
            try
            {
                read = stream.Read(report, 0, report.Length);
            }
            catch (TimeoutException)
            {
                return 0;
            }
            // The first byte of a report is its id; the payload follows.
            int copied = (int)Math.Min((uint)Math.Max(read - 1, 0), count);
            Array.Copy(report, 1, buf, (int)offset, copied);
            return (uint)copied;
        }
    }
}
