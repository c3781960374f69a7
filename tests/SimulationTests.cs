/*
 * Drives the main form against its built-in simulated unit instead of a real supply. Each test
 * opens a FormSession on the simulation and calls the form's private handlers through Ui to click,
 * type and tick the poll timer. It then waits with Ui.Until for gauges, labels and fields to show
 * the simulated state. Where a Dialogs instance is open, it answers every modal message box and
 * keeps its text, so a test can assert that none appeared.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dundas.Gauges.WinControl;
using MiriTra;
using Xunit;

namespace Tests
{
    /// <summary>The program on its simulated unit, driven through the form's own handlers.</summary>
    public class SimulationTests
    {
        /// <summary>
        /// Passed to FormSession as the configuration name, which selects the simulated unit rather
        /// than a configuration file.
        /// </summary>
        const string Sim = "Simulation Mode";

        /// <summary>
        /// Reads one fault light of the fault gauge container by name; the tests compare it with 1
        /// for lit and 0 for cleared.
        /// </summary>
        static double Led(FormSession s, string name)
        {
            return s.Gauge("faultContainer").StateIndicators[name].Value;
        }

        [Fact]
        public void MissingOrUnknownConfigurationShowsItsMessageAndMainEndsQuietly()
        {
            // Main is a private static method of MonoblockX.Program, so it is found by reflection
            // on the form's assembly and called directly, without a FormSession.
            MethodInfo main = typeof(global::MonoblockX.MonoblockX).Assembly.GetType("MonoblockX.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            // Covers a missing XML file, a missing binary .shv file and a name whose extension is
            // neither; all three must give the same message.
            foreach (string config in new[] { "nosuch.xml", "nosuch.shv", "Monoblock.txt" })
            {
                // A fresh Dialogs for each run, so Last can only hold the message raised by this
                // call of Main.
                using (Dialogs d = new Dialogs())
                {
                    // Main gets -F and the name as its argument array; if Main threw, Invoke would
                    // throw and fail the test, so returning here means it ended after the message.
                    main.Invoke(null, new object[] { new[] { "-F", config } });
                    Assert.Equal("Valid configuration is missing! Please contact Northwind Instruments!", d.Last);
                }
            }
        }

        [Fact]
        public void StartBuildsFaultLightsFromTheSimulationAndHidesServiceTabs()
        {
            using (FormSession s = new FormSession(Sim))
            {
                GaugeContainer faults = s.Gauge("faultContainer");
                // The simulation defines these seven fault lights in this order; the shipped
                // configuration in UnitTests gives eleven, so the set comes from the
                // configuration.
                Assert.Equal(new[] { "led_kvHigh", "led_kvLow", "led_maHigh", "led_maLow", "led_overTemp", "led_wdgFault", "led_Interlock" },
                    faults.StateIndicators.Select(i => i.Name).ToArray());
                // The Engineering, Production and user-configuration tabs are absent at start;
                // UnitTests adds them only after a password.
                Assert.Equal(new[] { "Main", "Options", "Seasoning", "Pulse Timer", "About" },
                    s.Get<TabControl>("tc_Main").TabPages.Cast<TabPage>().Select(t => t.Text).ToArray());
                Assert.Equal("SWD9000-001", s.Get<TextBox>("txt_cmdSetPartNumber").Text);
                // Monthly seasoning and the communications debugger start disabled in simulation.
                Assert.False(s.Get<RadioButton>("rb_monthlySeasoning").Enabled);
                Assert.False(s.Get<GroupBox>("gb_commDebug").Enabled);
            }
        }

        [Fact]
        public void ConnectTypeSetpointsSwitchHVTripAndResetFaultAndReconnect()
        {
            using (FormSession s = new FormSession(Sim))
            using (Dialogs d = new Dialogs())
            {
                // Connect clicks the button and waits for the status text; once connected, the
                // same button offers Disconnect.
                Assert.True(s.Connect());
                Assert.Equal("Disconnect", s.Get<Button>("btn_Connect").Text);

                GaugeContainer setpoints = s.Gauge("setpointContainer");
                GaugeContainer monitor = s.Gauge("monitorContainer");
                // Ui.Type first clicks the indicator at its vertical centre to make it the edit
                // target; the trailing \r commits the value.
                Ui.Type(s.Form, setpoints, "14seg_kvSetpoint", "60\r");
                Ui.Type(s.Form, setpoints, "14seg_maSetpoint", "1.5\r");
                Comms unit = s.Get<Comms>("Monoblock");
                // The simulated Comms keeps the setpoints as the typed numbers, 60 kV and 1.5 mA,
                // not as the scaled counts the serial unit prints.
                Assert.Equal(60, unit.GetKVSet());
                Assert.Equal(1.5, unit.GetMASet());

                // The same handler switches HV both ways; this first call turns it on.
                Ui.Click(s.Form, "pb_onOffSwitch_Click");
                // Readbacks ramp, so the test waits until kV is within 0.5 of 60 and mA is within
                // 0.05 of 1.5.
                Assert.True(Ui.Until(() => Math.Abs(monitor.NumericIndicators[0].Value - 60) < 0.5 && Math.Abs(monitor.NumericIndicators[1].Value - 1.5) < 0.05));
                Assert.True(s.Get<bool>("gHVOn"));
                Assert.Equal("HV ON", s.Get<Label>("lbl_auxHV").Text);

                Ui.Click(s.Form, "pb_onOffSwitch_Click");
                // Switching off must bring the kV readback to exactly 0 and clear gHVOn.
                Assert.True(Ui.Until(() => monitor.NumericIndicators[0].Value == 0 && !s.Get<bool>("gHVOn")));
                Assert.Equal("HV OFF", s.Get<Label>("lbl_auxHV").Text);

                // Above 90 % of the simulated 180 kV the unit trips over-voltage.
                Ui.Type(s.Form, setpoints, "14seg_kvSetpoint", "170\r");
                // 170 is above 0.9 × 180 = 162 kV, so switching on trips the kV-high light.
                Ui.Click(s.Form, "pb_onOffSwitch_Click");
                ToolStripStatusLabel faultStatus = s.Get<ToolStripStatusLabel>("lbl_faultStatus");
                Assert.True(Ui.Until(() => Led(s, "led_kvHigh") == 1 && faultStatus.Text == "FAULT!"));
                // A fault query that fails keeps the fault shown.
                unit.Disconnect();
                // Sets the poll state directly before one hand-made tick, so that this tick's
                // query meets the disconnected unit.
                Ui.Set(s.Form, "gMainCommState", 8);
                Ui.Click(s.Form, "autoPolling_Tick");
                Assert.Equal("FAULT!", faultStatus.Text);
                // gFaultCode still holds 1 from the over-voltage trip.
                Assert.Equal(1, s.Get<int>("gFaultCode"));
                // Reconnects before the reset so the reset command reaches the unit.
                unit.Connect();
                Ui.Click(s.Form, "btn_ResetFaults_Click");
                Assert.True(Ui.Until(() => Led(s, "led_kvHigh") == 0 && faultStatus.Text == "No Faults"));

                // Clicking Connect while connected disconnects, so the status text and the Comms
                // state both show disconnected; the second Connect shows the link can be reopened.
                Ui.Click(s.Form, "btn_Connect_Click");
                Assert.Equal("Not Connected", s.Status);
                Assert.Equal(CommState.CommDisconnected, unit.GetCommState());
                Assert.True(s.Connect());
                // No message box may have opened anywhere in this test.
                Assert.Empty(d.Messages);
            }
        }

        [Fact]
        public void TemperatureRisesWithHVAndTripsOverTemperature()
        {
            using (FormSession s = new FormSession(Sim))
            {
                Assert.True(s.Connect());
                // 150 kV stays below the 162 kV trip, so heat builds without an over-voltage
                // fault.
                Ui.Type(s.Form, s.Gauge("setpointContainer"), "14seg_kvSetpoint", "150\r");
                Ui.Type(s.Form, s.Gauge("setpointContainer"), "14seg_maSetpoint", "1.7\r");
                Ui.Click(s.Form, "pb_onOffSwitch_Click");
                LinearPointer thermometer = s.Gauge("tempGaugeContainer").LinearGauges[0].Pointers[0];
                Assert.True(Ui.Until(() => thermometer.Value > 40));
                // Over-temperature takes longer to reach than the default wait, so this wait gets
                // 15 seconds.
                Assert.True(Ui.Until(() => Led(s, "led_overTemp") == 1, 15000));
                // The status slot comes before the fault slot in the poll, so HV OFF may show one cycle later.
                Assert.True(Ui.Until(() => !s.Get<bool>("gHVOn"), 3000));
            }
        }

        [Fact]
        public void TypingRulesEscBackspaceAndDecimalPoint()
        {
            using (FormSession s = new FormSession(Sim))
            {
                Assert.True(s.Connect());
                GaugeContainer setpoints = s.Gauge("setpointContainer");
                NumericIndicator kv = setpoints.NumericIndicators["14seg_kvSetpoint"];
                // A committed 40 becomes the value that Esc falls back to.
                Ui.Type(s.Form, setpoints, "14seg_kvSetpoint", "40\r");

                // Without \r the keys only change the display: 99 is shown but not sent.
                Ui.Type(s.Form, setpoints, "14seg_kvSetpoint", "99");
                Assert.Equal(99, kv.Value);
                // Esc (0x1b) drops the edit and restores the committed 40.
                Ui.Type(s.Form, setpoints, "14seg_kvSetpoint", "\x1b");
                Assert.Equal(40, kv.Value);

                // Backspace removes the 7, so ".5" commits as 0.5.
                Ui.Type(s.Form, setpoints, "14seg_kvSetpoint", ".57\b\r");
                Assert.Equal(0.5, s.Get<Comms>("Monoblock").GetKVSet());

                // A readback is not a setpoint: clicking it starts no edit.
                Ui.Type(s.Form, s.Gauge("monitorContainer"), "14seg_kvRdbk", "12\r");
                // keyTarget stays null after clicking a readback, so its keys are dropped and the
                // setpoint keeps 0.5.
                Assert.Null(s.Get<NumericIndicator>("keyTarget"));
                Assert.Equal(0.5, s.Get<Comms>("Monoblock").GetKVSet());

                // A second decimal point is ignored.
                Ui.Type(s.Form, setpoints, "14seg_kvSetpoint", "1.2.5\r");
                // The second point is dropped, so "1.2.5" reads as 1.25.
                Assert.Equal(1.25, s.Get<Comms>("Monoblock").GetKVSet());
            }
        }
    }
}
