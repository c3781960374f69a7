/*
 * Implements the form's event handlers for the tool, status and configuration tabs, and they all
 * drive the shared Monoblock link. Seasoning profiles move between the grid and text files through
 * SeasoningProfile. Pulse mode alternates between two setpoint sets, and it is started and stopped
 * through a shared pulse_testing flag and pulseTimer. A CSV log is kept open in logWriter while
 * logTimer runs. The other handlers add or remove password-protected tabs, rebuild the fault LEDs
 * from Config.faultList, send raw debug commands, and relaunch the program as several tiled
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dundas.Gauges.WinControl;
using MiriTra;
using System.IO.Ports;
using System.Threading;
using System.IO;

namespace MonoblockX {
    public partial class MonoblockX : Form {

        private void btn_saveProfile_Click(object sender, System.EventArgs e) {
            // The profile must pass VerifySeasoningProfile before a file dialog opens, so a table
            // that fails it is never written.
            if (VerifySeasoningProfile()) {
                SaveFileDialog saveFile = new SaveFileDialog();

                saveFile.DefaultExt = "txt";
                saveFile.Filter = "ZENMERIO Seasoning Text File (*.txt)|*.txt";
                // The dialog starts in a "Seasoning Profiles" folder beside the running assembly,
                // not in the current working directory.
                saveFile.InitialDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Seasoning Profiles";

                DialogResult result = saveFile.ShowDialog();

                if (result == DialogResult.OK) {
                    Stream text = saveFile.OpenFile();

                    // The last grid row is left out of the step count, so 4 grid rows give 3
                    // profile steps.
                    int stepCount = dgv_seasonProfile.Rows.Count - 1;
                    MiriTra.SeasoningProfile sp = new MiriTra.SeasoningProfile(stepCount);

                    // Columns 0, 1 and 2 of each row become the step's kV, mA and duration in
                    // whole seconds, and they are parsed from the cell text.
                    for (int i = 0; i < stepCount; i++) {
                        sp.KV[i] = Double.Parse(dgv_seasonProfile.Rows[i].Cells[0].Value.ToString());
                        sp.mA[i] = Double.Parse(dgv_seasonProfile.Rows[i].Cells[1].Value.ToString());
                        sp.seconds[i] = Int32.Parse(dgv_seasonProfile.Rows[i].Cells[2].Value.ToString());
                    }

                    if (!sp.WriteToFile(text)) MessageBox.Show("Unable to write: " + saveFile.FileName, "Error");

                    // The dialog's stream is closed whether or not WriteToFile reported success.
                    text.Close();
                }
            } else {
                MessageBox.Show("Error verifying seasoning profile table. Please check your values!", "Error");
            }
        }

        // ****************************************
        // 		btn_loadProfile_Click
        // ****************************************
        private void btn_loadProfile_Click(object sender, System.EventArgs e) {

            OpenFileDialog openFile = new OpenFileDialog();

            openFile.DefaultExt = "txt";
            openFile.Filter = "ZENMERIO Seasoning Text File (*.txt)|*.txt";

            DialogResult result = openFile.ShowDialog();

            if (result == DialogResult.OK) {
                Stream text = openFile.OpenFile();

                // The profile starts with zero steps and is filled by ReadFromFile. The grid is
                // touched only if that read returns true.
                SeasoningProfile sp = new SeasoningProfile(0);
                if (sp.ReadFromFile(text)) {
                    LoadSeasoningData(sp);
                    // Checking the custom option marks the grid contents as loaded from a file
                    // rather than a built-in preset.
                    rb_customProfile.Checked = true;                // has loaded a custom profile
                }
                else {
                    MessageBox.Show("Unable to read: " + openFile.FileName, "Error");
                }

                text.Close();
            }
        }

        private void btn_pulseMode_Click(object sender, System.EventArgs e) {
            // There are three cases: idle and connected starts pulsing, and no connection shows a
            // message. Otherwise, meaning already pulsing while connected, pulsing stops. A run
            // that is already going while disconnected also gets the message and is not stopped
            // here.
            if (!pulse_testing && connectionActive) {
                startPulseMode();
            } else if (!connectionActive) {
                MessageBox.Show("Please ensure you're connected to the Monoblock unit before pulsing!");
            } else {
                stopPulseMode();
            }
        }

        private void startPulseMode() {
            
            // Both the on and off counts are raised to at least 2. When that happens, the matching
            // on-screen time field is reset to 1.
            if (pulse_on_counts < 2) {
                pulse_on_counts = 2;
                this.pulseModeTimeContainer.NumericIndicators[0].Value = 1;
            }

            if (pulse_off_counts < 2) {
                pulse_off_counts = 2;
                this.pulseModeTimeContainer.NumericIndicators[1].Value = 1;
            }


            btn_pulseMode.Text = "Stop";
            pulse_testing = true;
            pulseTimer.Enabled = true;

            // A run always begins in cycle A with the counter at 1. The main setpoint display is
            // set to cycle A's kV and mA so it matches what is sent to the unit.
            pulse_counter = 1;
            lbl_Spacer.Text = "Cycle A";

            setpointContainer.NumericIndicators[0].Value = pulseSetpointsAContainer.NumericIndicators[0].Value;
            setpointContainer.NumericIndicators[1].Value = pulseSetpointsAContainer.NumericIndicators[1].Value;
            Monoblock.SetKV(pulseSetpointsAContainer.NumericIndicators[0].Value);
            Monoblock.SetMA(pulseSetpointsAContainer.NumericIndicators[1].Value);
            // The HV state sent for cycle A follows its HV-on radio button.
            Monoblock.SetHV(rb_cycleAHVOn.Checked);
        }

        private void stopPulseMode() {
            btn_pulseMode.Text = "Start";
            pulse_testing = false;
            pulseTimer.Enabled = false;

            lbl_Spacer.Text = "";

            // Only high voltage is switched off. The kV and mA setpoints last sent remain on the
            // unit and in the display.
            Monoblock.SetHV(false);
        }

        private void btn_launchGUIs_Click(object sender, EventArgs e) {
            MultiGUICommCfg subform = new MultiGUICommCfg((int) (num_guiCount.Value));
            // Nothing happens unless the per-instance port dialog is confirmed. Its names, bauds
            // and paritys arrays are indexed by instance number below.
            if (subform.ShowDialog() != DialogResult.OK) return;

            string execFile = System.Reflection.Assembly.GetExecutingAssembly().Location;

            //close serial port to allow subordinate guis to use it
            Disconnect();

            // Calculate tiling of GUIs
            Size avalScreen = SystemInformation.PrimaryMonitorMaximizedWindowSize;
            // The tile grid is how many whole copies of this form fit on the maximized work area.
            // For example, a 1920x1040 area and a 600x500 form give 2 rows and 3 columns, spaced
            // 640 by 520.
            int rows = avalScreen.Height / this.Height;
            int cols = avalScreen.Width / this.Width;

            int spacingX = avalScreen.Width / cols;
            int spacingY = avalScreen.Height / rows;

            int posX = 0;
            int posY = 0;

            DialogResult result = MessageBox.Show("Would you like to create a shortcut for this configuration on the desktop?",
                                  "Batch File", MessageBoxButtons.YesNo);
            StreamWriter debugBatch = null;

            if (result == DialogResult.Yes) {
                // When a shortcut is wanted, a batch file named after the model number and
                // instance count is written to the desktop. It first changes to the executable's
                // folder so the bare program name in each start line resolves.
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                debugBatch = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\Monoblock  - " +
                    MiriTra.Config.modelNumber + " - " + (int)num_guiCount.Value + " GUIs.bat");
                debugBatch.WriteLine("@echo off");
                debugBatch.WriteLine("cd " + Path.GetDirectoryName(Application.ExecutablePath));
            }

            // Launch the rest of GUIs of the UHV Qty
            for (int x = 0; x < (int)num_guiCount.Value; x++) {
                // Instances fill each row left to right, then move down. With 3 columns, instance
                // 4 goes to column 1 of row 1, at 640, 520 in the example above.
                posX = (x % cols) * spacingX;
                posY = (x / cols) * spacingY;

                // Each child gets the shared config file, its own port name, baud and parity, and
                // its screen position on the command line.
                string arguments = "-s -F \"" + gConfigFile + "\" -p " + subform.names[x] + " -b " + subform.bauds[x] + " -P " +
                    subform.paritys[x] + " -c -x " + posX.ToString() + " -y " + posY.ToString();

                if (debugBatch != null) {
                    // The batch line repeats the exact arguments the child is started with, so
                    // running the shortcut later reproduces this layout.
                    debugBatch.WriteLine("start " + System.Reflection.Assembly.GetEntryAssembly().GetName().Name + " " + arguments);
                }

                System.Diagnostics.Process.Start(execFile, arguments);
            }

            if (debugBatch != null) {
                debugBatch.Flush();
                debugBatch.Close();
            }

            // This instance exits once all children are started, leaving the serial ports to them.
            System.Windows.Forms.Application.Exit();
        }

        private void pb_xrayState_DoubleClick(object sender, System.EventArgs e) {
            // The modifier must match exactly, so Ctrl+Shift or any other combination toggles
            // nothing. Each modifier toggles one tab: if the tab is hidden it is added after a
            // correct password, and if it is shown it is removed with no password.
            if (Control.ModifierKeys == Keys.Control) {
                if (!tc_Main.TabPages.Contains(engTab)) {
                    if (PasswordBox.Prompt(2, "<unlock-code>", "Please enter the password for Engineering Mode:",
                            "Incorrect Password, if you do not have the password for Engineering Mode please contact Contoso Instruments:")) {
                        tc_Main.TabPages.Add(engTab);
                        // The documentation button is shown and hidden together with the
                        // engineering tab.
                        btn_genDocs.Visible = true;
                    }

                } else {
                    tc_Main.TabPages.Remove(engTab);
                    btn_genDocs.Visible = false;
                }

            } else if (Control.ModifierKeys == Keys.Alt) {
                if (!tc_Main.TabPages.Contains(prodTab)) {
                    if (PasswordBox.Prompt(2, "<production-password>", "Please enter the password for Production Mode:",
                            "Incorrect Password, if you do not have the password for Production Mode please contact Contoso Instruments:")) {
                        tc_Main.TabPages.Add(prodTab);
                    }

                } else {
                    tc_Main.TabPages.Remove(prodTab);
                }

            } else if (Control.ModifierKeys == Keys.Shift) {
                if (!tc_Main.TabPages.Contains(userTab)) {
                    if (PasswordBox.Prompt(2, "<user-config-password>", "Please enter the password for User Configuration Mode:",
                        "Incorrect Password, if you do not have the password for User Configuration Mode please contact Contoso Instruments:")) {
                        tc_Main.TabPages.Add(userTab);

                        string r;


                        // When the user tab opens, the power setting is read back from the unit. A
                        // first reply character of "1" selects 50 W and any other value selects 20
                        // W, which matches the "1" and "0" sent by the power radio handlers. A
                        // failed command leaves the radios unchanged.
                        if (Monoblock.SendCommand("GetPower") == CommResult.CmdGood) {
                            r = Monoblock.GetReceivedData()[0].ToString();
                            if (r == "1") {
                                this.rb_50W_Setpoint.Checked = true;
                                this.rb_20W_Setpoint.Checked = false;
                            } else {
                                this.rb_50W_Setpoint.Checked = false;
                                this.rb_20W_Setpoint.Checked = true;
                            }
                        }


                        if (Monoblock.SendCommand("GetRampTime") == CommResult.CmdGood) {
                            r = Monoblock.GetReceivedData()[0].ToString();
                            // The ramp time reply is converted with the current culture's number
                            // format and shown in the first time setpoint field.
                            double tim = Convert.ToDouble(r);
                            this.timeSetpointsContainer.NumericIndicators[0].Value = tim;
                        }

                    }

                } else {
                    tc_Main.TabPages.Remove(userTab);
                }
            }
        }


        private void btn_Clear_Click(object sender, System.EventArgs e)
        {
            // Clearing the table also clears every profile choice and disables the start button,
            // so an empty profile cannot be started.
            dgv_seasonProfile.Rows.Clear();
            rb_customProfile.Checked = false;
            rb_dailySeasoning.Checked = false;
            rb_weeklySeasoning.Checked = false;
            rb_monthlySeasoning.Checked = false;
            rb_newTubeSeasoning.Checked = false;
            btn_seasoningStartStop.Enabled = false;
        }

        // ****************************************
        // 		ConfigureUI
        // ****************************************
        private void ConfigureUI() {

            // The temperature gauge is shown when the command table contains GetTemp, or in
            // simulation. gTempAvail records the same choice for other code to read.
            if (Config.commands.ContainsKey("GetTemp") || Config.isSimulation) {
                gTempAvail = true;
                tempGaugeContainer.Visible = true;
            } else {
                gTempAvail = false;
                tempGaugeContainer.Visible = false;
            }

            //Store a const calculated max fil presets value - at no extra cost it saves 2 division calculations per input presets value
            gMaxFilPreheat = 4095.0 / Config.phScaling;
        }

        // ****************************************
        // 		ConfigureFaultIndicators
        // ****************************************
        private void ConfigureFaultIndicators() {
            // Grab the "template" for our child indicators
            // and wipe out the collection
            StateIndicator iInterlockInd = faultContainer.StateIndicators["led_Interlock"];
            // The indicators and labels are looked up by name before the collections are cleared,
            // because clearing is what removes them from the container.
            StateIndicator iHighCurrentInd = faultContainer.StateIndicators["led_maHigh"];
            StateIndicator iHighVoltageInd = faultContainer.StateIndicators["led_kvHigh"];
            StateIndicator iLowCurrentInd = faultContainer.StateIndicators["led_maLow"];
            StateIndicator iLowVoltageInd = faultContainer.StateIndicators["led_kvLow"];
            StateIndicator iWdgInd = faultContainer.StateIndicators["led_wdgFault"];
            StateIndicator iArcFaultInd = faultContainer.StateIndicators["led_arcFault"];
            StateIndicator iTemperatureInd = faultContainer.StateIndicators["led_overTemp"];
            StateIndicator iPowerInd = faultContainer.StateIndicators["led_powerLimit"];
            StateIndicator iFilModeInd = faultContainer.StateIndicators["led_filLimit"];
            StateIndicator iFilStandbyInd = faultContainer.StateIndicators["led_filStandby"];

            GaugeLabel iInterlockLbl = faultContainer.Labels["lbl_Interlock"];
            GaugeLabel iHighCurrentLbl = faultContainer.Labels["lbl_maHigh"];
            GaugeLabel iHighVoltageLbl = faultContainer.Labels["lbl_kvHigh"];
            GaugeLabel iLowCurrentLbl = faultContainer.Labels["lbl_maLow"];
            GaugeLabel iLowVoltageLbl = faultContainer.Labels["lbl_kvLow"];
            GaugeLabel iWdgLbl = faultContainer.Labels["lbl_wdgFault"];
            GaugeLabel iArcFaultLbl = faultContainer.Labels["lbl_arcFault"];
            GaugeLabel iTemperatureLbl = faultContainer.Labels["lbl_overTemp"];
            GaugeLabel iPowerLbl = faultContainer.Labels["lbl_powerLimit"];
            GaugeLabel iFilModeLbl = faultContainer.Labels["lbl_filLimit"];
            GaugeLabel iFilStandbyLbl = faultContainer.Labels["lbl_filStandby"];

            // remove existing indicator and labels
            this.faultContainer.StateIndicators.Clear();
            this.faultContainer.Labels.Clear();

            //now go through all of our faults and set up our fault indicators and labels
            foreach (string fault in Config.faultList.Values) {
                switch (fault) {
                    case "interlockFault":
                        this.faultContainer.StateIndicators.Add(iInterlockInd);
                        this.faultContainer.Labels.Add(iInterlockLbl);
                        break;
                    case "overCurrentFault":
                        this.faultContainer.StateIndicators.Add(iHighCurrentInd);
                        this.faultContainer.Labels.Add(iHighCurrentLbl);
                        break;
                    case "overVoltageFault":
                        this.faultContainer.StateIndicators.Add(iHighVoltageInd);
                        this.faultContainer.Labels.Add(iHighVoltageLbl);
                        break;
                    case "underCurrentFault":
                        this.faultContainer.StateIndicators.Add(iLowCurrentInd);
                        this.faultContainer.Labels.Add(iLowCurrentLbl);
                        break;
                    case "underVoltageFault":
                        this.faultContainer.StateIndicators.Add(iLowVoltageInd);
                        this.faultContainer.Labels.Add(iLowVoltageLbl);
                        break;
                    case "watchdogFault":
                        this.faultContainer.StateIndicators.Add(iWdgInd);
                        this.faultContainer.Labels.Add(iWdgLbl);
                        break;
                    case "arcFault":
                        this.faultContainer.StateIndicators.Add(iArcFaultInd);
                        this.faultContainer.Labels.Add(iArcFaultLbl);
                        break;
                    case "overTempFault":
                        this.faultContainer.StateIndicators.Add(iTemperatureInd);
                        this.faultContainer.Labels.Add(iTemperatureLbl);
                        break;
                    case "powerFault":
                        this.faultContainer.StateIndicators.Add(iPowerInd);
                        this.faultContainer.Labels.Add(iPowerLbl);
                        break;
                    case "filLimitFault":
                        this.faultContainer.StateIndicators.Add(iFilModeInd);
                        this.faultContainer.Labels.Add(iFilModeLbl);
                        break;
                    case "filStandbyFault":
                        this.faultContainer.StateIndicators.Add(iFilStandbyInd);
                        this.faultContainer.Labels.Add(iFilStandbyLbl);
                        break;
                }
            }

            // Now let's reposition each fault
            int faultCount = this.faultContainer.StateIndicators.Count;
            if (faultCount > 0) {
                // The indicators share 95% of the container's height. In the offset, 100 /
                // faultCount is integer division. For example, 4 faults give a spacing of 23.75
                // and an offset of (100 - 3*25 + 23.75) / 8 = 6.09, and 3 faults give a spacing of
                // 31.67 and, using 33, an offset of 8.21.
                float spacing = 95.0f / this.faultContainer.StateIndicators.Count;
                float offset = (100 - (faultCount - 1) * (100 / faultCount) + spacing) / 8.0f;

                for (int x = 0; x < this.faultContainer.StateIndicators.Count; x++) {
                    this.faultContainer.StateIndicators[x].Location.Y = offset + (x * spacing);
                    // Each LED and label is 85% of its slot's height, which leaves a gap between
                    // neighbours.
                    this.faultContainer.StateIndicators[x].Size.Height = spacing * 0.85f;

                    this.faultContainer.Labels[x].Location.Y = offset + (x * spacing);
                    this.faultContainer.Labels[x].Size.Height = spacing * 0.85f;
                }
            }
        }



        // ****************************************
        // 		chk_commWatchdog_CheckedChanged
        // ****************************************
        private void chk_commWatchdog_CheckedChanged(object sender, EventArgs e) {
            if (this.chk_commWatchdog.Checked) {
                // The spinner's timeout is sent when the box is checked, and 0 is sent when it is
                // unchecked. watchdogTickler is set in step with it.
                Monoblock.SetWatchdog((int)num_wdgTimeout.Value);
                watchdogTickler = true;
            } else {
                Monoblock.SetWatchdog(0);
                watchdogTickler = false;
            }
        }

        private void btn_genDocs_Click(object sender, EventArgs e) {
            try {
                // The path is relative, so the HTML goes under the process's current working
                // directory. Any exception is shown as a message instead of being thrown.
                Config.GenerateHTML(@".\Documentation\output.html");
            } catch (Exception ex) {
                MessageBox.Show("Doc generation failed: " + ex.Message);
            }
        }

        private void btn_ResetFaults_Click(object sender, EventArgs e) {
            Monoblock.ResetFaults();
        }

        private void setpointModeChanged(object sender, EventArgs e) {
            // The filament field shows the raw value or the scaled current, depending on which
            // radio button is checked. If neither is checked, the field is left as it was.
            if (rb_Bits.Checked) {
                this.filamentSettingsContainer.NumericIndicators[0].Value = Monoblock.GetFilamentSetRaw();
            }else if (rb_Current.Checked) {
                this.filamentSettingsContainer.NumericIndicators[0].Value = Monoblock.GetFilamentSet();
            }
        }

        private void btn_pulseLoadSetpoints_Click(object sender, EventArgs e) {
            // The current setpoints are copied into both pulse cycles, with HV on for cycle A and
            // off for cycle B.
            this.rb_cycleAHVOn.Checked = true;
            this.rb_cycleAHVOff.Checked = false;
            this.rb_cycleBHVOn.Checked = false;
            this.rb_cycleBHVOff.Checked = true;

            this.pulseSetpointsAContainer.NumericIndicators[0].Value =
                    this.setpointContainer.NumericIndicators[0].Value;
            this.pulseSetpointsAContainer.NumericIndicators[1].Value =
                this.setpointContainer.NumericIndicators[1].Value;

            this.pulseSetpointsBContainer.NumericIndicators[0].Value =
                    this.setpointContainer.NumericIndicators[0].Value;
            this.pulseSetpointsBContainer.NumericIndicators[1].Value =
                this.setpointContainer.NumericIndicators[1].Value;
        }

        private void btn_logStart_Click(object sender, EventArgs e) {

            // The log timer's Enabled state is what tells whether logging is running.
            if (!logTimer.Enabled) {
                StartLogging();
            } else {
                StopLogging();
            }            
        }

        private void StartLogging() {
            try {
                // The file is opened for append, so repeated runs add to the same CSV. This is why
                // the browse dialog does not warn about overwriting.
                logWriter = new StreamWriter(txt_logFilename.Text, true);

                if (logWriter.BaseStream.CanWrite) {
                    // The first header line reads the firmware revision from the unit.
                    logWriter.WriteLine("Log started on " + DateTime.Now.ToString() + ","
                        + Config.modelNumber + ",DSP=" + Monoblock.GetFirmwareRev()[0]);
                    logWriter.WriteLine("Timestamp,\t\tHV Status,\tFault Status,\tFil Current,\tOil Temp,\t" +
                        "KV Monitor,\tKV Setpoint,\tmA Monitor,\tmA Setpoint");

                    btn_logStart.Text = "Stop";
                    // The interval spinner is in seconds, so a value of 5 becomes 5000 ms.
                    logTimer.Interval = (int)num_logInterval.Value * 1000;
                    // The file, browse and interval controls stay disabled while logging, so they
                    // cannot change during a run.
                    btn_logBrowse.Enabled = false;
                    txt_logFilename.Enabled = false;
                    num_logInterval.Enabled = false;
                    // we don't want to lose logging in event of a crash. 
                    logWriter.AutoFlush = true;
                    logTimer.Enabled = true;
                }

            } catch (Exception ex) {
                MessageBox.Show("Unable to open file at: " + txt_logFilename.Text + " for logging!");
                Logger.Write(Logger.Levels.log_critical, "Failed to start logging in to file: " + txt_logFilename.Text +
                    " with exception: " + ex.ToString());
                // On failure the partly opened writer is closed, and the buttons stay in their
                // Start state.
                if (logWriter != null) logWriter.Close();
            }
        }

        private void StopLogging() {
            // The timer is stopped before the writer is closed, so no later tick writes to a
            // closed stream.
            logTimer.Enabled = false;
            logWriter.Flush();
            logWriter.Close();

            btn_logStart.Text = "Start";
            btn_logBrowse.Enabled = true;
            txt_logFilename.Enabled = true;
            num_logInterval.Enabled = true;
        }

        private void btn_logBrowse_Click(object sender, EventArgs e) {
            SaveFileDialog saveFile = new SaveFileDialog();

            saveFile.DefaultExt = "csv";
            saveFile.Filter = "ZENMERIO Comma Separated Log File (*.csv)|*.csv";
            saveFile.OverwritePrompt = false;

            if (saveFile.ShowDialog() == DialogResult.OK) {
                txt_logFilename.Text = saveFile.FileName;
            }
        }

        private void rb_commDebugAutoPollOn_CheckedChanged(object sender, EventArgs e) {
            autoPolling.Enabled = rb_commDebugAutoPollOn.Checked;
        }

        private void cbx_commDebugCmd_SelectedIndexChanged(object sender, EventArgs e) {
            string cmd = (string)cbx_commDebugCmd.SelectedItem;
            // The last argument text used for each command is remembered. A command seen for the
            // first time starts with an empty string.
            if (!commDebugArgStrings.ContainsKey(cmd)) { commDebugArgStrings.Add(cmd, ""); }
            txt_commDebugArgs.Text = commDebugArgStrings[cmd];
        }

        private void btn_commDebugSend_Click(object sender, EventArgs e) {
            try {
                string cmd = (string)cbx_commDebugCmd.SelectedItem;

                // The arguments are split on commas without trimming, so "1, 2" sends "1" and "
                // 2". Empty text sends an empty argument array.
                if (txt_commDebugArgs.Text.Length > 0) {
                    // arguments for test cmd window are comma separated
                    string[] args = txt_commDebugArgs.Text.Split(",".ToCharArray());
                    Monoblock.SendCommand(Config.commands[cmd], args);
                } else {
                    Monoblock.SendCommand(Config.commands[cmd], new string[] { });
                }

                // The argument text is saved only if the send did not throw. Lookup or send
                // errors, including an unknown command or no selection, end up in the message box.
                commDebugArgStrings[cmd] = txt_commDebugArgs.Text;
            } catch (Exception ex2) {
                MessageBox.Show("Failed to send debug command with:\n" + ex2.Message);
            }
        }

        /// <summary>
        /// Printable ASCII bytes from 32 to 126 are copied as characters, zero bytes are dropped,
        /// and every other byte appears in hex. For example, 0x41, 0x0D, 0x00 gives "A&lt;0Dh&gt;".
        /// </summary>
        private string ParseByteBuffer(byte[] buf) {
            string outData = "";

            foreach (byte b in buf) {
                if (b >= 32 && b <= 126) {
                    outData = outData + (char)b;
                } else if (b > 0) {
                    outData = outData + "<" + b.ToString("X2") + "h>";
                }
            }

            return outData;
        }


        private void rb_20W_Setpoint_Click(object sender, EventArgs e) {
            // "0" selects the 20 W limit. The unit is put into remote mode before the PowerLimit
            // command is sent.
            String setpoint = "0";
            this.rb_20W_Setpoint.Checked = true;
            this.rb_50W_Setpoint.Checked = false;
            Monoblock.SetRemoteMode();
            Monoblock.SendCommand("PowerLimit", setpoint);
        }

        private void rb_50W_Setpoint_Click(object sender, EventArgs e) {
            // "1" selects the 50 W limit, which is the same value GetPower reports for 50 W.
            string setpoint = "1";
            this.rb_20W_Setpoint.Checked = false;
            this.rb_50W_Setpoint.Checked = true;
            Monoblock.SetRemoteMode();
            Monoblock.SendCommand("PowerLimit", setpoint);
        }

        private void unlock_fmw_bt_Click(object sender, EventArgs e) {
            string fmw_unlock_id = "<unlock-code>";
            // Remote mode is set first, then the UserConfig command is sent with the fixed code.
            Monoblock.SetRemoteMode();
            Monoblock.SendCommand("UserConfig", fmw_unlock_id);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // The designer's components container is disposed only on an explicit dispose, and the
            // base Form then releases its own resources.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
