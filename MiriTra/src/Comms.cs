/*
 * Talks to a high voltage power supply over a serial port, a TCP socket or a HID USB device, or
 * imitates one with a timer-driven simulation, and commState records which of these is active.
 * Outside simulation, the public getters and setters look up a named command in Config.commands,
 * turn their value into argument strings and call SendCommand. SendCommand frames the bytes with
 * BuildCommand, writes them, waits for a reply, and has DecodeResponse check the reply and store
 * its fields in ReceivedData. The getters then read ReceivedData by position and apply a scaling
 * factor from Config, while lastResult, the last sent and received buffers and the PacketSent and
 * PacketRecv events show how each exchange went. Config must be loaded before construction, and a
 * Connect overload, or ReadComSettings followed by Connect, must run before commands are sent.
 * Static routines open their own serial port or socket to push a firmware file line by line to a
 * bootloader and report progress through a delegate.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

using HIDevices;

namespace MiriTra
{
    /// <summary>
    /// Implements communications with high voltage power supplies
    /// </summary>
    /// <remarks>This is the main class that implements all of the communications
    /// protocols. The constructor must be initialized with XML data provided by the 
    /// user which documents the command set and the response set that the power supply
    /// understands. The supply protocols are then translated into function calls in this
    /// class.
    /// </remarks>
    public class Comms
    {

        /// <summary>
        /// Delegate class for firmware progress update event
        /// </summary>
        /// <param name="report">The structure that describes the firmware upload progress</param>
        public delegate void FirmwareProgressUpdate(FirmwareStatusReport report);

        /// <summary>
        /// Created by the serial Connect overload or by ReadComSettings. ReadComSettings sets it to
        /// null when it loads Ethernet settings, which is how the parameterless Connect tells the
        /// two saved configurations apart.
        /// </summary>
        private SerialPort port; //the serial port driver...if in use
        /// <summary>
        /// Created by the address Connect overload. Disconnect and ReadComSettings close it but
        /// keep the reference, and WriteComSettings reads its remote endpoint.
        /// </summary>
        private Socket socket;  //the socket driver...if in use
        /// <summary>
        /// Only ReadComSettings sets this and socketPort, from a saved Ethernet configuration. The
        /// parameterless Connect reconnects to them when no serial port is set.
        /// </summary>
        private IPAddress socketTarget;  //the ip address to connect to
        private Int32 socketPort; //the port to connect on
        /// <summary>
        /// Chosen by index from a fresh HID enumeration in Connect. The USB branches of
        /// SendCommand, SendRawPacket and RecvRawPacket use it while commState is CommUSB.
        /// </summary>
        private HIDevice usbPort; //the HID driver...if in use
        /// <summary>
        /// Selects the transport branch in SendCommand, SendRawPacket, RecvRawPacket and
        /// Disconnect, and makes several getters answer from the simulation fields instead. The
        /// Connect overloads that take arguments only open a link from CommDisconnected.
        /// ReadComSettings leaves CommConfigured, which SendCommand has no branch for, so a command
        /// sent in that state returns CmdErr.
        /// </summary>
        private CommState commState; //the current communication state
        /// <summary>
        /// Nearly every public method writes this as well as returning a value. Getters that return
        /// a number use their own failure value (-1 or 0), so callers read this through
        /// GetLastResult to tell a real reading from a failure.
        /// </summary>
        private CommResult lastResult; //the result of the last operation
        /// <summary>
        /// DecodeResponse fills this with one string per configured response field, keyed by the
        /// command's response descriptor, in the order the fields arrive. Getters read it by
        /// integer position, which OrderedDictionary allows, so ReceivedData[0] is the first field
        /// of the latest reply. It is cleared whenever a reply with fields is decoded, and by the
        /// simulated GetStatus.
        /// </summary>
        private OrderedDictionary ReceivedData = new OrderedDictionary(64); //parsed response data

        /// <summary>
        /// Both copies are 128 bytes, the same size as the command buffer in SendCommand. They are
        /// cleared before each transfer and filled with CopyTo, so an array longer than 128 bytes
        /// passed to SendRawPacket or RecvRawPacket makes CopyTo throw.
        /// </summary>
        private byte[] lastSentBuf = new byte[128]; //the last buffer sent
        private byte[] lastRecvBuf = new byte[128]; //the last buffer received

        /// <summary>
        /// Delegate event triggered when a packet is sent
        /// </summary>
        /// <param name="sender">The object that declared the delegate</param>
        /// <param name="e">Parameters passed with the event triggered</param>
        public delegate void PacketSentRecv(object sender, PacketEventArgs e); //delegate definition

        /// <summary>
        /// Event triggered when a packet is sent
        /// </summary>
        public event PacketSentRecv PacketSent; //the packet send event member

        /// <summary>
        /// Event triggered when a packet is received
        /// </summary>
        public event PacketSentRecv PacketRecv; //the packet recv event member

        /// <summary>
        /// Simulated temperature. Connect resets it to 25.0, each timer tick with HV on raises it,
        /// and each tick with HV off sets it back to 25.0.
        /// </summary>
        private double simTMRdbk = 25.0; //simulationvariable to hold temperature readback
        private bool simHVOn; //simulation variable to hold state of HV
        private double simKVSetpoint; //simulation variable to hold KV set
        private double simMASetpoint; //simulation variable to hold MA set
        private double simKVRdbk; //simulation variable to hold KV readback
        private double simMARdbk; //simulation variable to hold MA readback
        /// <summary>
        /// simTimer_Tick sets this when a simulated limit is crossed. SetHV and ResetFaults clear
        /// it, and GetFaults returns it in simulation.
        /// </summary>
        private byte simFaultCode = 0; //simulation variable to hold fault dode
        /// <summary>
        /// Adds small random noise to the simulated readbacks in simTimer_Tick.
        /// </summary>
        System.Random fairDiceRoll = new System.Random(); //randomizer
        /// <summary>
        /// Each simulated Connect creates and enables one of these, and Disconnect stops and
        /// disposes it. Its Tick handler is simTimer_Tick.
        /// </summary>
        private System.Windows.Forms.Timer simTimer; //timer for simulated power supply timing

        /// <summary>
        /// Comms constructor
        /// </summary>
        /// <remarks>This constructor for the comms class will verify that the configuration data
        /// was successfully loaded and will throw an exception if the configuration data is not
        /// loaded.</remarks>
        public Comms()
        {
            // Every command method indexes Config.commands and the scaling values, so construction
            // is refused until the configuration has been loaded.
            if (!Config.initialized)
            {
                throw new Exception("Config data not initialized!");
            }
        }

        /// <summary>
        /// Shows a EULA prompt based on the license file passed to the method
        /// </summary>
        /// <param name="licFile">License file to show</param>
        /// <returns>Indication that the user accepted the license</returns>
        public static bool ShowEULA(String licFile)
        {
            // The dialog decides whether the license is accepted, and its result is returned
            // unchanged.
            return EULADlg.Prompt(licFile);
        }

        /// <summary>
        /// Static method for retrieving USB devices 
        /// </summary>
        /// <remarks>Enumerates the HID devices and names them like COMx
        /// ports to recycle code.
        /// </remarks>
        /// <returns>List of available USB ports on the connected system</returns>
        public static String[] GetUSBDevices()
        {
            try
            {
                // Connect's USB branch calls Enumerate with the same two arguments and uses the
                // number after the USB prefix as an index into that array. These names therefore
                // stay valid only while the device list and its order are unchanged. Example: two
                // devices give {"USB0", "USB1"}, and Connect("USB1", ...) opens devices[1].
                HIDevice[] devices = HIDevice.Enumerate(4608, 1);
                String[] theDevices = new string[devices.Length];
                for (int i = 0; i < theDevices.Length;i++)
                {
                    theDevices[i] = "USB" + i;
                }
                return theDevices;
            }
            catch (Exception ex)
            {
                 // Any failure during enumeration, including the HID library failing to load, is
                 // shown to the user and turned into an empty list instead of an exception.
                 MessageBox.Show("Error loading HIDevice DLL:\n" + ex.Message);
                 return new string[0];
            }
        } 

        /// <summary>
        /// Overloaded method used to for configure the supply in case the configuration is
        /// not set in ComType.dat.
        /// </summary>
        /// <param name="comPort">COM port to use</param>
        /// <param name="baudRate">Baud rate</param>
        /// <param name="parity">Parity</param>
        /// <returns>Result of the operation</returns>
        public CommResult Connect(String comPort, Int32 baudRate, Parity parity = Parity.None)
        {
            // In simulation mode the port, baud rate and parity are ignored, and the simulated
            // supply is started instead.
            if (Config.isSimulation)
            {
                return Connect();
            }
            // Preset to CmdErr so that every path not reaching a successful open returns it,
            // including a call made while a link is already open.
            lastResult = CommResult.CmdErr;
            if (commState == CommState.CommDisconnected)
            {
                Console.WriteLine("Opening port: " + comPort + " at " + baudRate + " baud");
                // A name starting with usb, in any letter case, selects a HID device. Every other
                // name is handed to SerialPort as a port name.
                if (!comPort.ToLower().StartsWith("usb"))
                {// a serial port was requested
                    // A new SerialPort replaces any earlier one in the field. Only the parity
                    // argument is applied; data bits and stop bits are left at the SerialPort
                    // defaults.
                    port = new SerialPort(comPort, baudRate);
                    port.Parity = parity;
                    // An open failure is only written to the console. The IsOpen test below then
                    // turns it into CmdErr and leaves the state disconnected.
                    try
                    {
                        port.Open();
                    }
                    catch
                    {
                        Console.WriteLine("Error opening " + comPort);
                    }
                    if (port.IsOpen)
                    {
                        lastResult = CommResult.CmdGood;
                        commState = CommState.CommSerial;
                    }
                }
                else
                {//a USB port was requested
                    int deviceIndex = 0;
                    // Substring(3) takes the text after the three-letter prefix, so "USB2" gives
                    // index 2. A tail that is not a number fails TryParse, and the call returns
                    // CmdErr without touching any device.
                    if (Int32.TryParse(comPort.Substring(3), out deviceIndex))
                    {
                        // Devices are enumerated again at connect time, so a device added or
                        // removed since GetUSBDevices shifts which device an index refers to.
                        HIDevice[] devices = HIDevice.Enumerate(4608, 1);
                        // An index at or beyond the current device count leaves lastResult at
                        // CmdErr.
                        if (devices.Length > deviceIndex)
                        {
                            usbPort = devices[deviceIndex];
                            // Success depends on Open's return value. The state becomes CommUSB
                            // only when Open reports true.
                            if (usbPort.Open())
                            {
                                lastResult = CommResult.CmdGood;
                                commState = CommState.CommUSB;
                            }
                        }
                    }
                }
            }
            
            return lastResult;
        }

        /// <summary>
        /// Connects to the power supply given an IP address and port
        /// </summary>
        /// <param name="address">IP address</param>
        /// <param name="IPPort">Target port number</param>
        /// <returns>Result of the operation</returns>
        public CommResult Connect(Byte[] address, Int32 IPPort)
        {
            if (Config.isSimulation)
            {
                return Connect();
            }
            lastResult = CommResult.CmdErr;
            if (commState == CommState.CommDisconnected)
            {
                
                // Creates a stream socket over IPv4. NoDelay turns off Nagle coalescing, so each
                // short command frame is sent at once instead of being held back and merged with
                // later data.
                socket = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.IP);
                socket.NoDelay = true;
                try
                {
                    // A failed connect is logged and swallowed. The Connected test below then
                    // leaves the result at CmdErr and the state disconnected.
                    socket.Connect(new IPAddress(address), IPPort);
                }
                catch (SocketException ex)
                {
                    Logger.Write(Logger.Levels.log_error, "ERROR: Socket terminated on connect with: " + ex.Message);
                }
                if (socket.Connected)
                {
                    lastResult = CommResult.CmdGood;
                    commState = CommState.CommEthernet;
                }
            }  
            return lastResult;
        }

        /// <summary>
        /// Simple connect method that should be used when the ComType.dat file is
        /// used to configure the system
        /// </summary>
        /// <returns>Result of the operation</returns>
        public CommResult Connect()
        {
            if (Config.isSimulation)
            {
                // Each simulated connect starts the supply from zero setpoints and readbacks, HV
                // off and a temperature of 25.0. simFaultCode is not reset here.
                simKVSetpoint = 0.0;
                simKVRdbk = 0.0;
                simMASetpoint = 0.0;
                simMARdbk = 0.0;
                simTMRdbk = 25.0;
                simHVOn = false;
                // Each simulated connect makes a new 100 ms timer, after stopping the one from a
                // connect that was not disconnected. The WinForms timer ticks on the UI message
                // loop, so it needs one running.
                if (commState == CommState.CommSimulation)
                    Disconnect();
                simTimer = new System.Windows.Forms.Timer();
                simTimer.Interval = 100;
                simTimer.Tick += new EventHandler(simTimer_Tick);
                simTimer.Enabled = true;
                commState = CommState.CommSimulation;
                lastResult = CommResult.CmdGood;
            }
            else if (port != null)
            {
                try
                {
                    // SerialPort.Open throws when the port is already open or is unavailable, and
                    // the catch turns either case into CmdErr.
                    port.Open();
                    if (port.IsOpen)
                    {
                        lastResult = CommResult.CmdGood;
                        commState = CommState.CommSerial;
                    }
                }
                catch
                {
                    lastResult = CommResult.CmdErr;
                }
            }
            else if (socketTarget != null)
            {
                // ReadComSettings leaves the state at CommConfigured, but the address overload
                // only connects from CommDisconnected, so the state is reset first.
                commState = CommState.CommDisconnected;
                lastResult = Connect(socketTarget.GetAddressBytes(), socketPort);
            }
            return lastResult;
        }

        /// <summary>
        /// Disconnects the port
        /// </summary>
        public void Disconnect()
        {
            // Each transport branch closes only its own object and keeps the reference; Connect or
            // ReadComSettings replace these objects later. The default branch also covers
            // CommConfigured, so loaded settings stop counting as a state while port and
            // socketTarget stay set.
            switch (commState)
            {
                case CommState.CommSerial:
                    port.Close();
                    commState = CommState.CommDisconnected;
                    break;
                case CommState.CommEthernet:
                    socket.Close();
                    commState = CommState.CommDisconnected;
                    break;
                case CommState.CommUSB:
                    usbPort.Close();
                    commState = CommState.CommDisconnected;
                    break;
                case CommState.CommSimulation:
                    // Stopping the timer ends the simulated ramping. A later simulated Connect
                    // builds a new timer, so the disposed one is not reused.
                    simTimer.Enabled = false;
                    simTimer.Dispose();
                    commState = CommState.CommDisconnected;
                    break;
                default:
                    commState = CommState.CommDisconnected;
                    break;
            }
        }

        /// <summary>
        /// Retrieves the firmware revisions from the supply
        /// </summary>
        /// <returns>String array where the 0 element is the master revision and the 
        /// 1 element is the secondary revision</returns>
        public String[] GetFirmwareRev()
        {
            // The result has one slot per response field configured for GetFirmwareRev, filled in
            // reply order, so element 0 is whatever field the supply sends first. A failed send
            // returns an empty array, with lastResult already set by SendCommand. A missing
            // command sets CmdNotSupported.
            if (Config.commands.ContainsKey("GetFirmwareRev"))
            {
                String[] firmware = new string[Config.commands["GetFirmwareRev"].responses.Length];
                if (SendCommand(Config.commands["GetFirmwareRev"]) == CommResult.CmdGood)
                {
                    for (int i = 0; i < firmware.Length; i++)
                    {
                        // A CmdGood decode guarantees as many entries as configured responses,
                        // because DecodeResponse reports CmdErr when the counts differ.
                        firmware[i] = (String)this.ReceivedData[i];
                    }
                    return firmware;
                }
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
            }
            return new string[0];
        }

        /// <summary>
        /// Sets the watchdog time
        /// </summary>
        /// <param name="watchdog_arg">Time to set, if time is zero the watchdog is disabled</param>
        /// <returns>Result of the operation</returns>
        public CommResult SetWatchdog(int watchdog_arg)
        {
            if (Config.commands.ContainsKey("SetWatchdog"))
            {
                String args = "";
                // A nonzero paramLen means the supply expects a fixed-width field, so the value is
                // zero-padded to that width with the D format: paramLen 4 and a value of 30 give
                // "0030". A negative value gains a minus sign, so "-0030" is five characters long
                // and SendCommand's width check rejects it with CmdErr. With paramLen 0 the plain
                // digits are sent.
                if (Config.commands["SetWatchdog"].arguments[0].paramLen != 0)
                {
                    args = watchdog_arg.ToString("D" + Config.commands["SetWatchdog"].arguments[0].paramLen);
                }
                else
                {
                    args = watchdog_arg.ToString();
                }
                // The string overload splits on commas and compares the count with the configured
                // arguments, so this single number must match a command declared with one
                // argument.
                return SendCommand("SetWatchdog", args);
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
                return lastResult;
            }
        }

        /// <summary>
        /// Reset the watchdog timer
        /// </summary>
        /// <returns>Result of the operation</returns>
        public CommResult TickleWatchdog()
        {
            if (Config.commands.ContainsKey("TickleWatchdog"))
            {
                return SendCommand(Config.commands["TickleWatchdog"]);
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
                return lastResult;
            }
        }

        /// <summary>
        /// Get current board temperature
        /// </summary>
        /// <returns>Board temperature, returns -1 if failure</returns>
        public double GetTemp()
        {
            // In simulation the value comes from the field that simTimer_Tick updates, and no
            // bytes are exchanged.
            if (commState == CommState.CommSimulation)
            {
                lastResult = CommResult.CmdGood;
                return simTMRdbk;
            }
            if (Config.commands.ContainsKey("GetTemp"))
            {
                if (SendCommand(Config.commands["GetTemp"]) == CommResult.CmdGood)
                {
                    // The first reply field is a raw count multiplied by Config.tmScaling: "250"
                    // with a scaling of 0.1 gives 25.0. Double.Parse follows the current culture
                    // and throws on a field that is not a number, rather than returning -1.
                    return Double.Parse((String)this.ReceivedData[0]) * Config.tmScaling;
                }
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
            }
            // Returned both when the command is not configured and when the exchange fails;
            // lastResult tells which.
            return -1.0;
        }

        /// <summary>
        /// Get the kv and ma raw scaling values
        /// </summary>
        /// <remarks>
        /// NOTE: This is depreciated, the calibration data is in config.dat
        /// and loaded with the configuration. 
        /// </remarks>
        /// <returns>Result of the operation</returns>
        public CommResult GetScaling()
        {
            if (Config.commands.ContainsKey("GetScaling"))
            {
                if (SendCommand(Config.commands["GetScaling"]) == CommResult.CmdGood)
                {
                    // Each raw reply field is divided by 4095.0 to give the scaling per count, so
                    // a reply of "30000" gives about 7.326. The results overwrite Config.kvScaling
                    // and Config.maScaling, which SetKV, GetKVSet, SetMA and GetMASet use
                    // afterwards.
                    Config.kvScaling = Double.Parse((String)this.ReceivedData[0]) / 4095.0;
                    Config.maScaling = Double.Parse((String)this.ReceivedData[1]) / 4095.0;
                    lastResult = CommResult.CmdGood;
                    return lastResult;
                }
                else
                {
                    // The failure is reported through lastResult and the console, and the scaling
                    // values keep their previous values.
                    Console.WriteLine("err");
                    lastResult = CommResult.CmdErr;
                    return lastResult;
                }
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
                return lastResult;
            }
        }

        /// <summary>
        /// Turns HV on or off
        /// </summary>
        /// <param name="hvOn">State of HV</param>
        /// <returns>Result of the operation</returns>
        public CommResult SetHV(bool hvOn)
        {
            if (commState == CommState.CommSimulation)
            {
                // In simulation the fault code is cleared as well, so turning HV on after a
                // simulated fault lets the next timer tick ramp the readbacks again.
                simFaultCode = 0;
                simHVOn = hvOn;
            }
            else
            {

                int progHV = 0;
                String args = "";
                // Three configured styles are tried in order: a single ProgHV command that takes 1
                // or 0, then separate ProgHVOn and ProgHVOff commands without arguments. When
                // ProgHV exists, the other two are never used. Example: hvOn true with paramLen 2
                // sends "01".
                if (Config.commands.ContainsKey("ProgHV"))
                {
                    if (hvOn)
                    {
                        progHV = 1;
                    }
                    if (Config.commands["ProgHV"].arguments[0].paramLen != 0)
                    {
                        args = progHV.ToString("D" + Config.commands["ProgHV"].arguments[0].paramLen);
                    }
                    else
                    {
                        args = progHV.ToString();
                    }
                    lastResult = SendCommand("ProgHV", args);
                }
                else if (Config.commands.ContainsKey("ProgHVOn") && hvOn)
                {
                    // SendCommand(String) returns CmdErr if the configured ProgHVOn declares any
                    // arguments.
                    lastResult = SendCommand("ProgHVOn");
                }
                else if (Config.commands.ContainsKey("ProgHVOff") && !hvOn)
                {
                    lastResult = SendCommand("ProgHVOff");
                }
                else
                {
                    // Also reached when only the command for the other direction is configured,
                    // for example ProgHVOn alone when switching off.
                    lastResult = CommResult.CmdNotSupported;
                }
            }
            return lastResult;
        }

        /// <summary>
        /// Sets remote mode for Quantum series
        /// </summary>
        /// <returns>Result of the operation</returns>
        /// PBV1/XTemp
        public CommResult SetRemoteMode()
        {
            if (Config.commands.ContainsKey("SetRemoteMode"))
            {
                // The result of SendCommand is not captured here. This method returns lastResult,
                // which every SendCommand overload sets before returning, so the caller gets the
                // same outcome.
                SendCommand(Config.commands["SetRemoteMode"]);
            }
            else if (Config.commands.ContainsKey("SetLocalRemote"))
            {
                // The shared SetLocalRemote command is sent with 1 here and with 0 by
                // SetLocalMode, padded to paramLen when one is configured.
                int rremote = 1;
                String args = "";
                if (Config.commands["SetLocalRemote"].arguments[0].paramLen != 0)
                {
                    args = rremote.ToString("D" + Config.commands["SetLocalRemote"].arguments[0].paramLen);
                }
                else
                {
                    args = rremote.ToString();
                }
                SendCommand("SetLocalRemote", args);
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
            }
            return lastResult;
        }

        /// <summary>
        /// Sets local mode for the Quantum series
        /// </summary>
        /// <returns>Result of the operation</returns>
        /// PBV1/XTemp
        public CommResult SetLocalMode()
        {
            // Mirrors SetRemoteMode: a dedicated SetLocalMode command is preferred over
            // SetLocalRemote with 0.
            if (Config.commands.ContainsKey("SetLocalMode"))
            {
                SendCommand(Config.commands["SetLocalMode"]);
            }
            else if (Config.commands.ContainsKey("SetLocalRemote"))
            {
                int rloc = 0;
                String args = "";
                if (Config.commands["SetLocalRemote"].arguments[0].paramLen != 0)
                {
                    args = rloc.ToString("D" + Config.commands["SetLocalRemote"].arguments[0].paramLen);
                }
                else
                {
                    args = rloc.ToString();
                }
                SendCommand("SetLocalRemote", args);
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
            }
            return lastResult;

        }

        /// <summary>
        /// Resets the HW arc count
        /// </summary>
        /// <returns>Result of the operation</returns>
        public CommResult ResetArcCount()
        {
            if (Config.commands.ContainsKey("ResetArcCount"))
            {
                lastResult = SendCommand(Config.commands["ResetArcCount"]);
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
            }
            return lastResult;
        }

        /// <summary>
        /// Gets the HW arc count
        /// </summary>
        /// <returns>The arc count, returns 0 if fail</returns>
        public UInt32 GetArcCount()
        {
            UInt32 retVal;
            if (Config.commands.ContainsKey("GetArcCount"))
            {
                // 0 is returned both for a real count of zero and for every failure, so lastResult
                // is the only way to tell them apart.
                if (SendCommand(Config.commands["GetArcCount"]) == CommResult.CmdGood)
                {
                    try
                    {
                        // The field is converted with ToString rather than cast. A field that does
                        // not parse as an unsigned 32-bit number, such as a negative or oversized
                        // value, is caught and reported as CmdErr.
                        retVal = UInt32.Parse(ReceivedData[0].ToString());
                        lastResult = CommResult.CmdGood;
                        return retVal;
                    }
                    catch
                    {
                        lastResult = CommResult.CmdErr;
                        return 0;
                    }
                }//sendCommand GetArcCount
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
            }
            return 0;
        }

        /// <summary>
        /// Resets the fault flag on the supply 
        /// </summary>
        /// <returns>Result of the operation</returns>
        /// PBV1/XTemp
        public CommResult ResetFaults()
        {
            if (commState == CommState.CommSimulation)
            {
                // The simulated reset only clears the fault code; HV stays in whatever state the
                // fault left it.
                simFaultCode = 0;
                lastResult = CommResult.CmdGood;
                return lastResult;
            }
            else
            {
                // When ClearFaults is not configured, CmdNotSupported is returned, but lastResult
                // keeps its previous value.
                if (Config.commands.ContainsKey("ClearFaults"))
                {
                    return SendCommand(Config.commands["ClearFaults"]);
                }
            }
            return CommResult.CmdNotSupported;
        }

        /// <summary>
        /// Returns the supply faults
        /// </summary>
        /// <returns>Fault code, returns 0 if error</returns>
        public Byte GetFaults()
        {
            if (commState == CommState.CommSimulation)
            {
                lastResult = CommResult.CmdGood;
                return simFaultCode;
            }

            if (Config.commands.ContainsKey("GetFaults"))
            {
                if (SendCommand(Config.commands["GetFaults"]) == CommResult.CmdGood)
                {
                    // The first field is parsed as a byte, 0 to 255. A failed exchange also
                    // returns 0, the same value as no fault, so check lastResult.
                    return Byte.Parse((String)this.ReceivedData[0]);
                }
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
                
            }
            return 0;
        }

        /// <summary>
        /// Get the raw voltage setpoint
        /// </summary>
        /// <returns>Raw voltage setpoint, -1 if failure</returns>
        public Double GetKVSet()
        {
            if (commState == CommState.CommSimulation)
            {
                lastResult = CommResult.CmdGood;
                return simKVSetpoint;
            }
            if (Config.commands.ContainsKey("GetKVSet"))
            {
                if (SendCommand(Config.commands["GetKVSet"]) == CommResult.CmdGood)
                {
                    // The count is multiplied by kvScaling, the same factor SetKV divides by, so a
                    // value set through SetKV reads back minus its truncation. With kvScaling
                    // 0.01, SetKV(12.345) sends 1234, and this returns 12.34.
                    return Double.Parse((String)this.ReceivedData[0]) * Config.kvScaling;
                }
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
            }
            return -1.0;
        }

        /// <summary>
        /// Get the KV readback 
        /// </summary>
        /// <returns>Raw KV readback value, -1 if error</returns>
        public Double GetKV()
        {
            if (commState == CommState.CommSimulation)
            {
                lastResult = CommResult.CmdGood;
                return simKVRdbk;
            }
            if (Config.commands.ContainsKey("GetKV"))
            {
                if (SendCommand(Config.commands["GetKV"]) == CommResult.CmdGood)
                {
                    // Readbacks use kvRdbkScaling, a factor separate from the setpoint scaling, so
                    // setpoint counts and readback counts can map to different values.
                    return Double.Parse((String)this.ReceivedData[0]) * Config.kvRdbkScaling;
                }
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
            }
            return -1.0;
        }

        /// <summary>
        /// Set the voltage level
        /// </summary>
        /// <param name="kV">KV level to set</param>
        /// <returns>Result of the operation</returns>
        public CommResult SetKV(double kV)
        {
            if (commState == CommState.CommSimulation)
            {
                // Only the upper bound is clamped in simulation; a negative value is stored as
                // given.
                if (kV > Config.simMaxKV)
                {
                    kV = Config.simMaxKV;
                }
                simKVSetpoint = kV;
                lastResult = CommResult.CmdGood;
            }
            else
            {
                if (Config.commands.ContainsKey("SetKV"))
                {

                    String args = "";
                    // The cast truncates toward zero: 12.999 with kvScaling 0.01 is 1299.9 counts,
                    // so 1299 is sent. The count is then padded in the same way as in SetWatchdog.
                    Int32 voltOut = (Int32)(kV / Config.kvScaling);
                    if (Config.commands["SetKV"].arguments[0].paramLen != 0)
                    {
                        args = voltOut.ToString("D" + Config.commands["SetKV"].arguments[0].paramLen);
                    }
                    else
                    {
                        args = voltOut.ToString();
                    }
                    // Returns directly, because the string overload has already set lastResult.
                    return SendCommand("SetKV", args);
                }
                lastResult = CommResult.CmdNotSupported;
            }//comm state check
            return lastResult;
        }

        /// <summary>
        /// Get the amperage setpoint
        /// </summary>
        /// <returns>Raw MA setpoint, -1 if failure</returns>
        public Double GetMASet()
        {
            if (commState == CommState.CommSimulation)
            {
                lastResult = CommResult.CmdGood;
                return simMASetpoint;
            }
            if (Config.commands.ContainsKey("GetMASet"))
            {
                if (SendCommand(Config.commands["GetMASet"]) == CommResult.CmdGood)
                {
                    return Double.Parse((String)this.ReceivedData[0]) * Config.maScaling;
                }
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
            }
            return -1.0;
        }

        /// <summary>
        /// Gets the amperage readback
        /// </summary>
        /// <returns>Raw MA readback value, -1 if error</returns>
        public Double GetMA()
        {
            if (commState == CommState.CommSimulation)
            {
                lastResult = CommResult.CmdGood;
                return simMARdbk;
            }
            if (Config.commands.ContainsKey("GetMA"))
            {
                if (SendCommand(Config.commands["GetMA"]) == CommResult.CmdGood)
                {
                    return Double.Parse((String)this.ReceivedData[0]) * Config.maRdbkScaling;
                }
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
            }
            return -1.0;
        }

        /// <summary>
        /// Method that sets amperage
        /// </summary>
        /// <param name="mA">Level of amperage to set</param>
        /// <returns>Result of the operation</returns>
        public CommResult SetMA(double mA)
        {
            if (commState == CommState.CommSimulation)
            {
                // The simulated current setpoint is clamped to Config.simMaxmA; negative values
                // pass through.
                if (mA > Config.simMaxmA)
                {
                    mA = Config.simMaxmA;
                }
                simMASetpoint = mA;
                lastResult = CommResult.CmdGood;
            }
            else
            {
                if (Config.commands.ContainsKey("SetMA"))
                {
                    String args = "";
                    // Uses the same truncating conversion as SetKV, with maScaling: 1.575 with
                    // 0.01 per count is about 157.5 counts, so 157 is sent.
                    Int32 ampsOut = (Int32)(mA / Config.maScaling);
                    if (Config.commands["SetMA"].arguments[0].paramLen != 0)
                    {
                        args = ampsOut.ToString("D" + Config.commands["SetMA"].arguments[0].paramLen);
                    }
                    else
                    {
                        args = ampsOut.ToString();
                    }
                    return SendCommand("SetMA", args);
                }
                lastResult = CommResult.CmdNotSupported;
            }
            return lastResult;
        }

        /// <summary>
        /// Method that sets filament amperage using raw counts
        /// </summary>
        /// <param name="filA">Level of amperage to set in counts</param>
        /// <returns>Result of the operation</returns>
        public CommResult SetFilamentRaw(int filA)
        {
            // The count is sent without scaling; SetFilament below divides by phScaling first.
            // Neither method has a simulation branch, so in simulation the request reaches
            // SendCommand, which has no simulated transport and returns CmdErr.
            if (Config.commands.ContainsKey("SetFilament"))
            {
                String args = "";
                if (Config.commands["SetFilament"].arguments[0].paramLen != 0)
                {
                    args = filA.ToString("D" + Config.commands["SetFilament"].arguments[0].paramLen);
                }
                else
                {
                    args = filA.ToString();
                }
                return SendCommand("SetFilament", args);
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
                return lastResult;
            }
        }

        /// <summary>
        /// Method that sets the filament amperage
        /// </summary>
        /// <param name="filA">Level of amperage to set</param>
        /// <returns>Result of the operation</returns>
        public CommResult SetFilament(double filA)
        {
            if (Config.commands.ContainsKey("SetFilament"))
            {
                String args = "";
                // Filament setpoints use phScaling, the same factor GetFilamentSet multiplies by.
                // GetFilament reads back with fmScaling instead.
                Int32 ampsOut = (Int32)(filA / Config.phScaling);
                if (Config.commands["SetFilament"].arguments[0].paramLen != 0)
                {
                    args = ampsOut.ToString("D" + Config.commands["SetFilament"].arguments[0].paramLen);
                }
                else
                {
                    args = ampsOut.ToString();
                }
                return SendCommand("SetFilament", args);
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
                return lastResult;
            }
        }

        /// <summary>
        /// Retrieve the amperage value for the filement in engineering units
        /// </summary>
        /// <returns>The value for filement amperage, -1 if fail</returns>
        public double GetFilament()
        {
            if (Config.commands.ContainsKey("GetFilament"))
            {
                if (SendCommand(Config.commands["GetFilament"]) == CommResult.CmdGood)
                {
                    try
                    {
                        // Unlike the KV and MA getters, a field that fails to parse is caught here
                        // and reported as CmdErr with -1.
                        return Double.Parse((String)this.ReceivedData[0]) * Config.fmScaling;
                    }
                    catch
                    {
                        lastResult = CommResult.CmdErr;
                        return -1;
                    }
                }
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
            }
            return -1;
        }

        /// <summary>
        /// Retrieve the amperage setpoint for the filement in raw counts
        /// </summary>
        /// <returns>The value for filement amperage, -1 if fail</returns>
        public Int32 GetFilamentSetRaw()
        {
            if (Config.commands.ContainsKey("GetFilamentSet"))
            {
                if (SendCommand(Config.commands["GetFilamentSet"]) == CommResult.CmdGood)
                {
                    try
                    {
                        // Returns the raw setpoint count unscaled. -1 marks a parse failure as
                        // well as a failed or unsupported exchange.
                        return Int32.Parse((String)this.ReceivedData[0]);
                    }
                    catch
                    {
                        lastResult = CommResult.CmdErr;
                        return -1;
                    }
                }
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
            }
            return -1;
        }

        /// <summary>
        /// Retrieve the amperage setpoint for the filement in engineering units
        /// </summary>
        /// <returns>The value for filement amperage, -1 if fail</returns>
        public double GetFilamentSet()
        {
            if (Config.commands.ContainsKey("GetFilamentSet"))
            {
                if (SendCommand(Config.commands["GetFilamentSet"]) == CommResult.CmdGood)
                {
                    try
                    {
                        // Multiplies by phScaling, the factor SetFilament divides by, so the
                        // result is in the units SetFilament takes.
                        return Double.Parse((String)this.ReceivedData[0]) * Config.phScaling;
                    }
                    catch
                    {
                        lastResult = CommResult.CmdErr;
                        return -1;
                    }
                }
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
            }
            return -1;
        }

        /// <summary>
        /// Get the Model Number of the Power Supply and report it to the host
        /// </summary>
        /// <returns>Result of the operation</returns>
        public CommResult GetModelNumber()
        {
            if (Config.commands.ContainsKey("GetModelNumber"))
            {
                if (SendCommand(Config.commands["GetModelNumber"]) == CommResult.CmdGood)
                {
                    // On success the first reply field is stored in Config.modelNumber as a side
                    // effect. The return value only reports the outcome.
                    Config.modelNumber = (String)this.ReceivedData[0];
                }
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
            }
            return GetLastResult();
        }

        /// <summary>
        /// Get the current status of the supply
        /// </summary>
        /// <returns>The received status data, null if failure</returns>
        public OrderedDictionary GetStatus()
        {
            if (commState == CommState.CommSimulation)
            {
                // The simulated status has one entry, keyed by the string hvStatus and holding "1"
                // or "0" from simHVOn. It replaces whatever the last real reply left in
                // ReceivedData.
                ReceivedData.Clear();
                if (simHVOn)
                {
                    ReceivedData.Add("hvStatus", "1");
                }
                else
                {
                    ReceivedData.Add("hvStatus", "0");
                }
                lastResult = CommResult.CmdGood;
                return ReceivedData;
            }

            if (Config.commands.ContainsKey("GetStatus"))
            {
                SendCommand(Config.commands["GetStatus"]);
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
            }
            // The returned dictionary is the shared ReceivedData itself, so the next command that
            // decodes reply fields clears and refills it. A caller that needs the status later
            // must copy it.
            if (lastResult == CommResult.CmdGood)
            {
                return ReceivedData;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Get the last result
        /// </summary>
        /// <returns>Result of the last operation</returns>
        public CommResult GetLastResult()
        {
            return lastResult;
        }

        /// <summary>
        /// Get the last byte buffer sent
        /// </summary>
        /// <returns>Last buffer sent</returns>
        public Byte[] GetLastSent()
        {
            // Returns the live field, not a copy, so its contents change on the next send.
            return lastSentBuf;
        }

        /// <summary>
        /// Get the last response buffer received
        /// </summary>
        /// <returns>Buffer of data received</returns>
        public Byte[] GetLastRecv()
        {
            // Also returns the live field, which the next receive clears and overwrites.
            return lastRecvBuf;
        }

        /// <summary>
        /// Write the current communications settings to a file
        /// </summary>
        /// <param name="filename">File to write, default ComType.dat</param>
        /// <remarks>Initializes the communications protocal for later retrieval</remarks>
        public void WriteComSettings(String filename="ComType.dat")
        {
            if (commState != CommState.CommDisconnected)
            {

                // StreamWriter overwrites the file. Only the serial and Ethernet states write
                // lines, so in the USB or simulated state the file is left empty.
                StreamWriter output = new StreamWriter(filename);

                if (commState == CommState.CommSerial)
                {
                    // The line order must match ReadComSettings: type, port name, baud rate, data
                    // bits, parity name and stop-bits name. Data bits are written as a literal 8,
                    // whatever the port actually uses.
                    output.WriteLine("SERIAL");
                    output.WriteLine(port.PortName);
                    output.WriteLine("" + port.BaudRate);
                    output.WriteLine("8");
                    // Enum names such as None, Even and Odd are written so that ReadComSettings
                    // can match them as strings.
                    output.WriteLine(port.Parity.ToString());
                    output.WriteLine(port.StopBits.ToString());
                }
                else if (commState == CommState.CommEthernet)
                {
                    // The port number is written before the address, which is the order
                    // ReadComSettings reads them back.
                    output.WriteLine("ETHERNET");
                    output.WriteLine(((IPEndPoint)socket.RemoteEndPoint).Port);
                    output.WriteLine(((IPEndPoint)socket.RemoteEndPoint).Address.ToString());
                }
                output.Flush();
                output.Close();
            }
        }

        /// <summary>
        /// Read the communication settings from a file
        /// </summary>
        /// <param name="filename">File to read from, default is ComType.dat</param>
        /// <remarks>This method is used to configure the system previously saved to file.
        /// Returns an array of strings with [0] being the port type (serial or ethernet), if
        /// serial is selected [1] is the port name, [2] is the baud rate, [3] is the data bits,
        /// [4] is the parity, and [5] is the stop bits. If ethernet is selected [1] is the 
        /// string representation of the IP address and [2] is the string representation of the 
        /// port number.
        /// </remarks>
        public String[] ReadComSettings(String filename="ComType.dat")
        {
            // Serial and Ethernet links are closed before the new settings replace them. USB and
            // simulated links are not touched.
            if (commState == CommState.CommSerial)
            {
                port.Close();
            }
            else if (commState == CommState.CommEthernet)
            {
                socket.Close();
            }

            StreamReader input = new StreamReader(filename);
            String[] retVal = null;
            // The first line picks the transport. Any other first line, including one from an
            // empty file, returns null and leaves commState as it was.
            switch (input.ReadLine())
            {
                case "SERIAL":
                    port = new SerialPort();
                    socket = null;
                    retVal = new String[6];
                    retVal[0] = "SERIAL";
                    // Each line is applied to the new port and echoed into the returned array, so
                    // retVal shows what was parsed. A missing or non-numeric baud or data-bits
                    // line makes Int32.Parse throw.
                    port.PortName = input.ReadLine();
                    retVal[1] = port.PortName;
                    port.BaudRate = Int32.Parse(input.ReadLine());
                    retVal[2] = "" + port.BaudRate;
                    port.DataBits = Int32.Parse(input.ReadLine());
                    retVal[3] = "" + port.DataBits;
                    // Only None, Even and Odd are recognised. Any other name keeps the
                    // SerialPort's default parity and leaves retVal[4] null.
                    switch (input.ReadLine())
                    {
                        case "None":
                            port.Parity = Parity.None;
                            retVal[4] = "None";
                            break;
                        case "Even":
                            port.Parity = Parity.Even;
                            retVal[4] = "Even";
                            break;
                        case "Odd":
                            port.Parity = Parity.Odd;
                            retVal[4] = "Odd";
                            break;
                    }
                    // Only One, OnePointFive and Two are matched here. Anything else keeps the
                    // default stop bits and leaves retVal[5] null.
                    switch (input.ReadLine())
                    {
                        case "One":
                            port.StopBits = StopBits.One;
                            retVal[5] = "One";
                            break;
                        case "OnePointFive":
                            port.StopBits = StopBits.OnePointFive;
                            retVal[5] = "OnePointFive";
                            break;
                        case "Two":
                            port.StopBits = StopBits.Two;
                            retVal[5] = "Two";
                            break;
                    }
                    // CommConfigured means the settings are loaded but the port is not open; the
                    // parameterless Connect opens the port kept here.
                    commState = CommState.CommConfigured;
                    break;
                case "ETHERNET":
                    // Clearing port lets the parameterless Connect fall through to the socket
                    // target.
                    port = null;
                    retVal = new String[3];
                    retVal[0] = "ETHERNET";
                    Int32 cPort = Int32.Parse(input.ReadLine());
                    byte[] cAddress = new byte[4];
                    String cAddrStr = input.ReadLine();
                    String[] cAddrSplit =  cAddrStr.Split(".".ToCharArray());
                    cAddress[0] = byte.Parse(cAddrSplit[0]);
                    cAddress[1] = byte.Parse(cAddrSplit[1]);
                    cAddress[2] = byte.Parse(cAddrSplit[2]);
                    cAddress[3] = byte.Parse(cAddrSplit[3]);
                    retVal[1] = cAddrStr;
                    retVal[2] = cPort.ToString();
                    socketTarget = new IPAddress(cAddress);
                    socketPort = cPort;
                    commState = CommState.CommConfigured;
                    break;
            }
            input.Close();
            return retVal;
        }

        /// <summary>
        /// Static method to return a byte array given the octets of an IP address
        /// </summary>
        /// <param name="first">First octet</param>
        /// <param name="second">Second octet</param>
        /// <param name="third">Third octet</param>
        /// <param name="fourth">Fourth octet</param>
        /// <returns>Byte array containing IP address</returns>
        public static Byte[] IP(Byte first, Byte second, Byte third, Byte fourth)
        {
            // The octets are stored in the order given, which is the network byte order that the
            // IPAddress byte-array constructor expects.
            Byte[] ipAddr = new Byte[4];
            ipAddr[0] = first;
            ipAddr[1] = second;
            ipAddr[2] = third;
            ipAddr[3] = fourth;
            return ipAddr;
        }

        /// <summary>
        /// Static method to retrieve a buffer containing a completed command
        /// </summary>
        /// <param name="cmd">Command structure containing the command specification</param>
        /// <param name="parameters">Parameters to fill out the command with in order</param>
        /// <param name="buf">Buffer to place command in</param>
        /// <param name="format">Command format specification</param>
        /// <returns>The number of bytes added to the buffer</returns>
        public static Int32 BuildCommand(Command cmd, String[] parameters, Byte[] buf, List<Config.CmdParts> format)
        {
            // Walks the format list once, appending each part's bytes to buf from index 0, and
            // returns the frame length. The frame must fit in buf, which SendCommand sizes at 128
            // bytes; writing past its end throws. A part missing from format is not emitted, and a
            // part listed twice is emitted twice.
            Int32 cnt = 0;
            Int32 arg = 0;
            Char[] innerBuf = new Char[128];

            Int32 calcCheck = 0;
            Int32 endPos = 0;
            Int32 beginPos = 0;
            Int32 csPos = -1;

            foreach (Config.CmdParts part in format)
            {
                if (part == Config.CmdParts.CmdPreamble)
                {
                    // A single start byte is used unless a start string is configured; in that
                    // case each character of the string is written as one byte.
                    if (Config.startString == null)
                    {
                        buf[cnt++] = Config.start;
                    }
                    else
                    {
                        foreach (Char c in Config.startString.ToCharArray())
                        {
                            buf[cnt++] = (byte)c;
                        }
                    }
                    // The checksum covers the bytes from just after the preamble. Without a
                    // preamble part, it starts at index 0.
                    beginPos = cnt;
                }
                else if (part == Config.CmdParts.CmdString)
                {
                    // Each character is cast to a byte, which keeps its low 8 bits, so command
                    // strings are expected to hold single-byte characters.
                    innerBuf = cmd.commandString.ToCharArray();
                    for (Int32 i = 0; i < cmd.commandString.Length; i++)
                    {
                        buf[cnt++] = (Byte)innerBuf[i];
                    }
                }
                else if (part == Config.CmdParts.CmdSeparator)
                {
                    buf[cnt++] = Config.separator;
                }
                else if (part == Config.CmdParts.CmdSeparatorArgs)
                {
                    // A separator is written only when the command declares arguments, so a
                    // command without arguments does not end in a dangling separator.
                    if (cmd.arguments.Length > 0)
                        buf[cnt++] = Config.separator;
                }
                else if (part == Config.CmdParts.CmdArgs)
                {
                    // Arguments are joined by Config.separator, with a separator after the last
                    // one only when separatorAfterLastArg is set. For example, {"0100", "0005"}
                    // with a comma separator gives 0100,0005 without the flag, and the same text
                    // followed by a comma with it.
                    arg = parameters.Length;
                    foreach (String s in parameters)
                    {
                        innerBuf = s.ToCharArray();
                        for (Int32 i = 0; i < s.Length; i++)
                        {
                            buf[cnt++] = (Byte)innerBuf[i];
                        }
                        if (arg > 1 || Config.separatorAfterLastArg)
                            buf[cnt++] = Config.separator;
                        arg--;
                    }
                }
                else if (part == Config.CmdParts.CmdIntegrity)
                {
                    // Reserves a zero byte for the checksum. Because it is zero, it adds nothing
                    // to the sum taken over the frame later, and it is overwritten once the whole
                    // frame is built.
                    csPos = cnt;
                    buf[cnt++] = 0;//compute checksum
                }
                else if (part == Config.CmdParts.CmdEnd)
                {
                    // endPos is the first byte of the stop sequence, where the checksum sum ends.
                    endPos=cnt;
                    if (Config.stopString == null)
                    {
                        buf[cnt++] = Config.stop;
                    }
                    else
                    {
                        foreach (Char c in Config.stopString.ToCharArray())
                        {
                            buf[cnt++] = (byte)c;
                        }
                    }
                }
                else if (part == Config.CmdParts.CmdCarriageReturn)
                {
                    buf[cnt++] = 0x0D;
                }
                else if (part == Config.CmdParts.CmdNewline)
                {
                    buf[cnt++] = 0x0A;
                }
            }//parts iteration
            // The checksum is computed only when the format includes an integrity part. It runs
            // after all parts are written because it covers bytes that follow the checksum
            // position.
            if (csPos >= 0)
            {
                for (Int32 i = beginPos; i < endPos; i++)
                {
                    calcCheck += buf[i];
                }
                // When enabled, only the first byte of the stop sequence joins the sum.
                if(Config.includeEndCharInChecksum)
                {
                    calcCheck += buf[endPos];
                }
                // In C#, & binds tighter than |, so this computes ((0x100 - sum) & 0x7F) | 0x40,
                // which always falls between 0x40 and 0x7F. Example: a sum of 0xC5 gives 0x100 -
                // 0xC5 = 0x3B, which stays 0x3B after masking and becomes 0x7B. Sums above 0x100
                // make the difference negative, and the mask keeps the low seven bits of its
                // two's-complement value.
                calcCheck = (0x100 - calcCheck) & 0x7F | 0x40;
                buf[csPos] = (Byte)calcCheck;
            }
            return cnt;

        }

        /// <summary>
        /// Decodes a response from the supply
        /// </summary>
        /// <param name="cmd">Command we are receiving a response for</param>
        /// <param name="buf">Buffer to parse</param>
        /// <param name="format">Command format specification</param>
        /// <param name="len">Number of bytes received</param>
        /// <returns>Result of the operation</returns>
        /// <remarks>It is assumed that the cmd is the same command protocol associated with
        /// the buffer passed. Fills the received data with the parsed response.</remarks>
        private CommResult DecodeResponse(Command cmd, Byte[] buf, List<Config.CmdParts> format, Int32 len)
        {
            // Checks the reply against the same kind of format list that BuildCommand uses. A
            // mismatch in a fixed part is recorded in retVal, but parsing continues, so a bad
            // frame still fills ReceivedData as far as it parses. lastResult is set from retVal at
            // the end.
            Int32 byteReadPos = 0;
            Int32 argCount = 0;
            Int32 csPos = -1;
            Int32 calcCheck = 0;
            Int32 endPos = 0;
            Int32 beginPos = 0;
            CommResult retVal = CommResult.CmdGood;
            int strLen;
            foreach (Config.CmdParts part in format)
            {
                // Stops with CmdErr once the read position has reached the end of buf before the
                // next part starts.
                if (byteReadPos >= buf.Length)
                {
                    lastResult = CommResult.CmdErr;
                    return lastResult;
                }
                if (part == Config.CmdParts.CmdPreamble)
                {
                    if (Config.startString == null)
                    {
                        // Replies are checked against Config.rstart, which can differ from the
                        // command's start byte. When a start string is configured, the response
                        // start string is compared instead.
                        if ( buf[byteReadPos++] != Config.rstart)
                        {
                            retVal = CommResult.CmdErr;
                        }
                    }
                    else
                    {
                        foreach (Char c in Config.respStartString.ToCharArray())
                        {
                            if (buf[byteReadPos++] != (Byte)c)
                            {
                                retVal = CommResult.CmdErr;
                            }
                        }
                    }
                    beginPos = byteReadPos; // set checksum start location
                }
                else if (part == Config.CmdParts.CmdString)
                {
                    // The reply must echo responseString, which can differ from the commandString
                    // that was sent.
                    char[] commandName_chars = cmd.responseString.ToCharArray();
                    for (Int32 i = 0; i < cmd.responseString.Length; i++)
                    {
                        if (commandName_chars[i] != buf[byteReadPos++])
                        {
                            retVal = CommResult.CmdErr;
                        }
                    }
                }
                else if (part == Config.CmdParts.CmdSeparator)
                {
                    if (buf[byteReadPos++] != Config.separator)
                    {
                        retVal = CommResult.CmdErr;
                    }
                }
                else if (part == Config.CmdParts.CmdSeparatorArgs)
                {
                    // Mirrors BuildCommand: a separator is expected only when the command has
                    // response fields.
                    if (cmd.responses.Length > 0)
                    {
                        if(buf[byteReadPos++] != Config.separator)
                        {
                            retVal = CommResult.CmdErr;
                        }
                    }
                }
                else if (part == Config.CmdParts.CmdArgs)
                {
                    if(cmd.responses.Length > 0)
                    {
                        // localBuf scans ahead for the end of a field while byteReadPos marks its
                        // start. Each pass takes the bytes up to the next separator or stop byte,
                        // stores them, and moves both positions past the separator. Example with
                        // two response fields and a comma separator: for 12,34 followed by the
                        // stop byte, the loop stores "12", moves past the comma, stores "34",
                        // finds the stop byte, and leaves byteReadPos on it for the CmdEnd part.
                        int localBuf = byteReadPos;
                        // Clearing here means ReceivedData holds only fields from this reply, even
                        // if decoding fails partway through.
                        ReceivedData.Clear();
                        while (argCount < cmd.responses.Length)
                        {
                            try
                            {
                                // The scan also stops one byte before the end of the received
                                // length or of buf, so bytes beyond what arrived are not taken
                                // into a field. Each byte is tested before the bounds are checked,
                                // and an index past the end of buf is caught below as CmdErr.
                                while (buf[localBuf] != Config.separator && buf[localBuf] != Config.stop && localBuf < buf.Length-1 && localBuf < len-1)
                                {
                                    localBuf++;
                                }
                            }
                            catch
                            {
                                retVal = CommResult.CmdErr;
                                break;
                            }
                            // strLen is 0 when two separators are adjacent. Such an empty field is
                            // not stored and does not count toward the response fields.
                            strLen = localBuf - byteReadPos;
                            char[] cval = new char[strLen];
                            for (int i = 0; i < strLen; i++)
                            {
                                cval[i] = (char)buf[i + byteReadPos];
                            }
                            string respString = new string(cval);
                            // When a response stop string is configured and the field ran into it,
                            // the stop string is cut off the value. localBuf is moved back by the
                            // stop string's length plus one, and the increments at the end of the
                            // pass then leave it on the stop string's first byte for the CmdEnd
                            // part.
                            if (Config.respStopString != null)
                            {
                                if (respString.EndsWith(Config.respStopString))
                                {
                                    respString = respString.Substring(0, respString.Length - Config.respStopString.Length);
                                    localBuf -= Config.respStopString.Length + 1;
                                }
                            }

                            // A positive paramLen requires exactly that width. A wrong width marks
                            // the reply as CmdErr, but the value is still stored.
                            if (cmd.responses[argCount].paramLen > 0 && respString.Length != cmd.responses[argCount].paramLen)
                            {
                                retVal = CommResult.CmdErr;
                            }
                            if (respString.Length > 0)
                            {
                                // Trailing separator characters are removed before the field is
                                // stored under its response descriptor.
                                respString = respString.TrimEnd((char)Config.separator);
                                ReceivedData.Add(cmd.responses[argCount++], respString);
                                byteReadPos = localBuf;
                            }
                            // Without a response stop string, a single stop byte ends the field
                            // list; otherwise the characters at localBuf are compared with the
                            // whole stop string.
                            if (Config.respStopString == null)
                            {
                                if (buf[localBuf] == Config.stop)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                String stopStr="";
                                for (int i = localBuf; i < buf.Length && i < localBuf + Config.respStopString.Length; i++)
                                {
                                    stopStr += (char)buf[i];
                                }
                                if (stopStr == Config.respStopString)
                                {
                                    break;
                                }
                            }
                            localBuf++;
                            byteReadPos++;
                        }
                    }
                    // Fewer fields than configured, for example when the stop byte comes early,
                    // marks the reply as CmdErr. The fields that were read stay in ReceivedData.
                    if (argCount != cmd.responses.Length)
                    {
                        retVal = CommResult.CmdErr;
                    }
                }
                else if (part == Config.CmdParts.CmdIntegrity)
                {
                    // Records where the checksum byte sits and skips it; it is verified after all
                    // parts have been read.
                    csPos = byteReadPos++;
                }
                else if (part == Config.CmdParts.CmdEnd)
                {
                    endPos = byteReadPos;
                    // Whether a stop byte or a stop string is expected depends on the command-side
                    // stopString, but the bytes compared are Config.rstop or the response stop
                    // string.
                    if (Config.stopString == null)
                    {
                        if (buf[byteReadPos++] != Config.rstop)
                        {
                            retVal = CommResult.CmdErr;
                        }
                    }
                    else
                    {
                        foreach (Char c in Config.respStopString.ToCharArray())
                        {
                            if (buf[byteReadPos++] != (Byte)c)
                            {
                                retVal = CommResult.CmdErr;
                            }
                        }
                    }
                }
                else if (part == Config.CmdParts.CmdCarriageReturn)
                {
                    if(buf[byteReadPos++] != 0x0D)
                    {
                        retVal = CommResult.CmdErr;
                    }
                }
                else if (part == Config.CmdParts.CmdNewline)
                {
                    if(buf[byteReadPos++] != 0x0A)
                    {
                        retVal = CommResult.CmdErr;
                    }
                }
            }//end parts iteration
            // Recomputes the checksum with BuildCommand's formula over the same span, skipping the
            // received checksum byte itself, since that byte is not zero as it was in the frame
            // being built. For example, if the covered bytes sum to 0xC5, the reply must carry
            // 0x7B.
            if (csPos >= 0)
            {
                for (Int32 i = beginPos; i < endPos; i++)
                {
                    if (i != csPos)
                    {
                        calcCheck += buf[i];
                    }
                }
                if(Config.includeEndCharInChecksum)
                {
                    calcCheck += buf[endPos];
                }
                calcCheck = 0x100 - calcCheck;
                calcCheck &= 0x7F;
                calcCheck |= 0x40;
                if (calcCheck != buf[csPos])
                {
                    retVal = CommResult.CmdErr;
                }
            }
            // The outcome is both stored and returned, so callers that ignore the return value can
            // still read it through GetLastResult.
            lastResult = retVal;
            return retVal;
        }

         /// <summary>
         /// Send a packet to the destination currently connected.
         /// </summary>
         /// <param name="raw">Buffer to send</param>
         /// <param name="len">Length of the buffer</param>
         /// <returns>Result of the operation</returns>
        public CommResult SendRawPacket(Byte[] raw, int len)
        {
            // Sends the bytes as given, with no framing and no reply read; RecvRawPacket reads any
            // answer. In the simulated or CommConfigured state no branch runs, and the previous
            // lastResult is returned.
            switch(commState)
            {
                case CommState.CommDisconnected:
                    lastResult = CommResult.CmdNotConnected;
                    break;
                case CommState.CommSerial:// port->SendRaw
                    Array.Clear(lastSentBuf, 0, 128);
                    // Only len bytes go to the port, but the whole raw array is copied into
                    // lastSentBuf and passed to PacketSent.
                    port.Write(raw,0,len);
                    lastResult = CommResult.CmdGood;
                    raw.CopyTo(lastSentBuf, 0);
                    OnPacketSent(ref raw, lastResult, commState);
                    break;
                case CommState.CommEthernet:// socket->SendRaw
                    Array.Clear(lastSentBuf, 0, 128);
                    try
                    {
                        socket.Send(raw, len, SocketFlags.None);
                        lastResult = CommResult.CmdGood;
                    }
                    catch (SocketException ex)
                    {
                        Logger.Write(Logger.Levels.log_error, "ERROR: Socket terminated on send with: " + ex.Message);
                        // A socket error closes the link through Disconnect, so later calls return
                        // CmdNotConnected. A socket that is already disposed is only logged.
                        this.Disconnect();
                        lastResult = CommResult.CmdErr;
                    }
                    catch (ObjectDisposedException ex)
                    {
                        Logger.Write(Logger.Levels.log_error, "ERROR: Communications fault: " + ex.Message);
                        lastResult = CommResult.CmdErr;
                    }
                    raw.CopyTo(lastSentBuf, 0);
                    OnPacketSent(ref raw, lastResult, commState);
                    break;
                case CommState.CommUSB:
                    Array.Clear(lastSentBuf, 0, 128);
                    // When the HID device is closed, nothing is sent, no event is raised and
                    // lastResult keeps its previous value. The HID write receives the array and 0,
                    // not len.
                    if (usbPort.IsOpen)
                    {
                        usbPort.Write(raw, 0);
                        lastResult = CommResult.CmdGood;
                        raw.CopyTo(lastSentBuf, 0);
                        OnPacketSent(ref raw, lastResult, commState);
                    }
                    break;
            }
            
            return lastResult;
        }

        /// <summary>
        /// Receive a packet from the connected destination
        /// </summary>
        /// <param name="raw">Buffer to receive into</param>
        /// <param name="timeout">Timeout specified in milliseconds</param>
        /// <returns>Number of bytes received, 0 on failure, -1 if the state does not allow receiving</returns>
        public Int32 RecvRawPacket(ref byte[] raw, Int32 timeout = 0)
        {
            // Returns the number of bytes read, 0 on a timeout or error, and -1 when the state has
            // no receive branch, which covers CommDisconnected, CommConfigured and simulation. raw
            // must hold at least 128 bytes for the serial and Ethernet reads.
            Int32 count = 0;
            Int32 waitCount = 0;
            Int32 read;
            switch(commState)
            {
                case CommState.CommDisconnected:
                    lastResult = CommResult.CmdNotConnected;
                    break;
                case CommState.CommSerial:
                    Array.Clear(lastRecvBuf, 0, 128);
                    // The serial branch waits the whole timeout, or 100 ms when none is given,
                    // before a single Read, so the reply should already be buffered. ReadTimeout
                    // of 50 ms then limits the wait if nothing has arrived. A single Read returns
                    // what is buffered, which can be only part of a frame.
                    if(timeout > 0)
                    {
                        Thread.Sleep(timeout);
                    }
                    else
                    {
                        Thread.Sleep(100);
                    }
                    port.ReadTimeout = 50;
                    count = 0;
                    try
                    {
                        count = port.Read(raw, 0, 128);
                    }
                    catch (TimeoutException)
                    {
                        lastResult = CommResult.CmdTimeout;
                        OnPacketRecv(ref raw, lastResult, commState);
                        return 0;
                    }
                    if (count > 0)
                    {
                        raw.CopyTo(lastRecvBuf, 0);
                        OnPacketRecv(ref raw, lastResult, commState);
                        return count;
                    }
                    else
                    {
                        lastResult = CommResult.CmdTimeout;
                        OnPacketRecv(ref raw, lastResult, commState);
                        return 0;
                    }
                case CommState.CommEthernet:
                    Array.Clear(lastRecvBuf, 0, 128);
                    // After the initial wait, 50 ms when no timeout is given, the socket is polled
                    // five times, 1 ms apart. Receive is called only when Available reports data,
                    // so it does not block, and each read appends at count, up to 128 bytes in
                    // total.
                    if (timeout > 0)
                    {
                        Thread.Sleep(timeout);
                    }
                    else
                    {
                        Thread.Sleep(50);
                    }
                    count = 0;
                    try
                    {
                        while (waitCount < 5)
                        {
                            read = 0;
                            try
                            {
                                if (socket.Available > 0)
                                {
                                    read = socket.Receive(raw, count, 128 - count, SocketFlags.None);
                                }
                            }
                            catch (SocketException ex)
                            {
                                Logger.Write(Logger.Levels.log_error, "ERROR: Socket terminated on receive with: " + ex.Message);
                                // A socket error disconnects. The remaining polls then reach the
                                // closed socket, where Available throws ObjectDisposedException,
                                // which is logged.
                                this.Disconnect();
                            }
                            catch (ObjectDisposedException ex)
                            {
                                Logger.Write(Logger.Levels.log_error, "ERROR: Communications fault: " + ex.Message);
                            }
                            if (read > 0)
                            {
                                count += read;
                            }
                            waitCount++;
                            Thread.Sleep(1);
                        }
                        if (count == 0)
                        {
                            lastResult = CommResult.CmdTimeout;
                            OnPacketRecv(ref raw, lastResult, commState);
                            return 0;
                        }
                    }
                    catch (SocketException)
                    {
                        lastResult = CommResult.CmdErr;
                        OnPacketRecv(ref raw, lastResult, commState);
                        return 0;
                    }
                    if (count > 0)
                    {
                        raw.CopyTo(lastRecvBuf, 0);
                        OnPacketRecv(ref raw, lastResult, commState);
                        return count;
                    }
                    else
                    {
                        lastResult = CommResult.CmdTimeout;
                        OnPacketRecv(ref raw, lastResult, commState);
                        return 0;
                    }
                case CommState.CommUSB:
                    count = 0;
                    try
                    {
                        // For USB, timeout counts idle polls about 1 ms apart, 50 when none is
                        // given. Each read that returns data resets the count, so the loop ends
                        // only after that many empty reads in a row; a reply that arrives in three
                        // chunks is collected until 50 quiet polls follow the last chunk. Reads
                        // may fill all of raw.
                        if (timeout == 0)
                        {
                            timeout = 50;
                        }
                        while (waitCount < timeout)
                        {
                            read = (int)usbPort.Read(raw, (UInt32)count, (UInt32)(raw.Length - count));
                            if (read > 0)
                            {
                                count += read;
                                waitCount = 0;
                            }
                            else
                            {
                                waitCount++;
                            }
                            Thread.Sleep(1);
                        }
                        // This timeout path, like the exception path below, returns without
                        // raising PacketRecv, unlike the serial and Ethernet branches.
                        if (count == 0)
                        {
                            lastResult = CommResult.CmdTimeout;
                            return 0;
                            //timeout
                        }
                    }
                    catch (Exception)
                    {
                        lastResult = CommResult.CmdErr;
                        return 0;
                    }
                    if (count > 0)
                    {
                        Array.Clear(lastRecvBuf, 0, 128);
                        raw.CopyTo(lastRecvBuf, 0);
                        OnPacketRecv(ref raw, lastResult, commState);
                        return count;
                    }
                    else
                    {
                        lastResult = CommResult.CmdTimeout;
                        OnPacketRecv(ref raw, lastResult, commState);
                        return 0;
                    }
            }
            
            return -1;
        }

        /// <summary>
        /// Sends a command to the supply
        /// </summary>
        /// <param name="cmd">The command to send</param>
        /// <returns>Result of the operation</returns>
        public CommResult SendCommand(String cmd)
        {
            // This overload is only for commands declared without arguments. A command that needs
            // arguments returns CmdErr without anything being sent.
            if (Config.commands.ContainsKey(cmd))
            {
                if (Config.commands[cmd].arguments.Length == 0)
                {//no parameters
                    lastResult=SendCommand(Config.commands[cmd]);
                    return lastResult;
                }
                else
                {
                    lastResult = CommResult.CmdErr;
                    return lastResult;
                }
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
                return lastResult;
            }
        }

        /// <summary>
        /// Sends a command to the supply
        /// </summary>
        /// <param name="cmd">The command to send</param>
        /// <param name="parameters">Parameters specified as a comma seperated list</param>
        /// <returns>Result of the operation</returns>
        public CommResult SendCommand(String cmd, String parameters)
        {
            // The comma list is split before the command is looked up. An empty string still
            // yields one empty element, so an argumentless command sent through this overload with
            // "" is a count mismatch and returns CmdErr.
            String[] args = parameters.Split(",".ToCharArray());
            if (Config.commands.ContainsKey(cmd))
            {
                if (Config.commands[cmd].arguments.Length == args.Length)
                {
                    lastResult = SendCommand(Config.commands[cmd], args);
                    return lastResult;
                }
                else
                {//mismatch
                    lastResult = CommResult.CmdErr;
                    return lastResult;
                }
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
                return lastResult;
            }
        }

        /// <summary>
        /// Sends a command to the supply
        /// </summary>
        /// <param name="cmd">The command to send</param>
        /// <param name="parameters">Parameters specified as a string array</param>
        /// <returns>Result of the operation</returns>
        public CommResult SendCommand(String cmd, String[] parameters)
        {
            // Makes the same checks as the comma-list overload, for callers that already hold the
            // arguments as an array.
            if (Config.commands.ContainsKey(cmd))
            {
                if (Config.commands[cmd].arguments.Length == parameters.Length)
                {
                    lastResult = SendCommand(Config.commands[cmd], parameters);
                    return lastResult;
                }
                else
                {//mismatch
                    lastResult = CommResult.CmdErr;
                    return lastResult;
                }
            }
            else
            {
                lastResult = CommResult.CmdNotSupported;
                return lastResult;
            }
        }

        /// <summary>
        /// Sends a command to the supply
        /// </summary>
        /// <param name="cmd">Command structure containing the command to send</param>
        /// <returns>Result of the operation</returns>
        public CommResult SendCommand(Command cmd)
        {
            // Passes an empty parameter array, so the command must declare no arguments or the
            // array overload refuses it.
            lastResult = SendCommand(cmd,new String[0]);
            return lastResult;
        }
        
        /// <summary>
        /// Sends a command to the supply
        /// </summary>
        /// <param name="cmd">Command structure containing the command to send</param>
        /// <param name="parameters">Parameters specified as a string array</param>
        /// <returns>Result of the operation</returns>
        public CommResult SendCommand(Command cmd,String[] parameters)
        {
            
            // A wrong argument count returns CmdNotSupported here, while the string overloads
            // return CmdErr for the same mismatch. Nothing is sent; PacketSent reports the refusal.
            if (parameters.Length != cmd.arguments.Length)
            {
                lastResult = CommResult.CmdNotSupported;
                OnPacketSent(ref lastSentBuf, lastResult, commState);
                return lastResult;
            }
            Byte[] buf = new Byte[128];
            int arglen = 0;
            int respLen = 0;
            int sel = 0;
            int waitCount = 0;
            int read;
            // Each parameter is checked against the width its argument declares before anything is
            // built. A paramLen of 4 rejects "12" with CmdErr, while a paramLen of 0 accepts any
            // length. This return raises no PacketSent event.
            foreach (String test in parameters)
            {
                arglen = (int)cmd.arguments[sel++].paramLen;
                if (arglen > 0)
                {
                    if (arglen != test.Length)
                    {
                        lastResult = CommResult.CmdErr;
                        return lastResult;
                    }
                }
            }
            // Each transport branch follows the same steps. It clears the buffers, frames the
            // command with that transport's format list, writes it and raises PacketSent. It then
            // waits, reads the reply into the same buffer, decodes it with the transport's
            // response format if one is configured or with the command format otherwise, and
            // raises PacketRecv.
            switch (commState)
            {
                case CommState.CommDisconnected:
                    lastResult = CommResult.CmdNotConnected;
                    return lastResult;
                case CommState.CommSerial:// port->SendRaw
                    Array.Clear(buf, 0, 128);
                    Array.Clear(lastSentBuf, 0, 128);
                    arglen = BuildCommand(cmd, parameters,buf,Config.serialFormat);
                    port.Write(buf, 0, arglen);
                    lastResult = CommResult.CmdGood;
                    buf.CopyTo(lastSentBuf, 0);
                    OnPacketSent(ref buf, lastResult, commState);
                    Array.Clear(buf, 0, 128);

                    Array.Clear(lastRecvBuf, 0, 128);

                    // A fixed 100 ms wait gives the supply time to answer before a single Read,
                    // and ReadTimeout limits that Read to 50 ms if nothing has arrived yet.
                    Thread.Sleep(100);
                    port.ReadTimeout = 50;
                    respLen = 0;
                    try
                    {
                        respLen = port.Read(buf, 0, 128);
                    }
                    catch (TimeoutException)
                    {
                        lastResult = CommResult.CmdTimeout;
                        OnPacketRecv(ref buf, lastResult, commState);
                        return lastResult;
                    }
                    if (respLen > 0)
                    {
                        buf.CopyTo(lastRecvBuf, 0);
                        // An empty serial response format means replies are laid out like
                        // commands, so the command format list decodes them.
                        if (Config.serialResponse.Count == 0)
                        {
                            lastResult = DecodeResponse(cmd, buf, Config.serialFormat, respLen);
                        }
                        else
                        {
                            lastResult = DecodeResponse(cmd, buf, Config.serialResponse, respLen);
                        }
                        OnPacketRecv(ref buf, lastResult, commState);
                        return lastResult;
                    }
                    else
                    {
                        lastResult = CommResult.CmdTimeout;
                        OnPacketRecv(ref buf, lastResult, commState);
                        return lastResult;
                    }
                case CommState.CommEthernet:// socket->SendRaw
                    Array.Clear(buf, 0, 128);
                    Array.Clear(lastSentBuf, 0, 128);
                    arglen = BuildCommand(cmd, parameters, buf, Config.ipFormat);
                    try
                    {
                        socket.Send(buf, arglen, SocketFlags.None);
                    }
                    catch (SocketException ex)
                    {
                        Logger.Write(Logger.Levels.log_error,"ERROR: Socket terminated on send with: " + ex.Message);
                        this.Disconnect();
                    }
                    catch (ObjectDisposedException ex)
                    {
                        Logger.Write(Logger.Levels.log_error,"ERROR: Communications fault: " + ex.Message);
                    }
                    lastResult = CommResult.CmdGood;
                    buf.CopyTo(lastSentBuf, 0);
                    OnPacketSent(ref buf, lastResult, commState);
                    Array.Clear(buf, 0, 128);

                    Array.Clear(lastRecvBuf, 0, 128);
                    // After 50 ms the socket is polled five times, 1 ms apart, and whatever has
                    // arrived is appended. Reply bytes that arrive after the last poll are not
                    // read by this call.
                    Thread.Sleep(50);
                    respLen = 0;
                    try
                    {
                        while (waitCount < 5)
                        {
                            read = 0;
                            try
                            {
                                if (socket.Available > 0)
                                {
                                    read = socket.Receive(buf, respLen, 128 - respLen, SocketFlags.None);
                                }
                            }
                            catch (SocketException ex)
                            {
                                Logger.Write(Logger.Levels.log_error,"ERROR: Socket terminated on receive with: " + ex.Message);
                                this.Disconnect();
                            }
                            catch (ObjectDisposedException ex)
                            {
                                Logger.Write(Logger.Levels.log_error,"ERROR: Communications fault: " + ex.Message);
                            }
                            if (read > 0)
                            {
                                respLen += read;
                            }
                            waitCount++;
                            Thread.Sleep(1);
                        }
                        if (respLen == 0)
                        {
                            lastResult = CommResult.CmdTimeout;
                            OnPacketRecv(ref buf, lastResult, commState);
                            return lastResult;
                        }
                    }
                    catch (SocketException)
                    {
                        lastResult = CommResult.CmdErr;
                        OnPacketRecv(ref buf, lastResult, commState);
                        return lastResult;
                    }
                    if (respLen > 0)
                    {
                        buf.CopyTo(lastRecvBuf, 0);
                        // Same choice as in the serial branch: the Ethernet command format decodes
                        // replies unless a separate response format is configured.
                        if (Config.ipResponse.Count == 0)
                        {
                            lastResult = DecodeResponse(cmd, buf, Config.ipFormat, respLen);
                        }
                        else
                        {
                            lastResult = DecodeResponse(cmd, buf, Config.ipResponse, respLen);
                        }
                        OnPacketRecv(ref buf, lastResult, commState);
                        return lastResult;
                    }
                    else
                    {
                        lastResult = CommResult.CmdTimeout;
                        OnPacketRecv(ref buf, lastResult, commState);
                        return lastResult;
                    }
                case CommState.CommUSB:
                    Array.Clear(buf, 0, 128);
                    Array.Clear(lastSentBuf, 0, 128);
                    arglen = BuildCommand(cmd, parameters, buf, Config.usbFormat);
                    if (usbPort.IsOpen)
                    {
                        usbPort.Write(buf, 0);
                        lastResult = CommResult.CmdGood;
                        buf.CopyTo(lastSentBuf, 0);
                        OnPacketSent(ref buf, lastResult, commState);
                    }
                    // Writes a console trace of each USB command: the full 128-byte buffer as
                    // UTF-8 text, then the frame's bytes in hex.
                    Console.WriteLine("Sent: " + Encoding.UTF8.GetString(buf));
                    for (Int32 i = 0; i < arglen; i++)
                    {
                        Console.Write("0x" + buf[i].ToString("X2") + " ");
                    }
                    Console.WriteLine("");
                    respLen = 0;
                    try
                    {
                        // Reads until 50 consecutive polls, about 1 ms apart, return nothing; each
                        // chunk of data restarts the count.
                        while (waitCount < 50)
                        {
                            read = (int)usbPort.Read(buf, (UInt32)respLen, (UInt32)(buf.Length-respLen));
                            if (read > 0)
                            {
                                respLen += read;
                                waitCount = 0;
                            }
                            else
                            {
                                waitCount++;
                            }
                            Thread.Sleep(1);
                        }
                        if (respLen == 0)
                        {
                            lastResult = CommResult.CmdTimeout;
                            //timeout
                            return lastResult;
                        }
                    }
                    catch (Exception)
                    {
                        lastResult = CommResult.CmdErr;
                        return lastResult;
                    }
                    if (respLen > 0)
                    {
                        Array.Clear(lastRecvBuf, 0, 128);
                        buf.CopyTo(lastRecvBuf, 0);
                        if (Config.usbResponse.Count == 0)
                        {
                            lastResult = DecodeResponse(cmd, buf, Config.usbFormat, respLen);
                        }
                        else
                        {
                            lastResult = DecodeResponse(cmd, buf, Config.usbResponse, respLen);
                        }
                        OnPacketRecv(ref buf, lastResult, commState);
                        return lastResult;
                    }
                    else
                    {
                        lastResult = CommResult.CmdTimeout;
                        //timeout
                        OnPacketRecv(ref buf, lastResult, commState);
                        return lastResult;
                    }
            }
            
            // CommSimulation and CommConfigured reach this point because the switch has no case
            // for them. Commands whose public method has no simulation branch therefore fail with
            // CmdErr in simulation.
            lastResult = CommResult.CmdErr;
            return lastResult;
        }

        /// <summary>
        /// Calculate the supply S2 file checksum
        /// </summary>
        /// <param name="S2File">File name</param>
        /// <returns>Checksum</returns>
        public static UInt16 CalculateS2Checksum(String S2File)
        {
            UInt32 computedChecksum = 0;
            UInt32 uiCarry = 0x0000;
            // Adds the character code of every character on every line, plus 0x17 per line, then
            // folds the total into 16 bits and inverts it. Example: the lines "AB" and "C" sum to
            // 65 + 66 + 0x17 + 67 + 0x17 = 244, with no carry, and ~244 masked to 16 bits is
            // 0xFF0B.
            using (StreamReader cf = new StreamReader(S2File))
            {
                // Peek returns -1 at the end of the file; the > 0 test also stops if the next
                // character is a NUL.
                while (cf.Peek() > 0)
                {
                    char[] fileLine = cf.ReadLine().ToCharArray();
                    foreach (Char acc in fileLine)
                    {
                        computedChecksum += acc;
                    }
                    computedChecksum += 0x17;
                }
            }
            // The carry is the total divided by 65535, and it is added back to the low 16 bits. A
            // total of 70000 gives a carry of 1 and low bits of 4464, so 4465, which inverts to
            // 61070.
            uiCarry = computedChecksum / 65535;
            computedChecksum &= 0xFFFF;
            computedChecksum += uiCarry;
            computedChecksum = (~computedChecksum);
            computedChecksum &= 0xFFFF;
            return (UInt16)computedChecksum;
        }

        /// <summary>
        /// Uploads firmware to a HV control board running an Altera chipset
        /// </summary>
        /// <param name="portName">COM port to use</param>
        /// <param name="baud">Baud rate</param>
        /// <param name="S2File">Filename of S2 firmware image</param>
        /// <param name="fn_Status">Firmware progress update delegate</param>
        /// <param name="bPauseBetweenFrames">Sets whether to pause between each line to ensure 
        /// upload success</param>
        public static void AlteraUploadFirmware(String portName, Int32 baud, String S2File, FirmwareProgressUpdate fn_Status = null, Boolean bPauseBetweenFrames = false)
        {
            // The line array holds at most 65535 lines; a longer file overflows it inside the try
            // and is reported as FileLoadError.
            String[] fileArray = new String[65535]; //we really get to assume a small code size :)
            Int32 lineCount = 0;
            Int32 timerCount = 0;
            Int32 bytesRead = 0;
            Int32 uploadFailCount = 0;
            FirmwareUploadStates uploadStatus = FirmwareUploadStates.WaitingForBootloader;
            FirmwareErrorCodes firmwareError = FirmwareErrorCodes.NoError;
            //read the file
            SerialPort theController = new SerialPort();

            try
            {
                using (StreamReader inputStream = new StreamReader(S2File))
                {
                    while (inputStream.Peek() >= 0)
                    {
                        fileArray[lineCount++] = inputStream.ReadLine();
                    }
                }
                // Trimming to the lines actually read makes Length the real line count, used by
                // the loop and the progress figures.
                Array.Resize(ref fileArray, lineCount);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Failed to read: {0}", S2File);
                Console.Error.WriteLine("\t-- {0}", ex.Message);
                Console.Error.WriteLine("While reading line: " + (lineCount - 1));
                uploadStatus = FirmwareUploadStates.UploadFailed;
                firmwareError = FirmwareErrorCodes.FileLoadError;
                if (fn_Status != null)
                {
                    fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                }
                return;
            }
            Console.WriteLine("Loaded {0} lines from {1}", fileArray.Length, S2File);

            //open the port
            Console.Write("Opening {0} at {1}: ", portName, baud);
            try
            {
                // The port is opened with no parity and SerialPort defaults for the other
                // settings. An exception from Open reaches the catch below and is reported as
                // PortOpenFail.
                theController = new SerialPort(portName, baud, System.IO.Ports.Parity.None);
                theController.Open();
                if (theController.IsOpen)
                {
                    Console.WriteLine("Success!");
                }
                else
                {
                    Console.WriteLine("Failed!");
                    uploadStatus = FirmwareUploadStates.UploadFailed;
                    firmwareError = FirmwareErrorCodes.PortOpenFail;
                    if (fn_Status != null)
                    {
                        fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Failed! {0}", ex.Message);
                uploadStatus = FirmwareUploadStates.UploadFailed;
                firmwareError = FirmwareErrorCodes.PortOpenFail;
                if (fn_Status != null)
                {
                    fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                }
                return;
            }

            //the upload protocol Altera expects is:
            // Write:		<STX>92,<RECORD>,B<ETX>
            // Read:		<STX><ETX> # uploading
            Char SPCUstart = (Char)0x02;
            Char SPCUend = (Char)0x03;
            Char[] theBuffer = new Char[256];

            Console.WriteLine("Beginning download...");
            timerCount = 0;
            bytesRead = 0;
            for (lineCount = 0; lineCount < fileArray.Length; lineCount++)
            {
                String fileLine = fileArray[lineCount];
                uploadStatus = FirmwareUploadStates.UploadingFile;

                //send the data
                Array.Clear(theBuffer, 0, theBuffer.Length);
                theBuffer[0] = SPCUstart;
                theBuffer[1] = '9';
                theBuffer[2] = '2';
                theBuffer[3] = ',';
                // The buffer holds 256 characters and the frame adds 7 around the line, so lines
                // of up to 249 characters fit; a longer line throws.
                Array.Copy(fileLine.ToCharArray(), 0, theBuffer, 4, fileLine.Length);
                theBuffer[fileLine.Length + 4] = ',';
                theBuffer[fileLine.Length + 5] = 'B';
                theBuffer[fileLine.Length + 6] = SPCUend;
                theController.Write(theBuffer, 0, (fileLine.Length + 7));

                Array.Clear(theBuffer, 0, theBuffer.Length);
                bytesRead = 0;
                // Any reply that contains ETX counts as an acknowledgement, and its content is not
                // checked. Polls are 5 ms apart, up to 6000 of them, about 30 seconds, and up to
                // 128 characters are collected.
                while (timerCount < 6000 && !theBuffer.Contains(SPCUend))
                {
                    if (theController.BytesToRead > 0)
                        bytesRead += theController.Read(theBuffer, bytesRead, (128 - bytesRead));
                    Thread.Sleep(5);
                    timerCount++;
                }
                // A line that times out restarts the upload from the first line, up to five times
                // in a row. A completed line resets that count, and a sixth consecutive timeout
                // closes the port and reports UploadFailed.
                if (timerCount >= 6000)
                {
                    if (uploadFailCount < 5)
                    {
                        Console.Error.WriteLine("\nBootloader failed on line {0} of {1}!", lineCount, fileArray.Length);
                        //send upload command again to restart upload

                        Console.Error.WriteLine("\n\tRestarting download!");

                        firmwareError = FirmwareErrorCodes.UploadInterrupted;
                        // Setting -1 and then the loop's ++ restarts the upload at line 0.
                        lineCount = -1;
                        uploadFailCount++;
                    }
                    else
                    {
                        theController.Close();
                        uploadStatus = FirmwareUploadStates.UploadFailed;
                        firmwareError = FirmwareErrorCodes.UploadInterrupted;
                        if (fn_Status != null)
                        {
                            fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                        }
                        return;
                    }
                }
                else
                {
                    firmwareError = FirmwareErrorCodes.NoError;
                    uploadFailCount = 0;
                }

                // Progress uses the zero-based line index, so with 200 lines the last line reports
                // 99%, and 100% comes only from the completion report. The time estimate
                // multiplies this line's poll count by the lines left and divides by 200, the
                // number of 5 ms polls in a second: 40 polls with 150 lines left gives 30 seconds.
                Int32 percentComplete = (lineCount * 100) / fileArray.Length;
                // estimates roughly in seconds how much time is remaining
                Int32 estimatedTimeRemaining = (timerCount * (fileArray.Length - lineCount)) / 200;

                if (fn_Status != null)
                {
                    fn_Status(new FirmwareStatusReport(percentComplete, estimatedTimeRemaining, uploadStatus, firmwareError));
                }



                Int32 minutes = (estimatedTimeRemaining / 60);
                estimatedTimeRemaining = (estimatedTimeRemaining % 60);
                // With bPauseBetweenFrames set, a further 10 ms passes before the next record is
                // sent.
                if (bPauseBetweenFrames)
                {
                    Thread.Sleep(10);
                }
                String timeRemaining = minutes.ToString("0#") + "m " + estimatedTimeRemaining.ToString("0#") + "s";
                timerCount = 0;
            }
            Console.WriteLine("\nProgramming completed!");
            uploadStatus = FirmwareUploadStates.UploadComplete;
            firmwareError = FirmwareErrorCodes.NoError;
            if (fn_Status != null)
            {
                fn_Status(new FirmwareStatusReport(100, 0, uploadStatus, firmwareError));
            }
            theController.Close();
        }

        /// <summary>
        /// Upload firmware to a TI based HV control board
        /// </summary>
        /// <param name="host">IP address to connect to</param>
        /// <param name="port">Port number to connect on</param>
        /// <param name="S2File">Firmware file name</param>
        /// <param name="fn_Status">Firmware progress update delegate</param>
        public static void TIUploadFirmwareTCP(String host, Int32 port, String S2File, FirmwareProgressUpdate fn_Status = null)
        {

            
            // Holds at most 2048 lines; a longer file is caught below and reported as
            // FileLoadError.
            String[] fileArray = new String[2048]; //we really get to assume a small code size :)
            Int32 lineCount = 0;
            Int32 timerCount = 0;
            Int32 bytesRead = 0;
            FirmwareUploadStates uploadStatus = FirmwareUploadStates.WaitingForBootloader;
            FirmwareErrorCodes firmwareError = FirmwareErrorCodes.NoError;

            // A socket of its own, separate from any connection the instance holds. The
            // connect-failure, timeout and completion paths close it.
            Socket controller = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);

            try
            {
                using (StreamReader inputStream = new StreamReader(S2File))
                {
                    while (inputStream.Peek() >= 0)
                    {
                        fileArray[lineCount++] = inputStream.ReadLine();
                    }
                }
                Array.Resize(ref fileArray, lineCount);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Failed to read: {0}", S2File);
                Console.Error.WriteLine("\t-- {0}", ex.Message);
                uploadStatus = FirmwareUploadStates.UploadFailed;
                firmwareError = FirmwareErrorCodes.FileLoadError;
                if (fn_Status != null)
                {
                    fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                }
                return;
            }
            Console.WriteLine("Loaded {0} lines from {1}", fileArray.Length, S2File);

            //open the port
            Console.Write("Opening {0} port {1}: ", host, port);
            try
            {
                // Connect accepts a host name or an address string and resolves it. A failure
                // throws and is caught below.
                controller.Connect(host, port);
                if (controller.Connected)
                {
                    Console.WriteLine("Success!");
                }
                else
                {
                    Console.WriteLine("Failed!");
                    controller.Close();
                    uploadStatus = FirmwareUploadStates.UploadFailed;
                    firmwareError = FirmwareErrorCodes.PortOpenFail;
                    if (fn_Status != null)
                    {
                        fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Failed! {0}", ex.Message);
                controller.Close();
                uploadStatus = FirmwareUploadStates.UploadFailed;
                firmwareError = FirmwareErrorCodes.PortOpenFail;
                if (fn_Status != null)
                {
                    fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                }
                return;
            }

            // Write:		<STX>092,<RECORD>,<ETX>
            Byte SPCUstart = 0x02;
            Byte SPCUend = 0x03;
            Byte SPCUnull = 0x00;
            Byte[] theBuffer = new Byte[256];

            theBuffer[0] = SPCUstart;
            theBuffer[1] = (Byte)'9';
            theBuffer[2] = (Byte)'1';
            theBuffer[3] = (Byte)',';
            theBuffer[4] = SPCUend;

            // Sends "91," to start the bootloader, then waits up to 200 polls 50 ms apart for
            // an ETX reply.
            controller.Send(theBuffer, 0, 5,SocketFlags.None);
            // The reply is read into the same buffer from index 0. Clearing the ETX just sent at
            // index 4 stops the Contains test from matching the outgoing byte.
            theBuffer[4] = SPCUnull;
            bytesRead = 0;
            while (timerCount < 200 && !theBuffer.Contains(SPCUend))
            {
                // Receives only what has come, so a silent bootloader still times out, and adds
                // it after the bytes already read.
                if (controller.Available > 0)
                    bytesRead += controller.Receive(theBuffer, bytesRead, 128 - bytesRead, SocketFlags.None);
                Thread.Sleep(50);
                timerCount++;
            }
            // 200 polls at 50 ms is about 10 seconds. This branch reports BootloaderNotResponding
            // and then reaches the end of the method.
            if (timerCount >= 200)
            {
                Console.Error.WriteLine("Bootloader did not come back, chip may be a brick!");
                controller.Close();
                uploadStatus = FirmwareUploadStates.UploadFailed;
                firmwareError = FirmwareErrorCodes.BootloaderNotResponding;
                if (fn_Status != null)
                {
                    fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                }
            }
            else
            {
                Console.WriteLine("Bootloader started, beginning download...");

                timerCount = 0;
                bytesRead = 0;
                // Here lineCount is one-based and used only for messages and progress, so the last
                // line reports 100%.
                lineCount = 1;
                foreach (String line in fileArray)
                {
                    uploadStatus = FirmwareUploadStates.UploadingFile;

                    //send the data
                    Array.Clear(theBuffer, 0, theBuffer.Length);
                    theBuffer[0] = SPCUstart;
                    theBuffer[1] = (Byte)'0';
                    theBuffer[2] = (Byte)'9';
                    theBuffer[3] = (Byte)'2';
                    theBuffer[4] = (Byte)',';
                    // timerCount briefly serves as the write index for the line's bytes. With 7
                    // bytes of framing, a line of up to 249 bytes fits in the 256-byte buffer.
                    timerCount = 5;
                    foreach (Char c in line.ToCharArray())
                    {
                        theBuffer[timerCount++] = (Byte)c;
                    }
                    theBuffer[line.Length + 5] = (Byte)',';
                    theBuffer[line.Length + 6] = SPCUend;
                    controller.Send(theBuffer, 0, line.Length + 7,SocketFlags.None);
                    bytesRead = 0;
                    Array.Clear(theBuffer, 0, theBuffer.Length);
                    timerCount = 0;
                    // A 150 ms pause comes before polling. The reply must then contain ETX within
                    // 6000 polls of 5 ms, about 30 seconds, or the upload fails outright with no
                    // retry.
                    Thread.Sleep(150);
                    while (timerCount < 6000 && !theBuffer.Contains(SPCUend))
                    {
                        if (controller.Available > 0)
                            bytesRead += controller.Receive(theBuffer, bytesRead, 128 - bytesRead, SocketFlags.None);
                        Thread.Sleep(5);
                        timerCount++;
                    }
                    if (timerCount >= 6000)
                    {
                        Console.Error.WriteLine("\nBootloader timed out on line {0} of {1}!", lineCount, fileArray.Length);
                        controller.Close();
                        uploadStatus = FirmwareUploadStates.UploadFailed;
                        firmwareError = FirmwareErrorCodes.UploadInterrupted;
                        if (fn_Status != null)
                        {
                            fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                        }
                        return;
                    }
                    // All 256 bytes are turned into characters, STX, ETX and NUL are trimmed from
                    // both ends, and the text is split on commas. Example: STX 92,$ ETX gives
                    // ["92", "$"], which passes. A first field that does not parse leaves respNum
                    // at 0.
                    String com = "";
                    foreach (Byte acc in theBuffer)
                    {
                        com += (char)acc;
                    }
                    Char[] trimChars = new Char[3];
                    trimChars[0] = (Char)SPCUstart;
                    trimChars[1] = (Char)SPCUend;
                    trimChars[2] = (Char)0;
                    String[] resp = com.Trim(trimChars).Split(",".ToCharArray());
                    UInt32 respNum = 0;
                    UInt32.TryParse(resp[0], out respNum);
                    // An unexpected reply, or a second field other than $, is only printed. The
                    // upload continues with the next line, and firmwareError is not changed.
                    if (respNum != 92)
                    {
                        Console.Error.WriteLine("\nBootloader sent invalid response on line {0} of {1}!", lineCount, fileArray.Length);
                        Console.Error.Write("\tReceived: ");
                        foreach (String comp in resp)
                        {
                            Console.Write("{0},", comp);
                        }
                        Console.WriteLine();
                    }
                    else if (resp[1] != "$")
                    {
                        Console.Error.WriteLine("\nBootloader failed on line {0} of {1}!", lineCount, fileArray.Length);
                        Console.Error.WriteLine("\tError code: {0}", resp.Length > 2 ? resp[2] : "");
                    }

                    Int32 percentComplete = (lineCount * 100) / fileArray.Length;
                    // estimates roughly in seconds how much time is remaining
                    Int32 estimatedTimeRemaining = (timerCount * (fileArray.Length - lineCount)) / 200;

                    if (fn_Status != null)
                    {
                        fn_Status(new FirmwareStatusReport(percentComplete, estimatedTimeRemaining, uploadStatus, firmwareError));
                    }



                    Int32 minutes = (estimatedTimeRemaining / 60);
                    estimatedTimeRemaining = (estimatedTimeRemaining % 60);
                    String timeRemaining = minutes.ToString("0#") + "m " + estimatedTimeRemaining.ToString("0#") + "s";
                    timerCount = 0;
                    Console.Write("\rProgramming: {0}%", percentComplete);
                    Console.Write(" Estimated time remaining: " + timeRemaining + "      ");
                    lineCount++;
                }
                Console.WriteLine("\nProgramming completed!");
                uploadStatus = FirmwareUploadStates.UploadComplete;
                firmwareError = FirmwareErrorCodes.NoError;
                if (fn_Status != null)
                {
                    fn_Status(new FirmwareStatusReport(100, 0, uploadStatus, firmwareError));
                }
                controller.Close();
            }
        }

        /// <summary>
        /// Uploads firmware to a HV control board with a TI processor
        /// </summary>
        /// <param name="portName">COM port to user</param>
        /// <param name="baud">Baud rate</param>
        /// <param name="S2File">Firmware file name</param>
        /// <param name="fn_Status">Firmware progress update delegate</param>
        public static void TIUploadFirmware(String portName, Int32 baud, String S2File, FirmwareProgressUpdate fn_Status = null)
        {


            // Holds at most 2048 lines; a longer file is reported as FileLoadError by the catch.
            String[] fileArray = new String[2048]; //we really get to assume a small code size :)
            Int32 lineCount = 0;
            Int32 timerCount = 0;
            Int32 bytesRead = 0;
            Int32 uploadFailCount = 0;
            FirmwareUploadStates uploadStatus = FirmwareUploadStates.WaitingForBootloader;
            FirmwareErrorCodes firmwareError = FirmwareErrorCodes.NoError;
            //read the file
            SerialPort theController = new SerialPort();

            try
            {
                using (StreamReader inputStream = new StreamReader(S2File))
                {
                    while (inputStream.Peek() >= 0)
                    {
                        fileArray[lineCount++] = inputStream.ReadLine();
                    }
                }
                Array.Resize(ref fileArray, lineCount);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Failed to read: {0}", S2File);
                Console.Error.WriteLine("\t-- {0}", ex.Message);
                uploadStatus = FirmwareUploadStates.UploadFailed;
                firmwareError = FirmwareErrorCodes.FileLoadError;
                if (fn_Status != null)
                {
                    fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                }
                return;
            }
            Console.WriteLine("Loaded {0} lines from {1}", fileArray.Length, S2File);

            //open the port
            Console.Write("Opening {0} at {1}: ", portName, baud);
            try
            {
                theController = new SerialPort(portName, baud, System.IO.Ports.Parity.None);
                theController.Open();
                if (theController.IsOpen)
                {
                    Console.WriteLine("Success!");
                }
                else
                {
                    Console.WriteLine("Failed!");
                    uploadStatus = FirmwareUploadStates.UploadFailed;
                    firmwareError = FirmwareErrorCodes.PortOpenFail;
                    if (fn_Status != null)
                    {
                        fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Failed! {0}", ex.Message);
                uploadStatus = FirmwareUploadStates.UploadFailed;
                firmwareError = FirmwareErrorCodes.PortOpenFail;
                if (fn_Status != null)
                {
                    fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                }
                return;
            }

            // Write:		<STX>092,<RECORD>,<ETX>
            Char SPCUstart = (Char)0x02;
            Char SPCUend = (Char)0x03;
            Char SPCUnull = (Char)0x00;
            Char[] theBuffer = new Char[256];

            theBuffer[0] = SPCUstart;
            theBuffer[1] = '9';
            theBuffer[2] = '1';
            theBuffer[3] = ',';
            theBuffer[4] = SPCUend;

            // The start request is 91 without a leading zero, while the restart in the retry path
            // sends 091.
            theController.Write(theBuffer, 0, 5);
            // Clears the ETX just sent, so the reply test below, which uses the same buffer, only
            // sees an ETX that was received.
            theBuffer[4] = SPCUnull;
            bytesRead = 0;
            // Waits up to 20 polls, 500 ms apart, about 10 seconds.
            while (timerCount < 20 && !theBuffer.Contains(SPCUend))
            {
                if ((theController.BytesToRead) > 0)
                    bytesRead += theController.Read(theBuffer, bytesRead, 128-bytesRead);
                Thread.Sleep(500);
                timerCount++;
            }
            if (timerCount >= 20)
            {
                Console.Error.WriteLine("Bootloader did not come back, chip may be a brick!");
                theController.Close();
                uploadStatus = FirmwareUploadStates.UploadFailed;
                firmwareError = FirmwareErrorCodes.BootloaderNotResponding;
                if (fn_Status != null)
                {
                    fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                }
            }
            else
            {
                Console.WriteLine("Bootloader started, beginning download...");
                timerCount = 0;
                bytesRead = 0;
                // lineCount is zero-based here, and a retry rewinds it to -1.
                for (lineCount = 0; lineCount < fileArray.Length; lineCount++)
                {
                    String fileLine = fileArray[lineCount];
                    uploadStatus = FirmwareUploadStates.UploadingFile;

                    //send the data
                    Array.Clear(theBuffer, 0, theBuffer.Length);
                    theBuffer[0] = SPCUstart;
                    theBuffer[1] = '0';
                    theBuffer[2] = '9';
                    theBuffer[3] = '2';
                    theBuffer[4] = ',';
                    // The line is copied after the five-character prefix. With 7 characters of
                    // framing, a line of up to 249 characters fits in the 256-character buffer.
                    Array.Copy(fileLine.ToCharArray(), 0, theBuffer, 5, fileLine.Length);
                    theBuffer[fileLine.Length + 5] = ',';
                    theBuffer[fileLine.Length + 6] = SPCUend;
                    theController.Write(theBuffer, 0, (fileLine.Length + 7));
                    
                    Array.Clear(theBuffer, 0, theBuffer.Length);
                    bytesRead = 0;
                    // timerCount is reset only at the end of each pass, so each line gets up to
                    // 6000 polls, about 30 seconds.
                    while (timerCount < 6000 && !theBuffer.Contains(SPCUend))
                    {
                        if (theController.BytesToRead > 0)
                            bytesRead += theController.Read(theBuffer, bytesRead, (128 - bytesRead));
                        Thread.Sleep(5);
                        timerCount++;
                    }
                    // A timeout here is not fatal; it marks the line for the retry handling below.
                    if (timerCount >= 6000)
                    {
                        uploadStatus = FirmwareUploadStates.UploadRetry;
                    }
                    else
                    {
                        String com = "";
                        // theBuffer is a char array. Iterating it as Byte narrows each character
                        // to its low 8 bits before it is turned back into a char.
                        foreach (Byte acc in theBuffer)
                        {
                            com += (char)acc;
                        }
                        Char[] trimChars = new Char[3];
                        trimChars[0] = (Char)SPCUstart;
                        trimChars[1] = (Char)SPCUend;
                        trimChars[2] = (Char)0;
                        String[] resp = com.Trim(trimChars).Split(",".ToCharArray());
                        UInt32 respNum = 0;
                        UInt32.TryParse(resp[0], out respNum);
                        if (respNum != 92)
                        {
                            Console.Error.WriteLine("\nBootloader sent invalid response on line {0} of {1}!", lineCount, fileArray.Length);
                            Console.Error.Write("\tReceived: ");
                            foreach (String comp in resp)
                            {
                                Console.Write("{0},", comp);
                            }
                            Console.WriteLine();
                            uploadStatus = FirmwareUploadStates.UploadRetry;
                        }
                        else if (resp[1] != "$")
                        {
                            // A reply whose second field is not $ leads to a retry, except on the
                            // last line, where it is accepted.
                            if (lineCount < fileArray.Length - 1)
                            {
                                Console.Error.WriteLine("\nBootloader failed on line {0} of {1}!", lineCount, fileArray.Length);
                                Console.Error.WriteLine("\tError code: {0}", resp.Length > 2 ? resp[2] : "");
                                uploadStatus = FirmwareUploadStates.UploadRetry;
                            }
                        }
                    }
                    if (uploadStatus == FirmwareUploadStates.UploadRetry)
                    {
                        // Up to five restarts in a row are allowed. A line that passes resets the
                        // count, and a sixth consecutive failure closes the port with
                        // UploadInterrupted.
                        if (uploadFailCount < 5)
                        {
                            Console.Error.WriteLine("\nBootloader failed on line {0} of {1}!", lineCount, fileArray.Length);
                            Console.Error.WriteLine("\n\tRestarting download!");

                            firmwareError = FirmwareErrorCodes.UploadInterrupted;
                            // After a retry the loop's ++ resumes at line 0. "091," is sent first
                            // to restart the bootloader.
                            lineCount = -1;
                            theBuffer[0] = SPCUstart;
                            theBuffer[1] = '0';
                            theBuffer[2] = '9';
                            theBuffer[3] = '1';
                            theBuffer[4] = ',';
                            theBuffer[5] = SPCUend;
                            theController.Write(theBuffer, 0, 6);
                            // As at the start, the outgoing ETX is cleared so that only a received
                            // ETX ends the wait of up to 20 polls of 500 ms.
                            theBuffer[5] = SPCUnull;
                            bytesRead = 0;
                            timerCount = 0;
                            while (timerCount < 20 && !theBuffer.Contains(SPCUend))
                            {
                                if ((theController.BytesToRead) > 0)
                                    bytesRead += theController.Read(theBuffer, bytesRead, 128-bytesRead);
                                Thread.Sleep(500);
                                timerCount++;
                            }
                            // If the bootloader does not answer the restart request, the upload
                            // stops with BootloaderNotResponding.
                            if (timerCount >= 20)
                            {
                                Console.Error.WriteLine("Failed to restart download!");
                                theController.Close();
                                uploadStatus = FirmwareUploadStates.UploadFailed;
                                firmwareError = FirmwareErrorCodes.BootloaderNotResponding;
                                if (fn_Status != null)
                                {
                                    fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                                }
                                return;
                            }
                            uploadFailCount++;
                        }
                        else
                        {
                            theController.Close();
                            uploadStatus = FirmwareUploadStates.UploadFailed;
                            firmwareError = FirmwareErrorCodes.UploadInterrupted;
                            if (fn_Status != null)
                            {
                                fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                            }
                            return;
                        }
                    }
                    else
                    {
                        firmwareError = FirmwareErrorCodes.NoError;
                        uploadFailCount = 0;
                    }
                    // Progress uses the zero-based index. The time estimate is this line's poll
                    // count times the lines left, divided by 200 polls per second.
                    Int32 percentComplete = (lineCount * 100) / fileArray.Length;
                    // estimates roughly in seconds how much time is remaining
                    Int32 estimatedTimeRemaining = (timerCount * (fileArray.Length - lineCount)) / 200;

                    if (fn_Status != null)
                    {
                        fn_Status(new FirmwareStatusReport(percentComplete, estimatedTimeRemaining, uploadStatus, firmwareError));
                    }



                    Int32 minutes = (estimatedTimeRemaining / 60);
                    estimatedTimeRemaining = (estimatedTimeRemaining % 60);
                    String timeRemaining = minutes.ToString("0#") + "m " + estimatedTimeRemaining.ToString("0#") + "s";
                    timerCount = 0;
                    Console.Write("\rProgramming: {0}%", percentComplete);
                    Console.Write(" Estimated time remaining: " + timeRemaining + "      ");
                }
                Console.WriteLine("\nProgramming completed!");
                uploadStatus = FirmwareUploadStates.UploadComplete;
                firmwareError = FirmwareErrorCodes.NoError;
                if (fn_Status != null)
                {
                    fn_Status(new FirmwareStatusReport(100, 0, uploadStatus, firmwareError));
                }
                theController.Close();
            }
        }

        /// <summary>
        /// Uploads firmware to a HV control board with a Freescale 56k processor
        /// </summary>
        /// <param name="portName">COM port to use</param>
        /// <param name="baud">Baud rate</param>
        /// <param name="S2File">Firmware file name</param>
        /// <param name="fn_Status">Firmware progress update delegate</param>
        public static void Freescale56kUploadFirmware(String portName, Int32 baud, String S2File, FirmwareProgressUpdate fn_Status = null)
        {

            // Holds at most 2048 lines, like the other serial upload.
            String[] fileArray = new String[2048]; //we really get to assume a small code size :)
            Int32 lineCount = 0;
            Int32 timerCount = 0;
            Int32 bytesRead = 0;
            FirmwareUploadStates uploadStatus = FirmwareUploadStates.WaitingForBootloader;
            FirmwareErrorCodes firmwareError = FirmwareErrorCodes.NoError;
            //read the file
            SerialPort theController = new SerialPort();

            try
            {
                using (StreamReader inputStream = new StreamReader(S2File))
                {
                    while (inputStream.Peek() >= 0)
                    {
                        fileArray[lineCount++] = inputStream.ReadLine();
                    }
                }
                Array.Resize(ref fileArray, lineCount);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Failed to read: {0}", S2File);
                Console.Error.WriteLine("\t-- {0}", ex.Message);
                uploadStatus = FirmwareUploadStates.UploadFailed;
                firmwareError = FirmwareErrorCodes.FileLoadError;
                if (fn_Status != null)
                {
                    fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                }
                return;
            }
            Console.WriteLine("Loaded {0} lines from {1}", fileArray.Length, S2File);

            //open the port
            Console.Write("Opening {0} at {1}: ", portName, baud);
            try
            {
                theController = new SerialPort(portName, baud, System.IO.Ports.Parity.None);
                theController.Open();
                if (theController.IsOpen)
                {
                    Console.WriteLine("Success!");
                }
                else
                {
                    Console.WriteLine("Failed!");
                    uploadStatus = FirmwareUploadStates.UploadFailed;
                    firmwareError = FirmwareErrorCodes.PortOpenFail;
                    if (fn_Status != null)
                    {
                        fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Failed! {0}", ex.Message);
                uploadStatus = FirmwareUploadStates.UploadFailed;
                firmwareError = FirmwareErrorCodes.PortOpenFail;
                if (fn_Status != null)
                {
                    fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                }
                return;
            }

            // Two control characters pace the upload. After each line the code checks briefly for
            // SPCUA2, and when it sees it, waits for SPCUA1 before sending the next line.
            Char SPCUA1 = '\x11';
            Char SPCUA2 = '\x13';

            Char[] theBuffer = new Char[256];
            // Reports WaitingForBootloader before waiting for the board's first characters.
            if (fn_Status != null)
            {
                fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
            }
            Console.Write("Waiting for bootloader: "); 
            Array.Clear(theBuffer, 0, theBuffer.Length);
            // Collects characters until at least 12 have arrived, polling every 5 ms up to 6000
            // times, about 30 seconds.
            while (timerCount < 6000 && bytesRead < 12)
            {
                if ((theController.BytesToRead) > 0)
                    bytesRead += theController.Read(theBuffer, bytesRead, (128 - bytesRead));
                Thread.Sleep(5);
                timerCount++;
            }
            if (timerCount >= 6000)
            {
                Console.Error.WriteLine("Bootloader did not come back, chip may be a brick!");
                theController.Close();
                uploadStatus = FirmwareUploadStates.UploadFailed;
                firmwareError = FirmwareErrorCodes.UploadInterrupted;
                if (fn_Status != null)
                {
                    fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                }
            }
            else
            {
                String compStr = new String(theBuffer, 0, 12);
                // The first 12 characters must match the expected text exactly. Any other text,
                // including extra leading characters, fails with UploadInterrupted.
                if (compStr == "\n\rRENLARIX\n\r")
                {
                    Console.WriteLine("Success!");
                }
                else
                {
                    Console.Error.WriteLine("Invalid response!");
                    Console.Error.WriteLine("Received: " + compStr);
                    theController.Close();
                    uploadStatus = FirmwareUploadStates.UploadFailed;
                    firmwareError = FirmwareErrorCodes.UploadInterrupted;
                    if (fn_Status != null)
                    {
                        fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                    }
                    return;
                }
                Console.WriteLine("Bootloader started, beginning download...");

                timerCount = 0;
                bytesRead = 0;
                lineCount = 1;
                foreach (String line in fileArray)
                {
                    uploadStatus = FirmwareUploadStates.UploadingFile;

                    //send the data
                    Array.Clear(theBuffer, 0, theBuffer.Length);
                    // Each line is sent as it is, with no framing and no line ending added.
                    Array.Copy(line.ToCharArray(), 0, theBuffer, 0, line.Length);
                    theController.Write(theBuffer, 0, line.Length);
                    Array.Clear(theBuffer, 0, theBuffer.Length);

                    // After each line, only 4 polls, about 20 ms, look for SPCUA2; if it does not
                    // come, the next line is sent at once.
                    while (timerCount < 4 && !theBuffer.Contains(SPCUA2))
                    {
                        if ((theController.BytesToRead) > 0)
                            bytesRead = theController.Read(theBuffer, bytesRead, (128 - bytesRead));
                        Thread.Sleep(5);
                        timerCount++;
                    }
                    if (theBuffer.Contains(SPCUA2))
                    {
                        Array.Clear(theBuffer, 0, theBuffer.Length);
                        timerCount = 0;
                        // Once paused, the code waits up to 1000 polls of 5 ms, about 5 seconds,
                        // for SPCUA1. A timeout ends the whole upload.
                        while (timerCount < 1000 && !theBuffer.Contains(SPCUA1))
                        {
                            if ((theController.BytesToRead) > 0)
                                bytesRead = theController.Read(theBuffer, bytesRead, (128 - bytesRead));
                            Thread.Sleep(5);
                            timerCount++;
                        }
                        if (timerCount >= 1000)
                        {
                            Console.Error.WriteLine("\nBootloader failed on line {0} of {1}!", lineCount, fileArray.Length);
                            theController.Close();
                            uploadStatus = FirmwareUploadStates.UploadFailed;
                            firmwareError = FirmwareErrorCodes.UploadInterrupted;
                            if (fn_Status != null)
                            {
                                fn_Status(new FirmwareStatusReport(0, 0, uploadStatus, firmwareError));
                            }
                            return;
                        }
                        timerCount = 0;
                        Array.Clear(theBuffer, 0, theBuffer.Length);
                    }
                    
                    // lineCount is one-based here, so the last line reports 100%.
                    Int32 percentComplete = (lineCount * 100) / fileArray.Length;
                    // estimates roughly in seconds how much time is remaining
                    Int32 estimatedTimeRemaining = (timerCount * (fileArray.Length - lineCount)) / 200;

                    if (fn_Status != null)
                    {
                        fn_Status(new FirmwareStatusReport(percentComplete, estimatedTimeRemaining, uploadStatus, firmwareError));
                    }



                    Int32 minutes = (estimatedTimeRemaining / 60);
                    estimatedTimeRemaining = (estimatedTimeRemaining % 60);
                    String timeRemaining = minutes.ToString("0#") + "m " + estimatedTimeRemaining.ToString("0#") + "s";
                    timerCount = 0;
                    Console.Write("\rProgramming: {0}%", percentComplete);
                    Console.Write(" Estimated time remaining: " + timeRemaining + "      ");
                    lineCount++;
                }
                Console.WriteLine("\nProgramming completed!");
                uploadStatus = FirmwareUploadStates.UploadComplete;
                firmwareError = FirmwareErrorCodes.NoError;
                if (fn_Status != null)
                {
                    fn_Status(new FirmwareStatusReport(100, 0, uploadStatus, firmwareError));
                }
                theController.Close();
            }
        }

        /// <summary>
        /// Returns the live dictionary, which the next decoded reply clears and refills.
        /// </summary>
        public OrderedDictionary GetReceivedData() { return this.ReceivedData; }

        public CommState GetCommState()
        {
            return commState;
        }

        /// <summary>
        /// Runs every 100 ms on the UI message loop while a simulated link is connected, and moves
        /// the simulated readings toward the setpoints.
        /// </summary>
        void simTimer_Tick(object sender, EventArgs e)
        {
            // The temperature limit is checked first. It trips fault 5 and turns HV off, so the
            // HV-off branch below sets the temperature back to 25.0 in the same tick.
            if (simTMRdbk > Config.tmCritical)
            {
                simFaultCode = 5;
                simHVOn = false;
            }
            if (simHVOn)
            {
                // Readbacks rise toward the setpoint by at most a tenth of the simulated maximum
                // per tick, but drop to a lower setpoint in one step, because only positive steps
                // are limited. Example: with simMaxKV 50 and a setpoint of 30, the readback climbs
                // 5 per tick from 0 and reaches 30 after six ticks, about 0.6 seconds.
                double diff = (simKVSetpoint - simKVRdbk);
                if (diff > Config.simMaxKV * 0.1)
                {
                    diff = Config.simMaxKV * 0.1;
                }
                simKVRdbk += diff;
                // NextDouble returns a value in [0, 1), so the noise stays within plus or minus
                // 0.00625 here and plus or minus 0.000625 for the current below.
                simKVRdbk += ((fairDiceRoll.NextDouble() - 0.5) * 0.0125);
                diff = (simMASetpoint - simMARdbk);
                if (diff > Config.simMaxmA * 0.1)
                {
                    diff = Config.simMaxmA * 0.1;
                }
                simMARdbk += diff;
                simMARdbk += ((fairDiceRoll.NextDouble() - 0.5) * 0.00125);
                // Heating per tick is the mean of the voltage and current readbacks as fractions
                // of their maxima: 30 of 50 and 0.5 of 1 add 0.55 per tick.
                double tmp = ((simKVRdbk / Config.simMaxKV) + (simMARdbk / Config.simMaxmA)) / 2.0;
                simTMRdbk += tmp;
                // A voltage readback above 90% of the simulated maximum trips HV with fault 1.
                // This is checked before current, which trips fault 3 at the same threshold. SetKV
                // and SetMA clamp only to the maximum, so a setpoint above 90% trips once the
                // readback passes that threshold.
                if (simKVRdbk > Config.simMaxKV * 0.9)
                {
                    simFaultCode = 1;
                    simHVOn = false;
                }
                else if (simMARdbk > Config.simMaxmA * 0.9)
                {
                    simFaultCode = 3;
                    simHVOn = false;
                }
            }
            else
            {
                // With HV off, the voltage falls by 9.5 to 10.5 per tick and the current by 0.2
                // per tick, each floored at zero, and the temperature resets to 25.0. The fault
                // code stays until SetHV or ResetFaults clears it.
                if (simKVRdbk > 0)
                {
                    simKVRdbk -= (10 + (fairDiceRoll.NextDouble() - 0.5));
                }
                if (simKVRdbk <= 0)
                {
                    simKVRdbk = 0;
                }
                if (simMARdbk > 0)
                {
                    simMARdbk -= 0.2f;
                }
                if (simMARdbk <= 0)
                {
                    simMARdbk = 0;
                }
                simTMRdbk = 25.0;
            }
        }

        /// <summary>
        /// Events are raised synchronously on the calling thread, so a slow handler delays the
        /// exchange. The buffer is passed by reference into the event arguments.
        /// </summary>
        private void OnPacketSent(ref Byte[] buf, CommResult result, CommState state)
        {
            if (PacketSent != null)
            {
                PacketSent(this, new PacketEventArgs(ref buf, result, state));
            }
        }

        /// <summary>
        /// Raised the same way for received packets. In SendCommand it comes after the reply has
        /// been decoded and carries the decode result.
        /// </summary>
        private void OnPacketRecv(ref Byte[] buf, CommResult result, CommState state)
        {
            if (PacketRecv != null)
            {
                PacketRecv(this, new PacketEventArgs(ref buf, result, state));
            }
        }

        /// <summary>
        /// Gets the DLL version
        /// </summary>
        /// <returns>The DLL version</returns>
        public static Int32 GetDLLVersion()
        {
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build;
        }

    }
}
