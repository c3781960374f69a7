/*
 * Drives the operator screen of an X-ray monoblock over a serial link. A polling timer runs one
 * query per tick and copies good results into the gauges, the fault lights and the HV indicators.
 * When a status query fails, the timer drops into a probing mode that tries to reconnect. Clicking
 * a setpoint display arms it for keyboard entry, and keystrokes build a scratch string that Enter
 * sends to the unit; the shared fields keyTarget, oldValue, scratchPad and decInput carry that
 * edit across the click, key, leave and load handlers. Connect, InitialConnect and Disconnect move
 * the link between states, and the seasoning methods verify a step grid, then apply its first kV
 * and mA and switch HV on.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MiriTra;
using System.IO.Ports;
using Dundas.Gauges.WinControl;

namespace MonoblockX
{
    public partial class MonoblockX : Form
    {
        /// <summary>
        /// Polling state machine. Each tick while connected runs one slot of gMainCommState, so a
        /// full cycle of readings takes nine ticks. Slot 3 reads the temperature, slot 4 the
        /// filament current, and slot 5 only uses up a tick. While disconnected, each tick instead
        /// probes the link and tries to re-establish it.
        /// </summary>
        private void autoPolling_Tick(object sender, EventArgs e)
        {
            // connectionActive picks the branch. In the shown code it is set by InitialConnect on
            // success and by a good probe below, and cleared by slot 6 or Disconnect.
            if(connectionActive)
            {
                txt_connectStatus.Text = "Connected";
                txt_connectStatus.BackColor = Color.GreenYellow;
                lbl_comStatus.Text = "Com Status: Connected";
                lbl_comStatus.BackColor = Color.GreenYellow;
                // returnValue is copied into a display only after GetLastResult reports CmdGood,
                // so a failed read leaves the display at its previous value.
                double returnValue = 0;
                
                switch(gMainCommState)
                {
                    case 0:
                        // Slot 0: the kV readback goes to index 0 of both the main monitor and the
                        // aux readback.
                        returnValue = Monoblock.GetKV();
                        if(Monoblock.GetLastResult() == CommResult.CmdGood)
                        {
                            monitorContainer.NumericIndicators[0].Value = returnValue;
                            auxReadbackContainer.NumericIndicators[0].Value = returnValue;
                        }
                        break;
                    case 1:
                        returnValue = Monoblock.GetKVSet();
                        // The setpoint display is refreshed only when it is not the armed edit
                        // target. Otherwise the poll would overwrite digits the operator is
                        // typing.
                        if(keyTarget != setpointContainer.NumericIndicators[0] && Monoblock.GetLastResult() == CommResult.CmdGood)
                            setpointContainer.NumericIndicators[0].Value = returnValue;
                        break;
                    case 2:
                        returnValue = Monoblock.GetMA();
                        if(Monoblock.GetLastResult() == CommResult.CmdGood)
                        {
                            monitorContainer.NumericIndicators[1].Value = returnValue;
                            auxReadbackContainer.NumericIndicators[1].Value = returnValue;
                        }
                        break;
                    case 3:
                        returnValue = Monoblock.GetTemp();
                        if(Monoblock.GetLastResult() == CommResult.CmdGood)
                            tempGaugeContainer.LinearGauges[0].Pointers[0].Value = returnValue;
                        break;
                    case 4:
                        returnValue = Monoblock.GetFilament();
                        if(Monoblock.GetLastResult() == CommResult.CmdGood)
                            filamentSettingsContainer.NumericIndicators[1].Value = returnValue;
                        break;
                    case 5:
                        break;
                    case 6:
                        // Slot 6: element 0 of the status is the HV state. Only the text "1"
                        // counts as on, and any other value is treated as off.
                        OrderedDictionary statusStrings = Monoblock.GetStatus();
                        if(Monoblock.GetLastResult() == CommResult.CmdGood)
                        {
                            string tempString = statusStrings[0].ToString();
                            if(tempString == "1")
                            {
                                gHVOn = true;
                                lbl_auxHV.Text = "HV ON";
                                lbl_auxHV.BackColor = Color.GreenYellow;
                                pb_onOffSwitch.Image = global::MonoblockX.Properties.Resources.on_switch_150x100;
                                pb_xrayState.Image = global::MonoblockX.Properties.Resources.xray;
                                // The filament standby light is the inverse of HV: 0 while HV is
                                // on, 1 while it is off.
                                faultContainer.StateIndicators["led_filStandby"].Value = 0;
                            }
                            else
                            {
                                gHVOn = false;
                                lbl_auxHV.Text = "HV OFF";
                                lbl_auxHV.BackColor = Color.Red;
                                pb_onOffSwitch.Image = global::MonoblockX.Properties.Resources.off_switch_150x100;
                                pb_xrayState.Image = global::MonoblockX.Properties.Resources.blank;
                                faultContainer.StateIndicators["led_filStandby"].Value = 1;
                            }
                        }

                        // The same edit guard as slot 1 applies, here for the mA setpoint at index
                        // 1. GetMASet is only called when GetStatus succeeded.
                        if(keyTarget != setpointContainer.NumericIndicators[1] && Monoblock.GetLastResult() == CommResult.CmdGood)
                            setpointContainer.NumericIndicators[1].Value = Monoblock.GetMASet();
                        // This reads the result of GetMASet when it ran, otherwise the result of
                        // GetStatus, so a failure of either one sends the next tick into the
                        // probing branch. Slot 6 is the only slot that clears connectionActive on
                        // failure.
                        if(Monoblock.GetLastResult() != CommResult.CmdGood)
                            connectionActive = false;
                        break;
                    case 7:
                        uint returnedData = 0;
                        // Slot 7 uses raw command names and parses the first received field as an
                        // unsigned integer. A reply that doesn't parse leaves the display
                        // unchanged. The two queries are independent, so a failing kV query still
                        // lets the mA query run.
                        if(Monoblock.SendCommand("GetKVComp") == CommResult.CmdGood)
                        {
                            if(UInt32.TryParse(Monoblock.GetReceivedData()[0].ToString(), out returnedData))
                                compensationContainer.NumericIndicators[0].Value = returnedData;
                        }
                        if(Monoblock.SendCommand("GetMAComp") == CommResult.CmdGood)
                        {
                            if(UInt32.TryParse(Monoblock.GetReceivedData()[0].ToString(), out returnedData))
                                compensationContainer.NumericIndicators[1].Value = returnedData;
                        }
                        break;
                    case 8:
                        //faults
                        CommResult faultResult;
                        try
                        {
                            // A query that fails or throws keeps the last known fault code, and
                            // the lights and label stay as they were.
                            byte faultCode = Monoblock.GetFaults();
                            faultResult = Monoblock.GetLastResult();
                            if(faultResult == CommResult.CmdGood)
                                gFaultCode = faultCode;
                        }
                        catch
                        {
                            // Any exception from the query counts as a failed result, so neither
                            // branch below touches the lights or the label.
                            faultResult = CommResult.CmdErr;
                        }
                        // A code found in Config.faultList clears all ten lights and then lights
                        // the one it names. A code of 0 that isn't a key of faultList shows "No
                        // Faults". Any other code leaves the display as it was.
                        if(faultResult == CommResult.CmdGood && Config.faultList.ContainsKey(gFaultCode))
                        {
                            //Turn off all lights first
                            faultContainer.StateIndicators["led_overTemp"].Value = 0;
                            faultContainer.StateIndicators["led_arcFault"].Value = 0;
                            faultContainer.StateIndicators["led_maHigh"].Value = 0;
                            faultContainer.StateIndicators["led_maLow"].Value = 0;
                            faultContainer.StateIndicators["led_kvLow"].Value = 0;
                            faultContainer.StateIndicators["led_kvHigh"].Value = 0;
                            faultContainer.StateIndicators["led_wdgFault"].Value = 0;
                            faultContainer.StateIndicators["led_powerLimit"].Value = 0;
                            faultContainer.StateIndicators["led_Interlock"].Value = 0;
                            faultContainer.StateIndicators["led_filLimit"].Value = 0;

                            //Now set new faults and display in the fault window
                            lbl_faultStatus.Text = "FAULT!";
                            // The label defaults to red "FAULT!". Only the interlock case replaces
                            // it with yellow "Interlock open!". A fault name with no case here
                            // leaves every light off while the label still reads FAULT!.
                            lbl_faultStatus.BackColor = Color.Red;

                            switch(Config.faultList[gFaultCode])
                            {
                                case "overTempFault":
                                    faultContainer.StateIndicators["led_overTemp"].Value = 1;
                                    break;
                                case "arcFault":
                                    faultContainer.StateIndicators["led_arcFault"].Value = 1;
                                    break;
                                case "overCurrentFault":
                                    faultContainer.StateIndicators["led_maHigh"].Value = 1;
                                    break;
                                case "underCurrentFault":
                                    faultContainer.StateIndicators["led_maLow"].Value = 1;
                                    break;
                                case "underVoltageFault":
                                    faultContainer.StateIndicators["led_kvLow"].Value = 1;
                                    break;
                                case "overVoltageFault":
                                    faultContainer.StateIndicators["led_kvHigh"].Value = 1;
                                    break;
                                case "watchdogFault":
                                    faultContainer.StateIndicators["led_wdgFault"].Value = 1;
                                    break;
                                case "powerFault":
                                    faultContainer.StateIndicators["led_powerLimit"].Value = 1;
                                    break;
                                case "interlockFault":
                                    faultContainer.StateIndicators["led_Interlock"].Value = 1;
                                    lbl_faultStatus.Text = "Interlock open!";
                                    lbl_faultStatus.BackColor = Color.Yellow;
                                    break;
                                case "filLimitFault":
                                    faultContainer.StateIndicators["led_filLimit"].Value = 1;
                                    break;
                            }
                        }
                        else if(faultResult == CommResult.CmdGood && gFaultCode == 0)
                        {
                            lbl_faultStatus.Text = "No Faults";
                            lbl_faultStatus.BackColor = Color.GreenYellow;
                            //Turn off all lights
                            faultContainer.StateIndicators["led_overTemp"].Value = 0;
                            faultContainer.StateIndicators["led_arcFault"].Value = 0;
                            faultContainer.StateIndicators["led_maHigh"].Value = 0;
                            faultContainer.StateIndicators["led_maLow"].Value = 0;
                            faultContainer.StateIndicators["led_kvLow"].Value = 0;
                            faultContainer.StateIndicators["led_kvHigh"].Value = 0;
                            faultContainer.StateIndicators["led_wdgFault"].Value = 0;
                            faultContainer.StateIndicators["led_powerLimit"].Value = 0;
                            faultContainer.StateIndicators["led_Interlock"].Value = 0;
                            faultContainer.StateIndicators["led_filLimit"].Value = 0;
                        }

                        // The watchdog is tickled once per full cycle, every nine ticks, whatever
                        // the fault query returned, and only while watchdogTickler is set.
                        if(watchdogTickler)
                            Monoblock.TickleWatchdog();
                        break;
                }
                // The slot advances on every connected tick even when its query failed. Example:
                // slot 8 gives 9, and 9 % 9 gives 0, so the cycle restarts at the kV read.
                gMainCommState++;
                gMainCommState %= 9;  //currently 9 blocks above
            }
            else
            {
                // Probing branch: the link is open but not confirmed, so the screen shows Waiting.
                txt_connectStatus.Text = "Waiting...";
                txt_connectStatus.BackColor = Color.Yellow;
                lbl_comStatus.Text = "Com Status: Waiting...";
                lbl_comStatus.BackColor = Color.Yellow;

                // State 2 sets the fault lights apart from the 0/1 used while connected and the -1
                // that Disconnect sets.
                foreach(StateIndicator ind in faultContainer.StateIndicators)
                    ind.Value = 2;


                Monoblock.GetKV();  //doing a dummy get to see if connection is still live before reestablishing
                // A good reply confirms the link and reruns InitialConnect to reload scaling,
                // model and firmware. A CommDisconnected state tears everything down and alerts
                // the operator. Any other failure just waits for the next tick.
                if(Monoblock.GetLastResult() == CommResult.CmdGood)
                {
                    connectionActive = true;
                    InitialConnect();
                }
                else if(Monoblock.GetCommState() == CommState.CommDisconnected)
                {
                    Disconnect();
                    MessageBox.Show("Connection was unexpectedly closed!\nCheck cables!", "Connection lost!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Arms a setpoint display for keyboard entry. This is ignored while the seasoning timer
        /// runs. An edit already in progress is cancelled first and its value restored, so one
        /// armed target is kept in keyTarget at a time.
        /// </summary>
        private void monitorContainer_Click(object sender, EventArgs e)
        {
            // The casts assume a mouse click on a GaugeContainer. Attaching this handler to
            // another control or event throws InvalidCastException.
            MouseEventArgs mouseEvent = (MouseEventArgs)e;
            GaugeContainer gc = (GaugeContainer)sender;

            if(!seasoningTimer.Enabled)
            {
                if(keyTarget != null)
                {
                    keyTarget.Value = oldValue;
                    keyTarget.BackColor = Color.OliveDrab;
                    decInput = false;
                    scratchPad = "";
                    oldValue = 0;
                    keyTarget = null;
                }

                foreach(NumericIndicator indicator in gc.NumericIndicators)
                {
                    // Indicator Location and Size are percentages of the container, so they are
                    // scaled to pixels. Example: Location.Y 20 and Height 10 in a 300 px container
                    // match clicks between 60 and 90 px. Only the vertical coordinate is tested.
                    if(mouseEvent.Y > ((indicator.Location.Y / 100.0) * gc.Height) &&
                        mouseEvent.Y < ((indicator.Location.Y + indicator.Size.Height) / 100f * gc.Height) &&  // if your y is between the top left corner and (top left + height current element)
                        indicator.Name.EndsWith("Setpoint"))    //only allow Setpoints to be changed
                    {
                        // OliveDrab marks an idle indicator and Yellow an armed one. Arming saves
                        // the current value in oldValue and clears the display to 0 for typing.
                        if(indicator.BackColor == Color.OliveDrab)  //guard against continual click events
                        {
                            indicator.BackColor = Color.Yellow;
                            oldValue = indicator.Value;
                            indicator.Value = 0;
                            keyTarget = indicator;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Edits the armed indicator and does nothing when none is armed. Handled codes are 27 Esc,
        /// 48 to 57 digits, 0x2E point, 8 backspace and 13 Enter. Any other key is ignored.
        /// </summary>
        private void monitorContainer_KeyPress(object sender, KeyPressEventArgs e)
        {
            if(keyTarget != null)
            {
                int keyChar = e.KeyChar;
                // Esc restores oldValue and clears the edit state without sending anything to the
                // unit.
                if(keyChar == 27)  //cancel edit
                {
                    keyTarget.BackColor = Color.OliveDrab;
                    keyTarget.Value = oldValue;
                    scratchPad = "";
                    oldValue = 0;
                    decInput = false;
                    keyTarget = null;
                }
                else if(keyChar >= 48 && keyChar <= 57)  //number pressed
                {
                    // Each digit reparses the whole scratchPad. Example: "1", then "12", then
                    // "12." plus "5" gives 12.5.
                    scratchPad += e.KeyChar.ToString();
                    keyTarget.Value = Double.Parse(scratchPad);
                }
                else if(keyChar == 0x2E && !scratchPad.Contains("."))  //decimal pressed, once
                {
                    // A leading point becomes "0." so that the next digit parses, for example
                    // "0.5". The displayed value doesn't change until that digit arrives.
                    if(scratchPad == "")
                    {
                        scratchPad = "0";
                    }
                    scratchPad += e.KeyChar.ToString();
                }
                else if(keyChar == 8)  //backspace pressed
                {
                    // Backspace on an empty scratchPad does nothing.
                    if(scratchPad.Length > 0)
                    {
                        scratchPad = scratchPad.Remove(scratchPad.Length - 1);
                        // Removing the last character can leave "", which fails to parse, so the
                        // catch shows 0. Example: "5" becomes "" and the display shows 0.
                        try
                        {
                            if(!decInput)
                            {
                                keyTarget.Value = Double.Parse(scratchPad);
                            }
                            else
                            {
                                // This branch keeps the integer part of the displayed value and
                                // reads scratchPad as the fraction. Example: 12.3 with scratchPad
                                // "4" gives 12 + 0.4 = 12.4.
                                int temp = (int)keyTarget.Value;
                                keyTarget.Value = temp + Double.Parse("0." + scratchPad);
                            }
                        }
                        catch
                        {
                            keyTarget.Value = 0;
                        }
                    }
                }
                else if(keyChar == 13)  //enter pressed
                {
                    // The edit state is cleared before dispatch, but keyTarget is kept until after
                    // the switch because its Name and Value pick and feed the command.
                    uint compValue = 0;

                    oldValue = 0;
                    decInput = false;
                    scratchPad = "";
                    keyTarget.BackColor = Color.OliveDrab;

                    switch(keyTarget.Name)
                    {
                        case "14seg_kvSetpoint":
                            // Every setpoint that goes to the unit first puts it in remote mode.
                            Monoblock.SetRemoteMode();
                            Monoblock.SetKV(keyTarget.Value);
                            break;
                        case "14seg_maSetpoint":
                            Monoblock.SetRemoteMode();
                            Monoblock.SetMA(keyTarget.Value);
                            break;
                        case "14seg_phSetpoint":
                            Monoblock.SetRemoteMode();
                            // The limit depends on the unit radio: raw bits are capped at 4095,
                            // current at gMaxFilPreheat. Values over the limit are not sent, yet
                            // the display keeps the typed number. If neither radio is checked,
                            // nothing is sent.
                            if(rb_Bits.Checked)
                            {
                                if(keyTarget.Value <= 4095)
                                    Monoblock.SetFilamentRaw((int)keyTarget.Value);
                            }
                            else if(rb_Current.Checked)
                            {
                                if(keyTarget.Value <= gMaxFilPreheat)
                                    Monoblock.SetFilament(keyTarget.Value);
                            }
                            break;
                        case "14seg_rampTimeSetpoint":
                            Monoblock.SetRemoteMode();
                            // Ramp time is sent as the text of the displayed double.
                            Monoblock.SendCommand("RampTime", keyTarget.Value.ToString());
                            break;
                        case "14seg_aTimeSetpoint":
                            //compensate for having steps of 0.5s, with a minimum of 2 counts
                            pulse_on_counts = (int)(pulseModeTimeContainer.NumericIndicators[0].Value * 2);
                            if(pulse_on_counts < 2)
                                pulse_on_counts = 2;
                            pulseModeTimeContainer.NumericIndicators[0].Value = pulse_on_counts / 2.0;
                            break;
                        case "14seg_bTimeSetpoint":
                            // Off time follows the same rule. Example: 5.2 s gives 10 counts and
                            // is shown as 5.0.
                            pulse_off_counts = (int)(pulseModeTimeContainer.NumericIndicators[1].Value * 2);
                            if(pulse_off_counts < 2)
                                pulse_off_counts = 2;
                            pulseModeTimeContainer.NumericIndicators[1].Value = pulse_off_counts / 2.0;
                            break;
                        case "14seg_kvCompSetpoint":
                            // The cast to uint drops the fraction, so 12.9 is sent as "12".
                            compValue = (uint)compensationContainer.NumericIndicators[0].Value;
                            // CmdNotSupported is reported to the operator. Other failures give no
                            // message.
                            if(Monoblock.SendCommand("SetKVComp", compValue.ToString()) == CommResult.CmdNotSupported)
                                MessageBox.Show("This Monoblock model does not support KV temperature compensation!", "Error");
                            break;
                        case "14seg_maCompSetpoint":
                            compValue = (uint)compensationContainer.NumericIndicators[1].Value;
                            if(Monoblock.SendCommand("SetMAComp", compValue.ToString()) == CommResult.CmdNotSupported)
                                MessageBox.Show("This Monoblock model does not support mA temperature compensation!", "Error");
                            break;
                    }
                    // Clearing keyTarget last disarms the indicator, so the next poll may refresh
                    // it again.
                    keyTarget = null;
                }
            }
        }
        /// <summary>
        /// The connect button toggles. It opens the port when disconnected or in CommConfigured, and
        /// otherwise disconnects.
        /// </summary>
        private void Connect()
        {
            if(Monoblock.GetCommState() == CommState.CommDisconnected || Monoblock.GetCommState() == CommState.CommConfigured)
            {
                // Any parity text other than the three cases leaves Parity.None.
                Parity parity = Parity.None;
                switch(cbx_Parity.SelectedItem.ToString())
                {
                    case "None":
                        parity = Parity.None;
                        break;
                    case "Even":
                        parity = Parity.Even;
                        break;
                    case "Odd":
                        parity = Parity.Odd;
                        break;
                }

                // CommConfigured reconnects with the stored settings, so the combo boxes are read only
                // for a fresh connection.
                if(Monoblock.GetCommState() == CommState.CommConfigured)
                    Monoblock.Connect();
                else
                    Monoblock.Connect(cbx_portName.SelectedItem.ToString(), int.Parse(cbx_baudRate.SelectedItem.ToString()), parity);

                // After the port opens, the screen shows Waiting until a confirmed link is
                // reported. The serial settings stay locked while connected. Polling starts only
                // after InitialConnect has run.
                if(Monoblock.GetLastResult() == CommResult.CmdGood)
                {
                    txt_connectStatus.Text = "Waiting...";
                    txt_connectStatus.BackColor = Color.Yellow;
                    lbl_comStatus.Text = "Com Status: Waiting...";
                    lbl_comStatus.BackColor = Color.Yellow;

                    btn_Connect.Text = "Disconnect";

                    cbx_portName.Enabled = false;
                    cbx_baudRate.Enabled = false;
                    cbx_Parity.Enabled = false;

                    InitialConnect();
                    autoPolling.Enabled = true;
                    rb_commDebugAutoPollOn.Checked = true;
                }
                else
                {
                    // On failure nothing else changes, and the button keeps its Connect text.
                    MessageBox.Show("Failed to open connection over " + cbx_portName.SelectedItem.ToString());
                }
            }
            else
            {
                Disconnect();
            }
        }
        /// <summary>
        /// Closes the link and returns the screen to idle. Fault lights go to -1, the serial
        /// settings unlock and polling stops. It is called from Connect's toggle and from the timer
        /// when the unit reports CommDisconnected.
        /// </summary>
        private void Disconnect()
        {
            Monoblock.Disconnect();
            connectionActive = false;
            txt_connectStatus.Text = "Not Connected";
            txt_connectStatus.BackColor = Color.Red;
            lbl_comStatus.Text = "Com Status: Disconnected";
            lbl_comStatus.BackColor = Color.Red;

            //turn off all faults on disconnect
            lbl_faultStatus.Text = "";
            lbl_faultStatus.BackColor = Control.DefaultBackColor;
            foreach(StateIndicator ind in faultContainer.StateIndicators)
                ind.Value = -1;

            btn_Connect.Text = "Connect";

            cbx_portName.Enabled = true;
            cbx_baudRate.Enabled = true;
            cbx_Parity.Enabled = true;

            // Resetting the title removes the model number that InitialConnect appended.
            this.Text = "MonoblockX";
            autoPolling.Enabled = false;
            rb_commDebugAutoPollOn.Checked = false;
        }
        private void btn_Connect_Click(object sender, EventArgs e)
        {
            Connect();
        }
        /// <summary>
        /// Leaving the container cancels an armed edit. The value and both colours are restored, so
        /// the half-typed value is never sent.
        /// </summary>
        private void monitorContainer_Leave(object sender, EventArgs e)
        {
            if(keyTarget != null)
            {
                keyTarget.BackColor = Color.OliveDrab;
                keyTarget.BackGradientEndColor = Color.GreenYellow;
                keyTarget.Value = oldValue;
                scratchPad = "";
                oldValue = 0;
                decInput = false;
                keyTarget = null;
            }
        }

        /// <summary>
        /// Runs the same edit reset at form load, so keyTarget starts out cleared.
        /// </summary>
        private void MonoblockX_Load(object sender, EventArgs e)
        {
            if(keyTarget != null)
            {
                keyTarget.BackColor = Color.OliveDrab;
                keyTarget.BackGradientEndColor = Color.GreenYellow;
                keyTarget.Value = oldValue;
                scratchPad = "";
                oldValue = 0;
                decInput = false;
                keyTarget = null;
            }
        }

        /// <summary>
        /// Reads scaling and model number, puts Config.modelNumber in the title, then reads the
        /// firmware revision. Only a good firmware reply shows the revision, saves the comm
        /// settings to ComType.dat and sets connectionActive. The scaling and model results are not
        /// checked here. Exceptions are logged and swallowed, leaving connectionActive as it was.
        /// </summary>
        private void InitialConnect()
        {
            try
            {
                Logger.Write(Logger.Levels.log_info, "Initial connection, retrieving scaling...");
                Monoblock.GetScaling();
                Logger.Write(Logger.Levels.log_info, "Initial connection, retrieving model number...");
                Monoblock.GetModelNumber();
                Logger.Write(Logger.Levels.log_info, "Initial connection, retrieving firmware revision...");
                this.Text = "MonoblockX - " + Config.modelNumber;
                string[] fwRev = Monoblock.GetFirmwareRev();
                CommResult resultFirmware = Monoblock.GetLastResult();
                if(resultFirmware == CommResult.CmdGood)
                {
                    // The last element of the returned array is taken as the revision. An empty
                    // array would throw and end up in the catch below.
                    Logger.Write(Logger.Levels.log_info, "Initial connection, received firmware revision: " + fwRev[fwRev.Length - 1]);
                    txt_dspRevision.Text = fwRev[fwRev.Length - 1];
                    Logger.Write(Logger.Levels.log_info, "Initial connection, saving communication settings...");
                    Monoblock.WriteComSettings("ComType.dat");
                    Logger.Write(Logger.Levels.log_info, "Initial connection completed!");
                    connectionActive = true;
                }
                else
                {
                    Logger.Write(Logger.Levels.log_info, "Initial connection failed to retrieve firmware revision with: " + resultFirmware);
                    Logger.Write(Logger.Levels.log_error, "Initial connection failed to retrieve firmware revision with: " + resultFirmware);
                }
            }
            catch(Exception e)
            {
                Logger.Write(Logger.Levels.log_error, "Exception during initial connection with: " + e.ToString());
            }
        }

        /// <summary>
        /// CheckedChanged fires on both check and uncheck. The profile loads only on check, but the
        /// progress reset runs in both cases. The profile key must exist in
        /// Config.seasoningProfiles, or the lookup throws.
        /// </summary>
        private void rb_monthlySeasoning_CheckedChanged(object sender, EventArgs e)
        {
            if(rb_monthlySeasoning.Checked)
                LoadSeasoningData(Config.seasoningProfiles["Monthly"]);
            lbl_Seasoning.Text = "";
            lbl_Spacer.Visible = true;
            prog_Seasoning.Visible = false;
            prog_Seasoning.Value = 0;
            seasoningStarted = false;
        }

        private void rb_weeklySeasoning_CheckedChanged(object sender, EventArgs e)
        {
            if(rb_weeklySeasoning.Checked)
                LoadSeasoningData(Config.seasoningProfiles["Weekly"]);
            lbl_Seasoning.Text = "";
            lbl_Spacer.Visible = true;
            prog_Seasoning.Visible = false;
            prog_Seasoning.Value = 0;
            seasoningStarted = false;
        }

        private void rb_dailySeasoning_CheckedChanged(object sender, EventArgs e)
        {
            if(rb_dailySeasoning.Checked)
                LoadSeasoningData(Config.seasoningProfiles["Daily"]);
            lbl_Seasoning.Text = "";
            lbl_Spacer.Visible = true;
            prog_Seasoning.Visible = false;
            prog_Seasoning.Value = 0;
            seasoningStarted = false;
        }

        private void rb_newTubeSeasoning_CheckedChanged(object sender, EventArgs e)
        {
            if(rb_newTubeSeasoning.Checked)
                LoadSeasoningData(Config.seasoningProfiles["NewTube"]);
            lbl_Seasoning.Text = "";
            lbl_Spacer.Visible = true;
            prog_Seasoning.Visible = false;
            prog_Seasoning.Value = 0;
            seasoningStarted = false;
        }
        /// <summary>
        /// The custom profile loads nothing and keeps whatever is in the grid. It only enables the
        /// start button.
        /// </summary>
        private void rb_customProfile_CheckedChanged(object sender, EventArgs e)
        {
            if(rb_customProfile.Checked)
                btn_seasoningStartStop.Enabled = true;
            lbl_Seasoning.Text = "";
            lbl_Spacer.Visible = true;
            prog_Seasoning.Visible = false;
            prog_Seasoning.Value = 0;
            seasoningStarted = false;
        }

        /// <summary>
        /// loadingProfile stops CellValueChanged from switching to the custom profile while the
        /// grid is filled. Rows.Add(steps) adds that many blank rows, so KV, mA and seconds must
        /// each hold at least steps entries.
        /// </summary>
        private void LoadSeasoningData(SeasoningProfile profile)
        {
            loadingProfile = true;
            dgv_seasonProfile.Rows.Clear();
            dgv_seasonProfile.Rows.Add(profile.steps);
            for(int i = 0; i < profile.steps; i++)
            {
                dgv_seasonProfile.Rows[i].Cells[0].Value = profile.KV[i];
                dgv_seasonProfile.Rows[i].Cells[1].Value = profile.mA[i];
                dgv_seasonProfile.Rows[i].Cells[2].Value = profile.seconds[i];
            }
            dgv_seasonProfile.RefreshEdit();
            cb_stayOnAfterSeasoning.Checked = profile.stayOnAfterSeasoning;
            loadingProfile = false;
            lbl_Seasoning.Text = "";
            lbl_Spacer.Visible = true;
            prog_Seasoning.Visible = false;
            prog_Seasoning.Value = 0;
            seasoningStarted = false;
            btn_seasoningStartStop.Enabled = true;
        }

        /// <summary>
        /// Any user edit to the grid selects the custom profile. It also clears seasoningStarted,
        /// so the next start begins over instead of offering to resume.
        /// </summary>
        private void dgv_seasonProfile_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if(!loadingProfile)
            {
                rb_customProfile.Checked = true;
                rb_dailySeasoning.Checked = false;
                rb_weeklySeasoning.Checked = false;
                rb_dailySeasoning.Checked = false;
                lbl_Seasoning.Text = "";
                lbl_Spacer.Visible = true;
                prog_Seasoning.Visible = false;
                prog_Seasoning.Value = 0;
                seasoningStarted = false;
            }
        }
        
        /// <summary>
        /// Deletes blank rows and repeats until a pass removes none. It then needs at least one row
        /// besides the last, and each of those rows must parse kV and mA as double and seconds as
        /// int. The last row is skipped throughout because the grid keeps it as the new-row
        /// placeholder.
        /// </summary>
        private bool VerifySeasoningProfile()
        {
            //Verify profile table and remove empty rows
            int removedRows = 0;
            do
            {
                removedRows = 0;
                // The loop runs over a copied list, so removing rows doesn't disturb the
                // enumeration.
                foreach(DataGridViewRow row in dgv_seasonProfile.Rows.Cast<DataGridViewRow>().ToList())
                {
                    if(row != dgv_seasonProfile.Rows[dgv_seasonProfile.Rows.Count - 1] &&  //no need to try and delete if it's the last row
                        row.Cells[0].Value == null && row.Cells[1].Value == null && row.Cells[2].Value == null)
                    {
                        dgv_seasonProfile.Rows.Remove(row);
                        removedRows++;
                    }
                }
            } while(removedRows > 0);


            bool verified = true;
            // A count of 1 or less means only the placeholder row is left.
            if(dgv_seasonProfile.Rows.Count <= 1)
                verified = false;
            foreach(DataGridViewRow row in dgv_seasonProfile.Rows)
            {
                try
                {
                    // A null cell makes ToString throw, and the catch marks the profile invalid.
                    // So a row filled in only partly fails the check.
                    if(row != dgv_seasonProfile.Rows[dgv_seasonProfile.Rows.Count - 1])
                    {
                        double temp = Double.Parse(row.Cells[0].Value.ToString());
                        temp = Double.Parse(row.Cells[1].Value.ToString());
                        temp = int.Parse(row.Cells[2].Value.ToString());
                    }
                }
                catch
                {
                    verified = false;
                }
            }

            return verified;
        }

        /// <summary>
        /// The timer's Enabled flag is the running state, so the same button starts and stops.
        /// </summary>
        private void btn_seasoningStartStop_Click(object sender, EventArgs e)
        {
            if(!seasoningTimer.Enabled)
                startSeasoning();
            else
                stopSeasoning();
        }

        private void startSeasoning()
        {
            // Start needs three things: a verified grid, a confirmed link and gFaultCode 0. The
            // first failing check picks the message shown below.
            bool profileFilled = VerifySeasoningProfile();
            if(profileFilled && connectionActive && gFaultCode == 0)
            {
                DialogResult dr = DialogResult.No;
                // The resume prompt appears only after an earlier start. Yes keeps the step and
                // elapsed time, No starts over, and Cancel aborts. On a first start dr stays No,
                // so the counters reset.
                if(seasoningStarted)
                    dr = MessageBox.Show("Press yes to resume seasoning, press no to start over,if you select cancel seasoning will not be performed.", "Resume Seasoning", MessageBoxButtons.YesNoCancel);
                
                if(dr == DialogResult.No)  //note from above, on reclick this no generates a new start
                {
                    seasonStep = 0;
                    // Progress resets to step 0 with that row's seconds, and every row is painted
                    // red.
                    seasonCurrentStepSec = int.Parse(dgv_seasonProfile.Rows[0].Cells[2].Value.ToString());
                    seasonTotalElapsed = 0;
                    foreach(DataGridViewRow dgv in dgv_seasonProfile.Rows)
                    {
                        dgv.Cells[0].Style.BackColor = System.Drawing.Color.Red;
                        dgv.Cells[1].Style.BackColor = System.Drawing.Color.Red;
                        dgv.Cells[2].Style.BackColor = System.Drawing.Color.Red;
                    }
                }
                else if(dr == DialogResult.Cancel)  //they clicked cancel
                {
                    return;
                }

                // The HV warning is the last chance to back out. Cancel returns before anything is
                // sent to the unit.
                dr = MessageBox.Show("High voltage will be applied when you click OK.", "High Voltage Warning", MessageBoxButtons.OKCancel);
                if(dr == DialogResult.Cancel)
                {
                    return;
                }

                btn_seasoningStartStop.Text = "Stop Seasoning";
                btn_seasoningStartStop.BackColor = Color.Red;
                seasoningTimer.Enabled = true;
                seasoningStarted = true;

                // Turning off AllowUserToAddRows removes the placeholder row. The total below can
                // then parse every row without meeting its null cells.
                dgv_seasonProfile.AllowUserToAddRows = false;
                dgv_seasonProfile.Enabled = false;
                dgv_seasonProfile.ClearSelection();
                // Yellow marks the step that is running now.
                dgv_seasonProfile.Rows[seasonStep].Cells[0].Style.BackColor = System.Drawing.Color.Yellow;
                dgv_seasonProfile.Rows[seasonStep].Cells[1].Style.BackColor = System.Drawing.Color.Yellow;
                dgv_seasonProfile.Rows[seasonStep].Cells[2].Style.BackColor = System.Drawing.Color.Yellow;

                // Remote mode comes first, then the step's kV and mA, then HV on. gHVOn is set at
                // once instead of waiting for the next status poll.
                Monoblock.SetRemoteMode();
                Monoblock.SetKV(Double.Parse(dgv_seasonProfile.Rows[seasonStep].Cells[0].Value.ToString()));
                Monoblock.SetMA(Double.Parse(dgv_seasonProfile.Rows[seasonStep].Cells[1].Value.ToString()));
                Monoblock.SetHV(true);
                gHVOn = true;

                prog_Seasoning.Visible = true;
                lbl_Spacer.Visible = false;

                // The profile controls stay locked until stopSeasoning, so the running grid cannot
                // change.
                rb_monthlySeasoning.Enabled = false;
                rb_weeklySeasoning.Enabled = false;
                rb_dailySeasoning.Enabled = false;
                rb_newTubeSeasoning.Enabled = false;
                rb_customProfile.Enabled = false;
                btn_loadProfile.Enabled = false;
                btn_saveProfile.Enabled = false;
                btn_Clear.Enabled = false;
                dgv_seasonProfile.FirstDisplayedScrollingRowIndex = 0;

                // This is the total run length used for progress; verification accepted only
                // whole seconds.
                seasonTotalSeconds = 0;
                // Example: rows of 30, 60 and 90 seconds give seasonTotalSeconds 180.
                foreach(DataGridViewRow dgv in dgv_seasonProfile.Rows)
                {
                    seasonTotalSeconds += int.Parse(dgv.Cells[2].Value.ToString());
                }

                // An armed edit is cancelled because clicks are ignored while seasoning runs, so
                // it could not be finished in the usual way.
                if(keyTarget != null)
                {
                    keyTarget.Value = oldValue;
                    keyTarget.BackColor = Color.OliveDrab;
                    keyTarget.BackGradientEndColor = Color.GreenYellow;
                    decInput = false;
                    scratchPad = "";
                    oldValue = 0;
                    keyTarget = null;
                }
            }
            else if(!profileFilled)
            {
                // The checks run in order, so an invalid grid is reported even when the unit is
                // also disconnected.
                MessageBox.Show("Error verifying seasoning profile table. Please check your values!", "Error");
            }
            else if(!connectionActive)
            {
                MessageBox.Show("Please ensure you're connected to the Monoblock unit before seasoning!", "Not connected");
            }
            else
            {
                MessageBox.Show("Faults present! Check system status!", "Faults present");
            }
        }

        /// <summary>
        /// Switches HV off first, then unlocks the grid and controls. seasoningStarted is left set,
        /// so the next start offers to resume. A profile radio is re-enabled only when its profile
        /// key exists in the configuration.
        /// </summary>
        private void stopSeasoning()
        {
            Monoblock.SetHV(false);
            btn_seasoningStartStop.Text = "Start Seasoning";
            btn_seasoningStartStop.BackColor = Color.GreenYellow;
            dgv_seasonProfile.Enabled = true;
            dgv_seasonProfile.AllowUserToAddRows = true;
            seasoningTimer.Enabled = false;
            if(Config.seasoningProfiles.ContainsKey("Monthly"))
                rb_monthlySeasoning.Enabled = true;
            if(Config.seasoningProfiles.ContainsKey("Weekly"))
                rb_weeklySeasoning.Enabled = true;
            if(Config.seasoningProfiles.ContainsKey("Daily"))
                rb_dailySeasoning.Enabled = true;
            if(Config.seasoningProfiles.ContainsKey("NewTube"))
                rb_newTubeSeasoning.Enabled = true;
            rb_customProfile.Enabled = true;
            btn_loadProfile.Enabled = true;
            btn_saveProfile.Enabled = true;
            btn_Clear.Enabled = true;
        }

        /// <summary>
        /// Toggles HV from the unit's reported state: "1" turns it off, anything else turns it on.
        /// Not-connected and timeout results show a message, and other failures do nothing.
        /// </summary>
        private void pb_onOffSwitch_Click(object sender, EventArgs e)
        {
            OrderedDictionary statusStrings = Monoblock.GetStatus();
            if(Monoblock.GetLastResult() == CommResult.CmdGood)
            {
                if((string)Monoblock.GetStatus()[0] == "1")  //HV is on
                    Monoblock.SetHV(false);
                else
                    Monoblock.SetHV(true);
            }
            else if(Monoblock.GetLastResult() == CommResult.CmdNotConnected || Monoblock.GetLastResult() == CommResult.CmdTimeout)
            {
                MessageBox.Show("Please ensure you're connected to the Monoblock unit before trying to enable High Voltage!", "Not connected");
            }
        }
    }
}
