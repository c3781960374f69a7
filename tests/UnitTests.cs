using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dundas.Gauges.WinControl;
using MiriTra;
using Xunit;

namespace Tests
{
    /// <summary>The program on a serial port with the supply stand-in at the other end.</summary>
    public class UnitTests
    {
        /// <summary>
        /// Uses the unit's pty path as the port, 9600 baud and parity None, with no auto-connect;
        /// dir lets a later session reuse an earlier session's folder.
        /// </summary>
        static FormSession Start(Unit unit, string config = null, string dir = null)
        {
            return new FormSession(config ?? Repo.ConfigXml, unit.Port, "9600", "None", false, dir);
        }

        /// <summary>Ctrl, Alt or Shift double-click on the x-ray picture, as a user does it.</summary>
        internal static void ServiceClick(FormSession s, string modifier)
        {
            // The picture is on the first tab, which is selected and painted before its position
            // on screen is taken.
            s.Get<TabControl>("tc_Main").SelectedIndex = 0;
            Ui.Pump(200);
            System.Drawing.Point p = Ui.Centre(s.Get<PictureBox>("pb_xrayState"));
            // The modifier is held down over two left clicks 60 ms apart, so the form sees a
            // modified double-click; XDo pumps the message loop while xdotool runs, so the form
            // handles the events as they come.
            Ui.XDo("mousemove " + p.X + " " + p.Y + " sleep 0.2 keydown " + modifier + " sleep 0.2 click --repeat 2 --delay 60 1 sleep 0.2 keyup " + modifier);
            Ui.Pump(300);
        }

        static bool HasTab(FormSession s, string name)
        {
            // A service tab counts as shown when it is present in TabPages under this Name.
            return s.Get<TabControl>("tc_Main").TabPages.Cast<TabPage>().Any(t => t.Name == name);
        }

        [Fact]
        public void ConnectReadsModelAndFirmwareSavesSettingsAndTheNextStartReconnects()
        {
            using (Unit unit = Unit.Serial(null, "--firmware", "2.7"))
            using (Dialogs d = new Dialogs())
            {
                string dir;
                using (FormSession s = Start(unit))
                {
                    dir = s.Dir;
                    Assert.True(s.Connect());
                    // The title carries the model name read from the unit on connect.
                    Assert.Equal("MonoblockX - MBX-50", s.Form.Text);
                    Assert.Equal("2.7", s.Get<TextBox>("txt_dspRevision").Text);
                    // Connecting saves the link as six lines in the session folder: link type,
                    // port, baud, data bits, parity and stop bits.
                    Assert.Equal(new[] { "SERIAL", unit.Port, "9600", "8", "None", "One" }, File.ReadAllLines(Path.Combine(dir, "ComType.dat")));
                }
                // Queued before the second form starts, so its reconnect prompt is answered Yes.
                d.Answer("Yes");
                // Uses the same folder, so the new form finds ComType.dat and offers the saved
                // link, though no port is passed this time.
                using (FormSession s = new FormSession(Repo.ConfigXml, dir: dir))
                {
                    Assert.Equal("Would you like to reconnect using the saved settings?\n" + unit.Port + ",9600,None", d.Last);
                    Assert.True(Ui.Until(() => s.Status == "Connected"));
                    Assert.Equal(unit.Port, s.Get<ComboBox>("cbx_portName").SelectedItem);
                }
            }
        }

