/*
 * Runs a serial-port control panel for a high-voltage unit: the constructor fills the port, baud
 * and parity lists, loads a configuration (simulation, XML or binary .shv) through Config, builds
 * the UI, optionally reconnects, and hides three tabs. After that, four WinForms timers drive the
 * work on the UI thread: a 50 ms poll, a 500 ms pulse cycler that alternates two kV/mA/HV setpoint
 * sets, a 1 s seasoning stepper that walks a grid of kV/mA/seconds rows, and a 1 s CSV logger.
 * They share state through fields such as connectionActive, gHVOn, gFaultCode and
 * keyTarget/oldValue, and send commands through the single Comms instance in Monoblock. That
 * instance's PacketSent and PacketRecv events fill the comm-debugger text boxes.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using MiriTra;

namespace MonoblockX
{
    public partial class MonoblockX : Form
    {
        /// <summary>
        /// Created disabled in the constructor with a 50 ms interval, and its ticks go to
        /// autoPolling_Tick.
        /// </summary>
        private System.Windows.Forms.Timer autoPolling;
        /// <summary>
        /// Created disabled with a 1000 ms interval, so each tick counts as one second of the
        /// seasoning profile.
        /// </summary>
        private System.Windows.Forms.Timer seasoningTimer;
        /// <summary>
        /// Created disabled with a 500 ms interval, and each tick is one count of pulse_on_counts
        /// or pulse_off_counts; for example, 4 on counts last 2 seconds.
        /// </summary>
        private System.Windows.Forms.Timer pulseTimer;
        /// <summary>
        /// Created disabled with a 1000 ms interval, and each tick appends one CSV line through
        /// logWriter.
        /// </summary>
        private System.Windows.Forms.Timer logTimer;

        /// <summary>
        /// logTimer_Tick writes to this writer without checking it, so it must be open before
        /// logTimer is enabled.
        /// </summary>
        private StreamWriter logWriter;

        private double gMaxFilPreheat;

        /// <summary>
        /// Counts pulse ticks within the current period: values below pulse_on_counts are Cycle A,
        /// and the next pulse_off_counts values are Cycle B.
        /// </summary>
        private int pulse_counter = 0;
        private int pulse_on_counts = 0;
        private int pulse_off_counts = 0;

        private bool pulse_testing = false;

        /// <summary>
        /// Set only when the configuration is not simulation mode.
        /// </summary>
        string gConfigFile;

        /// <summary>
        /// Created in the constructor after the configuration loads; its packet events are wired at
        /// the end of the constructor.
        /// </summary>
        Comms Monoblock;

        /// <summary>
        /// These three hold the tabs at indices 4, 5 and 6 after the constructor removes them from
        /// tc_Main, so the pages are kept and can be added back later.
        /// </summary>
        TabPage engTab = null;
        TabPage prodTab = null;
        TabPage userTab = null;


        // seasoning variables
        int seasonStep = 0;
        /// <summary>
        /// Seasoning counters, in seconds: seasonTotalElapsed rises and seasonCurrentStepSec falls
        /// by one each seasoningTimer tick, and seasonStep is the grid row now running.
        /// </summary>
        int seasonTotalSeconds = 0;
        int seasonTotalElapsed = 0;
        int seasonCurrentStepSec = 0;
        bool seasoningStarted = false;

        /// <summary>
        /// Created empty in the constructor.
        /// </summary>
        Dictionary<string, string> commDebugArgStrings;

        /// <summary>
        /// The setpoint indicator currently being edited, if any, and its value before the edit;
        /// logTimer_Tick logs oldValue for that setpoint in place of the indicator's live value.
        /// </summary>
        Dundas.Gauges.WinControl.NumericIndicator keyTarget = null;
        double oldValue = 0;

        bool decInput = false;
        string scratchPad = "";

        /// <summary>
        /// pulseTimer_Tick reads this on every tick and stops pulse mode when it is false.
        /// </summary>
        bool connectionActive = false;
        bool loadingProfile = false;

        bool watchdogTickler = false;

        /// <summary>
        /// Read by seasoningTimer_Tick, which aborts the run when it is false, and written to each
        /// log line.
        /// </summary>
        bool gHVOn = false;

        /// <summary>
        /// When false, the log writes "N/A" in the temperature column.
        /// </summary>
        bool gTempAvail = false;

        /// <summary>
        /// Zero means no fault; otherwise the code is looked up in Config.faultList, and the bare
        /// number is logged when it is not listed.
        /// </summary>
        int gFaultCode = 0;

        int gMainCommState;

        private System.ComponentModel.IContainer components = null;

        Dundas.Gauges.WinControl.GaugeContainer faultContainer;
        private GroupBox gb_Faults;
        private GroupBox gb_Comms;
        private ComboBox cbx_Parity;
        private ComboBox cbx_baudRate;
        private ComboBox cbx_portName;
        private Button btn_Connect;
        private TextBox txt_connectStatus;
        private StatusStrip statusBar;
        private ToolStripStatusLabel lbl_comStatus;
        Dundas.Gauges.WinControl.GaugeContainer tempGaugeContainer;
        private TabControl tc_Main;
        private TabPage tab_Main;
        private Dundas.Gauges.WinControl.GaugeContainer setpointContainer;
        private GroupBox gb_hvStatus;
        private GroupBox gb_XrayControl;
        private TabPage tab_Options;
        private ToolStripStatusLabel lbl_Seasoning;
        private ToolStripStatusLabel lbl_faultStatus;
        private TabPage tab_About;
        private GroupBox gb_VersionCodes;
        private TextBox txt_dspRevision;
        private Label lbl_dspRevision;
        private TextBox txt_guiRevision;
        private Label lbl_guiRevision;
        private TabPage tab_Seasoning;
        private GroupBox gb_seasonProfile;
        private RadioButton rb_customProfile;
        private RadioButton rb_dailySeasoning;
        private RadioButton rb_weeklySeasoning;
        private RadioButton rb_monthlySeasoning;
        private DataGridView dgv_seasonProfile;
        private Button btn_seasoningStartStop;
        private CheckBox cb_stayOnAfterSeasoning;
        private Button btn_loadProfile;
        private Button btn_saveProfile;
        private PictureBox pb_onOffSwitch;
        private PictureBox pb_xrayState;
        private ToolStripProgressBar prog_Seasoning;
        private ToolStripStatusLabel lbl_Spacer;
        private DataGridViewTextBoxColumn KV;
        private DataGridViewTextBoxColumn mA;
        private DataGridViewTextBoxColumn Time;
        private RadioButton rb_newTubeSeasoning;
        private TabPage tab_Engineering;
        Dundas.Gauges.WinControl.GaugeContainer monitorContainer;
        private Button btn_Clear;
        private CheckBox chk_commWatchdog;
        private GroupBox gb_filamentSettings;
        Dundas.Gauges.WinControl.GaugeContainer filamentSettingsContainer;
        private GroupBox gb_Readbacks;
        private GroupBox gb_Setpoints;
        private Button btn_ResetFaults;
        private Button btn_genDocs;
        private TabPage tab_pulseTimer;
        private GroupBox gb_PulseMode;
        private Button btn_pulseMode;
        private TabPage tab_Production;
        private GroupBox gb_multipleGUI;
        private Button btn_launchGUIs;
        private Label lbl_guiCount;
        private NumericUpDown num_guiCount;
        private Label lbl_setpointMode;
        private RadioButton rb_Current;
        private RadioButton rb_Bits;
        private GroupBox gb_pulseModeBHVOn;
        private RadioButton rb_cycleBHVOff;
        private RadioButton rb_cycleBHVOn;
        private GroupBox gb_pulseModeAHVon;
        private RadioButton rb_cycleAHVOff;
        private RadioButton rb_cycleAHVOn;
        Dundas.Gauges.WinControl.GaugeContainer pulseModeTimeContainer;
        Dundas.Gauges.WinControl.GaugeContainer pulseSetpointsBContainer;
        Dundas.Gauges.WinControl.GaugeContainer pulseSetpointsAContainer;
        private TextBox txt_cmdSetRevision;
        private Label lbl_cmdSetRev;
        private GroupBox gb_auxReadbacks;
        Dundas.Gauges.WinControl.GaugeContainer auxReadbackContainer;
        private Label lbl_auxHV;
        private Button btn_pulseLoadSetpoints;
        private TextBox txt_cmdSetPartNumber;
        private Label lbl_cmdSetPartNumber;
        private TextBox txt_guiPartNumber;
        private Label lbl_guiPartNumber;
        private TextBox txt_dspPartNumber;
        private Label lbl_dspPartNumber;
        private GroupBox gb_loggingSettings;
        private Label lbl_logInterval;
        private Button btn_logStart;
        private Button btn_logBrowse;
        private Label lbl_logFilename;
        private TextBox txt_logFilename;
        private NumericUpDown num_logInterval;
        private GroupBox gb_commDebug;
        private ComboBox cbx_commDebugCmd;
        private RadioButton rb_commDebugAutoPollOff;
        private RadioButton rb_commDebugAutoPollOn;
        private TextBox txt_commDebugRX;
        private TextBox txt_commDebugTX;
        private Label lbl_commDebugAutoPoll;
        private Button btn_commDebugSend;
        private Label lbl_commDebugArgs;
        private TextBox txt_commDebugArgs;
        private Label lbl_commDebugCmd;
        private Label lbl_commDebugRX;
        private Label lbl_commDebugTX;
        private Label lbl_wdgTimeout;
        private NumericUpDown num_wdgTimeout;
        private TabPage tab_userConfig;
        private GroupBox gb_compSettings;
        Dundas.Gauges.WinControl.GaugeContainer compensationContainer;
        private GroupBox gb_timeSetpoints;
        Dundas.Gauges.WinControl.GaugeContainer timeSetpointsContainer;
        private GroupBox gb_powerSetpoint;
        private RadioButton rb_50W_Setpoint;
        private RadioButton rb_20W_Setpoint;
        private Button unlock_fmw_bt;

        #region constructors
        /// <summary>
        /// Any empty or unknown port, baud or parity string falls back to the first list entry;
        /// configFile selects simulation, XML or .shv loading; nx and ny place the window only when
        /// both are non-negative; n_connectOnStart connects at once and skips the saved-settings
        /// prompt.
        /// </summary>
        public MonoblockX(string configFile, string n_portName, string n_baudRate, string n_Parity, int nx, int ny, bool n_connectOnStart)
        {
            InitializeComponent();

            this.autoPolling = new System.Windows.Forms.Timer();

            // The polling timer is only created here and stays off until something enables it.
            this.autoPolling.Interval = 50;
            this.autoPolling.Tick += new System.EventHandler(this.autoPolling_Tick);
            this.autoPolling.Enabled = false;

            this.rb_commDebugAutoPollOn.Checked = false;

            this.seasoningTimer = new System.Windows.Forms.Timer();

            this.seasoningTimer.Interval = 1000;
            this.seasoningTimer.Tick += new System.EventHandler(this.seasoningTimer_Tick);
            this.seasoningTimer.Enabled = false;

            this.pulseTimer = new System.Windows.Forms.Timer();

            this.pulseTimer.Interval = 500;
            this.pulseTimer.Tick += new System.EventHandler(this.pulseTimer_Tick);
            this.pulseTimer.Enabled = false;

            this.logTimer = new System.Windows.Forms.Timer();

            this.logTimer.Interval = 1000;
            this.logTimer.Tick += new System.EventHandler(this.logTimer_Tick);
            this.logTimer.Enabled = false;

            watchdogTickler = false;

            // The names are sorted with the default string comparison, so "COM10" comes before
            // "COM2" and becomes the default when both exist.
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            Array.Sort(ports);

            foreach (string port in ports)
            {
                cbx_portName.Items.Add(port);
            }

            // With no serial ports at all, the port list keeps no selection.
            if (n_portName != "" && cbx_portName.Items.Contains(n_portName))
            {
                cbx_portName.SelectedIndex = cbx_portName.Items.IndexOf(n_portName);
            }
            else if (cbx_portName.Items.Count > 0) // select the first port by default
            {
                cbx_portName.SelectedIndex = 0;
            }

            if (n_baudRate != "" && cbx_baudRate.Items.Contains(n_baudRate))
            {
                cbx_baudRate.SelectedIndex = cbx_baudRate.Items.IndexOf(n_baudRate);
            }
            else // select the first baud rate by default
            {
                // Unlike the port list, this fallback does not check the count, so the baud list
                // needs at least one designer item or setting index 0 throws.
                cbx_baudRate.SelectedIndex = 0;
            }

            if (n_Parity != "" && cbx_Parity.Items.Contains(n_Parity))
            {
                cbx_Parity.SelectedIndex = cbx_Parity.Items.IndexOf(n_Parity);
            }
            else // select the first parity by default
            {
                cbx_Parity.SelectedIndex = 0;
            }

            tempGaugeContainer.LinearGauges[0].Pointers[0].Value = 0;

            // load the default configuration files (XML or SHV)
            bool foundConfig = false;
            
            commDebugArgStrings = new Dictionary<string, string>();

            // Only the exact string "Simulation Mode" selects the simulated configuration; file
            // extensions are matched case-sensitively, so a name ending in ".XML" loads nothing.
            if(configFile == "Simulation Mode")
            {
                Config.InitSim(180, 2); // allow up to 180kV, 2mA
                foundConfig = true;
            }
            else if (configFile.EndsWith(".xml") && File.Exists(configFile))
            {
                // The XML path counts as found once parsed, while the .shv loader's own return
                // value decides success.
                Config.Parse(configFile); // parse the given config file
                foundConfig = true;
            }
            else if(configFile.EndsWith(".shv") && File.Exists(configFile))
            {
                foundConfig = Config.LoadBinary(configFile); // load the binary-based config file
            }

            // After the message, the exception aborts construction of the form, so no window opens
            // without a configuration.
            if(!foundConfig)
            {
                MessageBox.Show("Valid configuration is missing! Please contact Northwind Instruments!");
                throw new System.Exception("Invalid configuration file: " + configFile);

            }

            if(!Config.isSimulation)
            {
                gConfigFile = configFile;



                // The debugger's command list is filled from the configured command names, and the
                // first one is selected.
                foreach (string cmd in Config.commands.Keys)
                {
                    cbx_commDebugCmd.Items.Add(cmd);
                }

                if (cbx_commDebugCmd.Items.Count > 0)
                {
                    cbx_commDebugCmd.SelectedIndex = 0;
                }
            }
            else
            {
                // In simulation mode there are no configured commands, so the whole comm-debugger
                // group is disabled.
                gb_commDebug.Enabled = false;
            }


            // process the configuration
            txt_cmdSetPartNumber.Text = MiriTra.Config.partNumber;
            txt_cmdSetRevision.Text = MiriTra.Config.protocolVersion.ToString();

            

            // Both setup calls run only after a configuration has been loaded above.
            ConfigureFaultIndicators();

            ConfigureUI();

            // get the seasoning options
            if (Config.seasoningProfiles.ContainsKey("Monthly"))
            {
                rb_monthlySeasoning.Enabled = true;
            }

            if (Config.seasoningProfiles.ContainsKey("Weekly"))
            {
                rb_weeklySeasoning.Enabled = true;
            }

            if (Config.seasoningProfiles.ContainsKey("Daily"))
            {
                rb_dailySeasoning.Enabled = true;
            }

            if (Config.seasoningProfiles.ContainsKey("NewTube"))
            {
                rb_newTubeSeasoning.Enabled = true;
            }

            // Every profile starts unchecked and the start button disabled.
            rb_monthlySeasoning.Checked = false;
            rb_weeklySeasoning.Checked = false;
            rb_dailySeasoning.Checked = false;
            rb_customProfile.Checked = false;
            btn_seasoningStartStop.Enabled = false;

            Monoblock = new Comms();

            txt_guiRevision.Text = Assembly.GetExecutingAssembly().GetName().Version.Build.ToString();

            if (n_connectOnStart)
            {
                Connect();
            }
            else
            {
                // Without connect-on-start, saved settings in ComType.dat are offered only when
                // the file exists and its contents are read back.
                if (File.Exists("ComType.dat"))
                {
                    string[] comms = Monoblock.ReadComSettings(@"ComType.dat");

                    DialogResult dialogResult = DialogResult.No;

                    if (comms != null)
                    {
                        // The saved record must have exactly six fields (port at index 1, baud at
                        // 2, parity at 4) and the saved port must exist now; a saved baud or
                        // parity missing from its list gives index -1, which clears that
                        // selection.
                        if (comms.Length == 6 && cbx_portName.Items.Contains(comms[1]))
                        {
                            dialogResult = MessageBox.Show("Would you like to reconnect using the saved settings?\n" + comms[1] + "," + comms[2] + "," + comms[4], "Previous Settings", MessageBoxButtons.YesNo);
                            cbx_portName.SelectedIndex = cbx_portName.Items.IndexOf(comms[1]);
                            cbx_baudRate.SelectedIndex = cbx_baudRate.Items.IndexOf(comms[2]);
                            cbx_Parity.SelectedIndex = cbx_Parity.Items.IndexOf(comms[4]);
                        }

                        // Declining the prompt, or having no usable record, disconnects and
                        // switches to tab index 1.
                        if (dialogResult == DialogResult.Yes)
                        {
                            Connect();
                        }
                        else
                        {
                            Monoblock.Disconnect();
                            tc_Main.SelectedIndex = 1;
                        }
                    }
                    else
                    {
                        // An unreadable settings file also lands on tab index 1, without a prompt.
                        tc_Main.SelectedIndex = 1;
                    }
                }
            }

            // Passing -1 for either coordinate keeps the designer's start position.
            if(nx >= 0 && ny >= 0)
            {
                this.StartPosition = FormStartPosition.Manual;
                this.Location = new Point(nx, ny);
            }

            // All three pages are captured before any is removed, because each removal shifts the
            // indices of the later tabs.
            engTab = tc_Main.TabPages[4];
            prodTab = tc_Main.TabPages[5];
            userTab = tc_Main.TabPages[6];

            tc_Main.TabPages.Remove(engTab);
            tc_Main.TabPages.Remove(prodTab);
            tc_Main.TabPages.Remove(userTab);

            // setup the comm transaction functions...
            Monoblock.PacketSent += new Comms.PacketSentRecv(Monoblock_PacketSent);
            Monoblock.PacketRecv += new Comms.PacketSentRecv(Monoblock_PacketRecv);

        }
        #endregion

        #region private functions

        #region blinking lights (aka the comm debugger)

        /// <summary>
        /// Shows each outgoing packet in the TX box: an unsupported command shows a text hint on
        /// red, a command error shows the bytes on red, and any other result shows the bytes on
        /// white.
        /// </summary>
        private void Monoblock_PacketSent(object sender, PacketEventArgs e)
        {
            CommResult res = e.result;

            if(res == CommResult.CmdNotSupported)
            {
                txt_commDebugTX.Text = "Not supported! (Missing args?)";
                txt_commDebugTX.BackColor = Color.Red;
            }
            else if(res == CommResult.CmdErr)
            {
                txt_commDebugTX.Text = ParseByteBuffer(e.data);
                txt_commDebugTX.BackColor = Color.Red;
            }
            else
            {
                txt_commDebugTX.Text = ParseByteBuffer(e.data);
                txt_commDebugTX.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Shows each reply in the RX box: a timeout shows "No response!" on yellow, a command
        /// error shows the bytes on red, and anything else shows them on white.
        /// </summary>
        private void Monoblock_PacketRecv(object sender, PacketEventArgs e)
        {
            CommResult res = e.result;

            if (res == CommResult.CmdTimeout)
            {
                txt_commDebugRX.Text = "No response!";
                txt_commDebugRX.BackColor = Color.Yellow;
            }
            else if(res == CommResult.CmdErr)
            {
                txt_commDebugRX.Text = ParseByteBuffer(e.data);
                txt_commDebugRX.BackColor = Color.Red;
            }
            else
            {
                txt_commDebugRX.Text = ParseByteBuffer(e.data);
                txt_commDebugRX.BackColor = Color.White;
            }
        }
        #endregion

        #region logging
        /// <summary>
        /// Each tick writes one line with the columns time, HV state, fault text, filament
        /// indicator 1, temperature, monitor 0, setpoint 0, monitor 1 and setpoint 1; the time uses
        /// the current culture's format.
        /// </summary>
        private void logTimer_Tick(object sender, EventArgs e)
        {
            string temp;
            string fault;
            string pSet;
            string iSet;

            temp = "N/A";
            fault = gFaultCode.ToString();

            if(gFaultCode == 0)
            {
                fault = "No fault";
            }
            else if(Config.faultList.ContainsKey(gFaultCode))
            {
                fault = Config.faultList[gFaultCode];
            }

            // Setpoints are written with three decimals; for example, 1.5 becomes "1.500".
            pSet = setpointContainer.NumericIndicators[0].Value.ToString("0.000");
            iSet = setpointContainer.NumericIndicators[1].Value.ToString("0.000");

            // While a setpoint is being edited, the value from before the edit is logged, so
            // half-typed input never reaches the file.
            if (keyTarget == setpointContainer.NumericIndicators[0])
            {
                pSet = oldValue.ToString("0.000");
            }
            else if (keyTarget == setpointContainer.NumericIndicators[1])
            {
                iSet = oldValue.ToString("0.000");
            }

            if (gTempAvail == true)
            {
                temp = tempGaugeContainer.LinearGauges[0].Pointers[0].Value.ToString();
            }
            logWriter.WriteLine(DateTime.Now.ToString() + "," + gHVOn.ToString() + "," + fault + "," + filamentSettingsContainer.NumericIndicators[1].Value.ToString() + 
                "," + temp +
                "," + monitorContainer.NumericIndicators[0].Value.ToString("0.000") + "," + pSet +
                "," + monitorContainer.NumericIndicators[1].Value.ToString("0.000") + "," + iSet);
        }

        #endregion

        #region pulsing
        /// <summary>
        /// Each 500 ms tick advances the A/B cycle; lbl_Spacer's text serves as the current cycle
        /// state, so kV, mA and HV commands go out only on the tick where the cycle changes, not on
        /// every tick.
        /// </summary>
        private void pulseTimer_Tick(object sender, EventArgs e)
        {
            if (connectionActive == true)
            {
                // Ticks with counter values below pulse_on_counts belong to Cycle A.
                if (pulse_counter < pulse_on_counts)
                {
                    if (lbl_Spacer.Text != "Cycle A")
                    {
                        lbl_Spacer.Text = "Cycle A";
                        setpointContainer.NumericIndicators[0].Value = pulseSetpointsAContainer.NumericIndicators[0].Value;
                        setpointContainer.NumericIndicators[1].Value = pulseSetpointsAContainer.NumericIndicators[1].Value;

                        // The new setpoints are sent in the order kV, then mA, then the HV state
                        // chosen for Cycle A.
                        Monoblock.SetKV(pulseSetpointsAContainer.NumericIndicators[0].Value);
                        Monoblock.SetMA(pulseSetpointsAContainer.NumericIndicators[1].Value);
                        Monoblock.SetHV(rb_cycleAHVOn.Checked);
                    }

                    pulse_counter++;
                }
                else if (pulse_counter >= pulse_on_counts && pulse_counter < (pulse_on_counts + pulse_off_counts))
                {
                    if (lbl_Spacer.Text != "Cycle B")
                    {
                        lbl_Spacer.Text = "Cycle B";
                        setpointContainer.NumericIndicators[0].Value = pulseSetpointsBContainer.NumericIndicators[0].Value;
                        setpointContainer.NumericIndicators[1].Value = pulseSetpointsBContainer.NumericIndicators[1].Value;

                        Monoblock.SetKV(pulseSetpointsBContainer.NumericIndicators[0].Value);

                        Monoblock.SetMA(pulseSetpointsBContainer.NumericIndicators[1].Value);

                        // Cycle B switches HV on or off according to its own radio button.
                        Monoblock.SetHV(rb_cycleBHVOn.Checked);
                    }

                    pulse_counter++;
                }
                else
                {
                    // With pulse_off_counts at zero, the label is already "Cycle A", so nothing is
                    // resent and the output stays on Cycle A.
                    if (lbl_Spacer.Text != "Cycle A")
                    {
                        lbl_Spacer.Text = "Cycle A";
                        setpointContainer.NumericIndicators[0].Value = pulseSetpointsAContainer.NumericIndicators[0].Value;
                        setpointContainer.NumericIndicators[1].Value = pulseSetpointsAContainer.NumericIndicators[1].Value;

                        Monoblock.SetKV(pulseSetpointsAContainer.NumericIndicators[0].Value);
                        Monoblock.SetMA(pulseSetpointsAContainer.NumericIndicators[1].Value);
                        Monoblock.SetHV(rb_cycleAHVOn.Checked);
                    }

                    pulse_counter = 1; // start from the beginning on Cycle A
                }
            }
            else // disconnected so we will stop...
            {
                // Losing the connection ends pulse mode at the next tick.
                stopPulseMode();
            }
        }

        #endregion

        /// <summary>
        /// Each 1 s tick runs one second of the seasoning profile; the grid's cells 0, 1 and 2 hold
        /// kV, mA and the seconds for each step.
        /// </summary>
        private void seasoningTimer_Tick(object sender, EventArgs e)
        {
            // highlight the active row...
            dgv_seasonProfile.Rows[seasonStep].Cells[0].Style.BackColor = Color.Yellow;
            dgv_seasonProfile.Rows[seasonStep].Cells[1].Style.BackColor = Color.Yellow;
            dgv_seasonProfile.Rows[seasonStep].Cells[2].Style.BackColor = Color.Yellow;

            // Counters change before the HV check, so the progress shown includes the tick on
            // which a run is aborted.
            seasonCurrentStepSec--;
            seasonTotalElapsed++;

            // For example, 150 of 600 seconds elapsed gives 25%, which is also written to the
            // status progress bar.
            int percent = (int)((double)seasonTotalElapsed / seasonTotalSeconds * 100.0);

            // The "0#" format pads to two digits; 450 seconds remaining shows as "07:30".
            string min = ((seasonTotalSeconds - seasonTotalElapsed) / 60).ToString("0#");
            string sec = ((seasonTotalSeconds - seasonTotalElapsed) % 60).ToString("0#");

            lbl_Seasoning.Text = "Seasoning (" + percent + "%, " + min + ":" + sec + " remaining)";
            prog_Seasoning.Value = percent;

            // The run is stopped if HV drops during seasoning, and the operator must restart it.
            // The tick ends there, so no further setpoints or HV switching follow.
            if (!gHVOn)
            {
                stopSeasoning();
                MessageBox.Show("HV turned off unexpectedly! Check system and click Start Seasoning to resume");
                return;
            }

            // The step is over, so its row turns green and the next row's time, kV and mA are
            // loaded.
            if (seasonCurrentStepSec <= 0)
            {
                seasonStep++;

                // highlight the row as done...
                dgv_seasonProfile.Rows[seasonStep - 1].Cells[0].Style.BackColor = Color.GreenYellow;
                dgv_seasonProfile.Rows[seasonStep - 1].Cells[1].Style.BackColor = Color.GreenYellow;
                dgv_seasonProfile.Rows[seasonStep - 1].Cells[2].Style.BackColor = Color.GreenYellow;

                if (seasonStep < dgv_seasonProfile.Rows.Count)
                {
                    // go to the next row...
                    seasonCurrentStepSec = int.Parse(dgv_seasonProfile.Rows[seasonStep].Cells[2].Value.ToString());
                    Monoblock.SetKV(double.Parse(dgv_seasonProfile.Rows[seasonStep].Cells[0].Value.ToString()));
                    Monoblock.SetMA(double.Parse(dgv_seasonProfile.Rows[seasonStep].Cells[1].Value.ToString()));

                    // The grid scrolls 5 rows once the active step is more than 7 rows below the
                    // first visible row, which keeps the running step in view.
                    if (seasonStep > dgv_seasonProfile.FirstDisplayedScrollingRowIndex + 7)
                    {
                        dgv_seasonProfile.FirstDisplayedScrollingRowIndex += 5;
                    }
                }
                else
                {
                    // done seasoning, reset this guy
                    Monoblock.SetHV(cb_stayOnAfterSeasoning.Checked);

                    foreach (DataGridViewRow row in dgv_seasonProfile.Rows)
                    {
                        row.Cells[0].Style.BackColor = Color.White;
                        row.Cells[1].Style.BackColor = Color.White;
                        row.Cells[2].Style.BackColor = Color.White;
                    }
                    lbl_Seasoning.Text = "";
                    prog_Seasoning.Visible = false;
                    lbl_Spacer.Visible = true;
                    seasoningTimer.Enabled = false;
                    btn_seasoningStartStop.Text = "Start Seasoning";
                    btn_seasoningStartStop.BackColor = Color.GreenYellow;
                    dgv_seasonProfile.Enabled = true;
                    MessageBox.Show("Seasoning has completed!");
                    seasoningStarted = false;

                    // restore at the end...
                    if (Config.seasoningProfiles.ContainsKey("Monthly"))
                    {
                        rb_monthlySeasoning.Enabled = true;
                    }

                    if (Config.seasoningProfiles.ContainsKey("Weekly"))
                    {
                        rb_weeklySeasoning.Enabled = true;
                    }

                    if (Config.seasoningProfiles.ContainsKey("Daily"))
                    {
                        rb_dailySeasoning.Enabled = true;
                    }

                    if (Config.seasoningProfiles.ContainsKey("NewTube"))
                    {
                        rb_newTubeSeasoning.Enabled = true;
                    }

                    rb_customProfile.Enabled = true;

                    btn_loadProfile.Enabled = true;
                    btn_saveProfile.Enabled = true;
                    btn_Clear.Enabled = true;

                    dgv_seasonProfile.Enabled = true;
                    // Adding rows is allowed again now that the run is over.
                    dgv_seasonProfile.AllowUserToAddRows = true;
                }
            }
        }
        #endregion
    }
}