        [Fact]
        public void ScreenFollowsTheUnitSetpointsHVTemperatureFilamentFaultsAndReset()
        {
            using (Unit unit = Unit.Serial())
            using (FormSession s = Start(unit))
            {
                Assert.True(s.Connect());
                GaugeContainer setpoints = s.Gauge("setpointContainer");
                GaugeContainer monitor = s.Gauge("monitorContainer");
                Ui.Type(s.Form, setpoints, "14seg_kvSetpoint", "30\r");
                Ui.Type(s.Form, setpoints, "14seg_maSetpoint", "0.8\r");
                Assert.True(unit.Printed("SetKV 2457"));
                Assert.True(unit.Printed("SetMA 3276"));
                Ui.Type(s.Form, s.Gauge("filamentSettingsContainer"), "14seg_phSetpoint", "1024\r");
                // The filament setpoint is typed in bits, so 1024 is sent unchanged.
                Assert.True(unit.Printed("SetFilament 1024"));

                Ui.Click(s.Form, "pb_onOffSwitch_Click");
                Assert.True(unit.Printed("ProgHV 1"));
                Assert.True(Ui.Until(() => s.Get<bool>("gHVOn") && Math.Abs(monitor.NumericIndicators[0].Value - 30) < 0.02
                    && Math.Abs(monitor.NumericIndicators[1].Value - 0.8) < 0.001));
                // The filament readback in current follows 1024 × 2.5 / 4095 ≈ 0.625.
                Assert.True(Ui.Until(() => Math.Abs(s.Gauge("filamentSettingsContainer").NumericIndicators["14seg_filRdbk"].Value - 0.625) < 0.001));
                LinearPointer thermometer = s.Gauge("tempGaugeContainer").LinearGauges[0].Pointers[0];
                Assert.True(Ui.Until(() => thermometer.Value > 26));
                // The kV setpoint display still shows 30, to one decimal place, after the
                // readbacks have arrived.
                Assert.Equal(30, setpoints.NumericIndicators[0].Value, 1);

                double hot = thermometer.Value;
                Ui.Click(s.Form, "pb_onOffSwitch_Click");
                // Switching off drops kV to 0 and lets the temperature fall below the reading
                // taken while hot.
                Assert.True(Ui.Until(() => !s.Get<bool>("gHVOn") && monitor.NumericIndicators[0].Value == 0 && thermometer.Value < hot));

                // 48 kV is above 90 % of the unit's 50 kV full scale.
                Ui.Type(s.Form, setpoints, "14seg_kvSetpoint", "48\r");
                Ui.Click(s.Form, "pb_onOffSwitch_Click");
                GaugeContainer faults = s.Gauge("faultContainer");
                ToolStripStatusLabel faultStatus = s.Get<ToolStripStatusLabel>("lbl_faultStatus");
                Assert.True(Ui.Until(() => faults.StateIndicators["led_kvHigh"].Value == 1 && faultStatus.Text == "FAULT!"));
                // The trip also clears gHVOn.
                Assert.False(s.Get<bool>("gHVOn"));
                Ui.Click(s.Form, "btn_ResetFaults_Click");
                Assert.True(Ui.Until(() => faults.StateIndicators["led_kvHigh"].Value == 0 && faultStatus.Text == "No Faults"));
            }
        }

        [Fact]
        public void WatchdogIsArmedAndTickledByThePollAndTripsWhenThePollStops()
        {
            using (Unit unit = Unit.Serial())
            using (FormSession s = Start(unit))
            {
                Assert.True(s.Connect());
                // A 3-second timeout; ticking the box sends SetWatchdog with that value.
                s.Get<NumericUpDown>("num_wdgTimeout").Value = 3;
                s.Get<CheckBox>("chk_commWatchdog").Checked = true;
                Assert.True(unit.Printed("SetWatchdog 3"));
                // Six seconds, two full timeouts, with the poll running must pass with no fault
                // line, because each poll feeds the watchdog.
                Ui.Pump(6000);
                Assert.DoesNotContain(unit.Lines, l => l.StartsWith("fault"));

                s.Get<RadioButton>("rb_commDebugAutoPollOff").Checked = true;
                Assert.True(unit.Printed("fault watchdogFault (6)", 10000));
                // The fault light only changes once the poll runs again and reads the fault.
                s.Get<RadioButton>("rb_commDebugAutoPollOn").Checked = true;
                Assert.True(Ui.Until(() => s.Gauge("faultContainer").StateIndicators["led_wdgFault"].Value == 1));

                // Unchecking sends 0 and disarms the watchdog before the reset, so the fault does
                // not come straight back.
                s.Get<CheckBox>("chk_commWatchdog").Checked = false;
                Assert.True(unit.Printed("SetWatchdog 0"));
                Ui.Click(s.Form, "btn_ResetFaults_Click");
                Assert.True(Ui.Until(() => s.Get<ToolStripStatusLabel>("lbl_faultStatus").Text == "No Faults"));
            }
        }

        [Fact]
        public void ServiceTabsNeedTheirPasswordsAndHideAgain()
        {
            using (FormSession s = new FormSession("Simulation Mode"))
            using (Dialogs d = new Dialogs())
            {
                // Both wrong answers are queued for the first double-click, which must use them
                // both, because the next answer queued is meant to unlock.
                d.Password("wrong").Password("still wrong");
                ServiceClick(s, "ctrl");
                // A wrong password raises no message box and leaves no PasswordBox open.
                Assert.True(Ui.Until(() => d.Messages.Count == 0 && !Application.OpenForms.OfType<global::MonoblockX.PasswordBox>().Any()));
                Assert.False(HasTab(s, "tab_Engineering"));

                // The right code after a Ctrl double-click adds Engineering; the production
                // password after an Alt double-click adds Production.
                d.Password("<unlock-code>");
                ServiceClick(s, "ctrl");
                Assert.True(Ui.Until(() => HasTab(s, "tab_Engineering")));
                d.Password("<production-password>");
                ServiceClick(s, "alt");
                Assert.True(Ui.Until(() => HasTab(s, "tab_Production")));

                // Another Ctrl double-click, with no answer queued, removes Engineering and leaves
                // Production in place.
                ServiceClick(s, "ctrl");
                Assert.True(Ui.Until(() => !HasTab(s, "tab_Engineering")));
                Assert.True(HasTab(s, "tab_Production"));
            }
        }

        [Fact]
        public void EngineeringDebuggerAutoPollAndFilamentInBitsAndCurrent()
        {
            using (Unit unit = Unit.Serial())
            using (FormSession s = Start(unit))
            using (Dialogs d = new Dialogs())
            {
                Assert.True(s.Connect());
                // Turning auto-poll off stops the polling timer, so only debugger sends reach the
                // unit; the line count is kept to prove it.
                s.Get<RadioButton>("rb_commDebugAutoPollOff").Checked = true;
                Assert.False(Ui.Get<System.Windows.Forms.Timer>(s.Form, "autoPolling").Enabled);
                int lines = unit.Lines.Count;

                s.Get<ComboBox>("cbx_commDebugCmd").SelectedItem = "SetKV";
                s.Get<TextBox>("txt_commDebugArgs").Text = "1000";
                Ui.Click(s.Form, "btn_commDebugSend_Click");
                Assert.True(unit.Printed("SetKV 1000"));
                // Only the start of the outgoing frame is compared, since the text after the
                // argument is not fixed by this test.
                Assert.StartsWith("<02h>SV,1000,", s.Get<TextBox>("txt_commDebugTX").Text);
                Assert.StartsWith("<02h>SV", s.Get<TextBox>("txt_commDebugRX").Text);
                // A white RX background goes with a good reply.
                Assert.Equal(System.Drawing.Color.White, s.Get<TextBox>("txt_commDebugRX").BackColor);

                s.Get<ComboBox>("cbx_commDebugCmd").SelectedItem = "GetKVSet";
                s.Get<TextBox>("txt_commDebugArgs").Text = "";
                Ui.Click(s.Form, "btn_commDebugSend_Click");
                Assert.Contains("VS,1000,", s.Get<TextBox>("txt_commDebugRX").Text);

                s.Get<ComboBox>("cbx_commDebugCmd").SelectedItem = "SetKV";
                // SetKV takes one argument, so "1,2" is refused before sending and TX turns red.
                s.Get<TextBox>("txt_commDebugArgs").Text = "1,2";
                Ui.Click(s.Form, "btn_commDebugSend_Click");
                Assert.Equal("Not supported! (Missing args?)", s.Get<TextBox>("txt_commDebugTX").Text);
                Assert.Equal(System.Drawing.Color.Red, s.Get<TextBox>("txt_commDebugTX").BackColor);

                // With auto-poll off nothing else reached the unit.
                Assert.Equal(lines + 1, unit.Lines.Count);

                GaugeContainer filament = s.Gauge("filamentSettingsContainer");
                Ui.Type(s.Form, filament, "14seg_phSetpoint", "1024\r");
                Assert.True(unit.Printed("SetFilament 1024"));
                // Switching to current converts the shown setpoint, so 1024 bits read as 0.625.
                s.Get<RadioButton>("rb_Current").Checked = true;
                Assert.Equal(0.625, filament.NumericIndicators[0].Value, 3);
                Ui.Type(s.Form, filament, "14seg_phSetpoint", "1.25\r");
                // 1.25 typed in current mode goes out as 1.25 / 2.5 × 4095 = 2047.5, printed as
                // 2047 bits.
                Assert.True(unit.Printed("SetFilament 2047"));
                s.Get<RadioButton>("rb_Bits").Checked = true;
                Assert.Equal(2047, filament.NumericIndicators[0].Value);
                Assert.Empty(d.Messages);
            }
        }

        [Fact]
        public void UserConfigurationReadsPowerAndRampWhenOpenedAndSetsThem()
        {
            using (Unit unit = Unit.Serial())
            using (FormSession s = Start(unit))
            using (Dialogs d = new Dialogs())
            {
                Assert.True(s.Connect());
                Comms comms = s.Get<Comms>("Monoblock");
                // Power limit and ramp time are set on the unit through Comms before the tab
                // opens, so the values shown must come from a read made on opening.
                comms.SendCommand("PowerLimit", "0");
                comms.SendCommand("RampTime", "1.5");

                d.Password("<user-config-password>");
                ServiceClick(s, "shift");
                Assert.True(Ui.Until(() => HasTab(s, "tab_userConfig")));
                // PowerLimit 0 shows as the 20 W choice, and clicking 50 W below sends 1.
                Assert.True(s.Get<RadioButton>("rb_20W_Setpoint").Checked);
                Assert.Equal(1.5, s.Gauge("timeSetpointsContainer").NumericIndicators[0].Value);

                Ui.Click(s.Form, "rb_50W_Setpoint_Click");
                Assert.True(unit.Printed("PowerLimit 1"));
                Ui.Type(s.Form, s.Gauge("timeSetpointsContainer"), "14seg_rampTimeSetpoint", "2.5\r");
                Assert.True(unit.Printed("RampTime 2.5"));
                GaugeContainer comp = s.Gauge("compensationContainer");
                Ui.Type(s.Form, comp, "14seg_kvCompSetpoint", "12\r");
                Ui.Type(s.Form, comp, "14seg_maCompSetpoint", "7\r");
                Assert.True(unit.Printed("SetKVComp 12"));
                Assert.True(unit.Printed("SetMAComp 7"));
                // The compensation displays must show the values sent, 12 and 7.
                Assert.True(Ui.Until(() => comp.NumericIndicators[0].Value == 12 && comp.NumericIndicators[1].Value == 7));
                // The unlock button sends UserConfig with the code.
                Ui.Click(s.Form, "unlock_fmw_bt_Click");
                Assert.True(unit.Printed("UserConfig <unlock-code>"));
                Assert.Empty(d.Messages);
            }
        }

        [Fact]
        public void BinaryConfigurationStartsAndConnectsTheSameWay()
        {
            // Writes the shipped XML to a binary .shv in a fresh folder; LoadConfig clears
            // simulation mode first.
            string shv = Path.Combine(Repo.TempDir(), "Monoblock.shv");
            Repo.LoadConfig();
            Config.SaveBinary(shv);
            using (Unit unit = Unit.Serial(shv))
            using (FormSession s = Start(unit, shv))
            {
                // The shipped configuration gives eleven fault lights, against seven in
                // simulation.
                Assert.Equal(11, s.Gauge("faultContainer").StateIndicators.Count);
                Assert.True(s.Connect());
                Assert.Equal("MonoblockX - MBX-50", s.Form.Text);
                Ui.Type(s.Form, s.Gauge("setpointContainer"), "14seg_kvSetpoint", "25\r");
                // 25 kV on a 50 kV scale is 25 / 50 × 4095 = 2047.5, printed as 2047.
                Assert.True(unit.Printed("SetKV 2047"));
            }
        }

        [Fact]
        public void LostLinkShowsWaitingAndComesBack()
        {
            using (Unit unit = Unit.Serial())
            using (FormSession s = Start(unit))
            {
                Assert.True(s.Connect());
                unit.Stop();
                Assert.True(Ui.Until(() => s.Status == "Waiting...", 15000));
                // While the link is down the kV-high light holds 2, not the 0 or 1 of a cleared or
                // tripped fault.
                Assert.Equal(2, s.Gauge("faultContainer").StateIndicators["led_kvHigh"].Value);
                unit.Start();
                Assert.True(Ui.Until(() => s.Status == "Connected", 15000));
            }
        }
    }
}
