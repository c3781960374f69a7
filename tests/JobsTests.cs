/*
 * Drives the main form through FormSession to check seasoning presets and runs, pulse mode, data
 * logging, HTML command documentation and the production launcher. Tests invoke click handlers by
 * method name with Ui.Click, type into gauge indicators with Ui.Type, and read the message texts
 * that Dialogs records. Ui.Until polls a condition until it holds. Some sessions run on the
 * configuration alone, some in simulation, and some against a serial Unit whose printed lines show
 * the commands it received.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dundas.Gauges.WinControl;
using MiriTra;
using Xunit;

namespace Tests
{
    /// <summary>Seasoning, pulse mode, logging, documentation and launching copies, through the form.</summary>
    public class JobsTests
    {
        /// <summary>
        /// FormSession gets this where other tests give the configuration path. Sessions opened
        /// with it connect with no Unit behind them, yet still hold setpoints and raise faults.
        /// </summary>
        const string Sim = "Simulation Mode";

        static void Fill(DataGridView grid, params string[][] rows)
        {
            foreach (string[] row in rows)
                grid.Rows.Add(row);
        }

        /// <summary>
        /// Field 0 of GetStatus is the HV state, "1" for on and "0" for off, as the assertions
        /// below use it.
        /// </summary>
        static string HV(FormSession s)
        {
            return (string)s.Get<Comms>("Monoblock").GetStatus()[0];
        }

        [Fact]
        public void SeasoningPresetsEditSaveClearAndLoad()
        {
            string file = Path.Combine(Repo.TempDir(), "profile.txt");
            using (FormSession s = new FormSession(Repo.ConfigXml))
            using (Dialogs d = new Dialogs())
            {
                DataGridView grid = s.Get<DataGridView>("dgv_seasonProfile");
                // Monthly fills four steps plus the grid's empty new row, giving five rows, and
                // row 3 holds its 45 kV step.
                s.Get<RadioButton>("rb_monthlySeasoning").Checked = true;
                Assert.Equal(5, grid.Rows.Count);
                Assert.Equal(45.0, grid.Rows[3].Cells[0].Value);
                Assert.True(s.Get<Button>("btn_seasoningStartStop").Enabled);
                s.Get<RadioButton>("rb_dailySeasoning").Checked = true;
                Assert.Equal(4, grid.Rows.Count);
                Assert.True(s.Get<CheckBox>("cb_stayOnAfterSeasoning").Checked);

                // Editing any cell of a preset switches the selection to the custom profile.
                grid.Rows[0].Cells[2].Value = "5";
                Assert.True(s.Get<RadioButton>("rb_customProfile").Checked);

                d.File(file);
                Ui.Click(s.Form, "btn_saveProfile_Click");
                // Each saved line is kV, mA and seconds for one step, and the empty new row is
                // left out. The first step keeps the 5 s edit.
                Assert.Equal(new[] { "30,0.3,5", "40,0.4,30", "45,0.5,60" }, File.ReadAllLines(file));

                Ui.Click(s.Form, "btn_Clear_Click");
                // Clearing leaves only the new row, and with no steps the start button is
                // disabled.
                Assert.Equal(1, grid.Rows.Count);
                Assert.False(s.Get<Button>("btn_seasoningStartStop").Enabled);

                d.File(file);
                Ui.Click(s.Form, "btn_loadProfile_Click");
                Assert.Equal(4, grid.Rows.Count);
                // After loading, the seconds cell holds the number 5, not the text "5" typed
                // before saving.
                Assert.Equal(5, grid.Rows[0].Cells[2].Value);
                Assert.True(s.Get<RadioButton>("rb_customProfile").Checked);

                // A line with two fields instead of three cannot be read. The message names the
                // file, and the grid keeps the four rows it had.
                File.WriteAllText(file, "30,0.3\n");
                d.File(file);
                Ui.Click(s.Form, "btn_loadProfile_Click");
                Assert.Equal("Unable to read: " + file, d.Last);
                Assert.Equal(4, grid.Rows.Count);
            }
        }

        [Fact]
        public void SeasoningPresetsPickedInTurnShowEveryValue()
        {
            using (FormSession s = new FormSession(Repo.ConfigXml))
            {
                DataGridView grid = s.Get<DataGridView>("dgv_seasonProfile");
                s.Get<TabControl>("tc_Main").SelectedTab = s.Get<TabPage>("tab_Seasoning");
                foreach (string name in new[] { "Monthly", "Weekly", "Daily", "NewTube", "Monthly" })
                {
                    // Clicks each preset with real pointer events at the radio button's centre,
                    // picking Monthly again after the others, so every change arrives through the
                    // mouse rather than by setting Checked.
                    Point p = Ui.Centre(s.Get<RadioButton>("rb_" + char.ToLower(name[0]) + name.Substring(1) + "Seasoning"));
                    Ui.XDo("mousemove " + p.X + " " + p.Y + " sleep 0.2 click 1 sleep 0.2");
                    SeasoningProfile profile = Config.seasoningProfiles[name];
                    // Each preset shows one row per step plus the new row. Every cell's displayed
                    // text must equal the profile value's ToString.
                    Assert.Equal(profile.steps + 1, grid.Rows.Count);
                    for (int i = 0; i < profile.steps; i++)
                        Assert.Equal(new[] { profile.KV[i].ToString(), profile.mA[i].ToString(), profile.seconds[i].ToString() },
                            grid.Rows[i].Cells.Cast<DataGridViewCell>().Select(c => c.EditedFormattedValue.ToString()));
                }
            }
        }

        [Fact]
        public void SeasoningRefusesBadTablesNoConnectionAndFaults()
        {
            using (FormSession s = new FormSession(Sim))
            using (Dialogs d = new Dialogs())
            {
                DataGridView grid = s.Get<DataGridView>("dgv_seasonProfile");
                // Four starts are refused in turn: an empty table, "abc" as mA, 2.5 as seconds,
                // and then a valid row while the form is not connected.
                Ui.Click(s.Form, "btn_seasoningStartStop_Click");
                Assert.Equal("Error verifying seasoning profile table. Please check your values!", d.Last);
                Fill(grid, new[] { "20", "abc", "1" });
                Ui.Click(s.Form, "btn_seasoningStartStop_Click");
                Assert.Equal("Error verifying seasoning profile table. Please check your values!", d.Last);
                grid.Rows[0].Cells[1].Value = "0.2";
                grid.Rows[0].Cells[2].Value = "2.5";
                Ui.Click(s.Form, "btn_seasoningStartStop_Click");
                Assert.Equal("Error verifying seasoning profile table. Please check your values!", d.Last);
                grid.Rows[0].Cells[2].Value = "1";
                Ui.Click(s.Form, "btn_seasoningStartStop_Click");
                Assert.Equal("Please ensure you're connected to the Monoblock unit before seasoning!", d.Last);

                Assert.True(s.Connect());
                // A 170 kV setpoint with HV on makes the session raise fault code 1, which
                // Ui.Until waits for.
                Ui.Type(s.Form, s.Gauge("setpointContainer"), "14seg_kvSetpoint", "170\r");
                Ui.Click(s.Form, "pb_onOffSwitch_Click");
                Assert.True(Ui.Until(() => s.Get<int>("gFaultCode") == 1));
                Ui.Click(s.Form, "btn_seasoningStartStop_Click");
                Assert.Equal("Faults present! Check system status!", d.Last);
                // Refusing for faults leaves the seasoning timer stopped.
                Assert.False(Ui.Get<System.Windows.Forms.Timer>(s.Form, "seasoningTimer").Enabled);

                // A second click on the connect button leaves the form unconnected, so the start
                // is refused for lack of a connection again.
                Ui.Click(s.Form, "btn_Connect_Click");
                Ui.Click(s.Form, "btn_seasoningStartStop_Click");
                Assert.Equal("Please ensure you're connected to the Monoblock unit before seasoning!", d.Last);
            }
        }

        [Fact]
        public void SeasoningRunStepsStopsResumesAndEndsAsTheCheckBoxSays()
        {
            using (FormSession s = new FormSession(Sim))
            using (Dialogs d = new Dialogs())
            {
                Assert.True(s.Connect());
                Comms unit = s.Get<Comms>("Monoblock");
                DataGridView grid = s.Get<DataGridView>("dgv_seasonProfile");
                // Two steps of 1 s and 2 s, and with the check box cleared HV goes off when the
                // run ends.
                Fill(grid, new[] { "20", "0.2", "1" }, new[] { "30", "0.3", "2" });
                s.Get<RadioButton>("rb_customProfile").Checked = true;
                s.Get<CheckBox>("cb_stayOnAfterSeasoning").Checked = false;

                // A setpoint edit left open is dropped by the start.
                Ui.Type(s.Form, s.Gauge("setpointContainer"), "14seg_kvSetpoint", "7");
                // The start shows the HV notice first, then applies row 0's 20 kV and turns HV on.
                Ui.Click(s.Form, "btn_seasoningStartStop_Click");
                Assert.Equal("High voltage will be applied when you click OK.", d.Last);
                Assert.Equal("Stop Seasoning", s.Get<Button>("btn_seasoningStartStop").Text);
                Assert.Equal(20, unit.GetKVSet());
                Assert.Equal("1", HV(s));
                // Row 1's 30 kV follows once row 0's 1 s has passed, and row 0 is then coloured
                // GreenYellow. With 1 s of 3 s done, the label reads 33% and 00:02 remaining.
                Assert.True(Ui.Until(() => unit.GetKVSet() == 30));
                Assert.Equal(Color.GreenYellow, grid.Rows[0].Cells[0].Style.BackColor);
                Assert.StartsWith("Seasoning (33%, 00:02 remaining)", s.Get<ToolStripStatusLabel>("lbl_Seasoning").Text);
                Assert.True(Ui.Until(() => d.Last == "Seasoning has completed!"));
                Assert.Equal("0", HV(s));
                // A setpoint typed after the run reaches the unit again.
                Ui.Type(s.Form, s.Gauge("setpointContainer"), "14seg_kvSetpoint", "12\r");
                Assert.Equal(12, unit.GetKVSet());

                // Stopped half way, a new start offers to resume at the step it stopped on.
                s.Get<CheckBox>("cb_stayOnAfterSeasoning").Checked = true;
                Ui.Click(s.Form, "btn_seasoningStartStop_Click");
                Assert.True(Ui.Until(() => unit.GetKVSet() == 30));
                Ui.Click(s.Form, "btn_seasoningStartStop_Click");
                Assert.Equal("0", HV(s));
                Assert.Equal("Start Seasoning", s.Get<Button>("btn_seasoningStartStop").Text);
                // Zeroing kV first shows that the 30 kV read after resuming was written by the
                // resume and not left over.
                unit.SetKV(0);
                // Dialogs answers Yes to the resume question, which is recorded just before the
                // last message.
                d.Answer("Yes");
                Ui.Click(s.Form, "btn_seasoningStartStop_Click");
                Assert.StartsWith("Press yes to resume seasoning", d.Messages[d.Messages.Count - 2]);
                Assert.Equal(30, unit.GetKVSet());
                Assert.True(Ui.Until(() => d.Last == "Seasoning has completed!"));
                // The check box is set this time, so HV stays on after completion.
                Assert.Equal("1", HV(s));

                // HV dropping on the tick that ends the last row stops the run, and HV stays off.
                Ui.Click(s.Form, "btn_seasoningStartStop_Click");
                // The step and second counters are set directly so this tick is the one ending the
                // last row, and HV is turned off both on the unit and in the form's gHVOn.
                Ui.Set(s.Form, "seasonStep", 1);
                Ui.Set(s.Form, "seasonCurrentStepSec", 1);
                unit.SetHV(false);
                Ui.Set(s.Form, "gHVOn", false);
                Ui.Click(s.Form, "seasoningTimer_Tick");
                Assert.StartsWith("HV turned off unexpectedly!", d.Last);
                Assert.Equal("0", HV(s));
            }
        }

        [Fact]
        public void PulseModeAlternatesCyclesOnTheUnitAndStopTurnsHVOff()
        {
            using (Unit unit = Unit.Serial())
            using (FormSession s = new FormSession(Repo.ConfigXml, unit.Port))
            using (Dialogs d = new Dialogs())
            {
                // Pulse mode is refused before connecting.
                Ui.Click(s.Form, "btn_pulseMode_Click");
                Assert.Equal("Please ensure you're connected to the Monoblock unit before pulsing!", d.Last);
                Assert.True(s.Connect());
                Ui.Type(s.Form, s.Gauge("setpointContainer"), "14seg_kvSetpoint", "30\r");
                // Loading setpoints copies the 30 kV into cycle A and sets A to HV on and B to HV
                // off. B then gets 25 kV.
                Ui.Click(s.Form, "btn_pulseLoadSetpoints_Click");
                GaugeContainer b = s.Gauge("pulseSetpointsBContainer");
                Assert.Equal(30, s.Gauge("pulseSetpointsAContainer").NumericIndicators[0].Value, 1);
                Assert.True(s.Get<RadioButton>("rb_cycleAHVOn").Checked && s.Get<RadioButton>("rb_cycleBHVOff").Checked);
                Ui.Type(s.Form, b, "14seg_kvBSetpoint", "25\r");

                GaugeContainer times = s.Gauge("pulseModeTimeContainer");
                // The form changes 0.3 s to 1.0 and 1.7 s to 1.5, and the test pins both results.
                Ui.Type(s.Form, times, "14seg_aTimeSetpoint", "0.3\r");
                Assert.Equal(1.0, times.NumericIndicators[0].Value);
                Ui.Type(s.Form, times, "14seg_bTimeSetpoint", "1.7\r");
                Assert.Equal(1.5, times.NumericIndicators[1].Value);

                // Lines printed before the start are skipped when the sent commands are compared.
                int from = unit.Lines.Count;
                Ui.Click(s.Form, "btn_pulseMode_Click");
                ToolStripStatusLabel cycle = s.Get<ToolStripStatusLabel>("lbl_Spacer");
                Assert.Equal("Cycle A", cycle.Text);
                Assert.True(Ui.Until(() => cycle.Text == "Cycle B"));
                Assert.True(Ui.Until(() => cycle.Text == "Cycle A"));
                Assert.True(Ui.Until(() => cycle.Text == "Cycle B"));
                Ui.Click(s.Form, "btn_pulseMode_Click");
                Assert.Equal("", cycle.Text);
                Assert.True(unit.Printed("ProgHV 0"));

                string[] sent = unit.Lines.Skip(from).Where(l => l.StartsWith("SetKV") || l.StartsWith("ProgHV")).ToArray();
                // Each cycle sends its kV first, then its HV state: 2457 counts for A's 30 kV with
                // HV on and 2047 for B's 25 kV with HV off. There are two full cycles, and the
                // stop adds a final ProgHV 0.
                Assert.Equal(new[] { "SetKV 2457", "ProgHV 1", "SetKV 2047", "ProgHV 0", "SetKV 2457", "ProgHV 1", "SetKV 2047", "ProgHV 0", "ProgHV 0" }, sent);
            }
        }

        [Fact]
        public void LoggingWritesHeaderAndALineEachIntervalAndRefusesABadPath()
        {
            string file = Path.Combine(Repo.TempDir(), "log.csv");
            using (Unit unit = Unit.Serial())
            using (FormSession s = new FormSession(Repo.ConfigXml, unit.Port))
            using (Dialogs d = new Dialogs())
            {
                Assert.True(s.Connect());
                d.File(file);
                Ui.Click(s.Form, "btn_logBrowse_Click");
                Assert.Equal(file, s.Get<TextBox>("txt_logFilename").Text);
                Ui.Type(s.Form, s.Gauge("setpointContainer"), "14seg_kvSetpoint", "30\r");

                Ui.Click(s.Form, "btn_logStart_Click");
                Assert.Equal("Stop", s.Get<Button>("btn_logStart").Text);
                // Pumping messages for 3.5 s leaves room for two to four data lines, the range
                // asserted below.
                Ui.Pump(3500);
                Ui.Click(s.Form, "btn_logStart_Click");
                Assert.Equal("Start", s.Get<Button>("btn_logStart").Text);

                string[] lines = File.ReadAllLines(file);
                Assert.StartsWith("Log started on ", lines[0]);
                // The header ends with the model number and DSP=1.0, the firmware revision the
                // unit reports.
                Assert.EndsWith(",MBX-50,DSP=1.0", lines[0]);
                Assert.StartsWith("Timestamp,", lines[1]);
                Assert.InRange(lines.Length - 2, 2, 4);
                string[] fields = lines[2].Split(',');
                Assert.Equal(9, fields.Length);
                // Each data line has nine fields. With HV off, field 1 is False and no fault is
                // shown, field 4 reads 25, and field 6 holds the 30 kV typed earlier, to three
                // decimals.
                Assert.Equal(new[] { "False", "No fault" }, fields.Skip(1).Take(2));
                Assert.Equal("25", fields[4]);
                Assert.Equal("30.000", fields[6]);

                // A path in a missing directory makes the start fail with a message naming the
                // path, and the button stays at Start.
                s.Get<TextBox>("txt_logFilename").Text = "/nonexistent-dir/log.csv";
                Ui.Click(s.Form, "btn_logStart_Click");
                Assert.Equal("Unable to open file at: /nonexistent-dir/log.csv for logging!", d.Last);
                Assert.Equal("Start", s.Get<Button>("btn_logStart").Text);
            }
        }

        [Fact]
        public void GenerateDocsAppearsWithTheEngineeringTabAndWritesEveryCommand()
        {
            string dir = Repo.TempDir();
            // The templates are copied into a private folder, so the line appended below leaves
            // the repository's copy unchanged.
            Directory.CreateDirectory(Path.Combine(dir, "Documentation"));
            foreach (string t in Directory.GetFiles(Path.Combine(Repo.Root, "MonoblockX", "Documentation")))
                File.Copy(t, Path.Combine(dir, "Documentation", Path.GetFileName(t)));
            // A placeholder on the command template's last line takes that command too.
            File.AppendAllText(Path.Combine(dir, "Documentation", "doc_cmds.template"), "<p>End of %CMD_NAME%</p>\n");
            using (FormSession s = new FormSession(Repo.ConfigXml, dir: dir))
            using (Dialogs d = new Dialogs())
            {
                Button gen = s.Get<Button>("btn_genDocs");
                TabControl tabs = s.Get<TabControl>("tc_Main");
                // Selects the About tab and pumps messages before reading Visible, because a
                // control on an unselected tab page reports Visible as false.
                Func<bool> shown = () => { tabs.SelectedTab = s.Get<TabPage>("tab_About"); Ui.Pump(100); return gen.Visible; };
                Assert.False(shown());
                d.Password("<unlock-code>");
                // The recorded password answer plus a ServiceClick with "ctrl" brings in the
                // Engineering tab, which Ui.Until waits for.
                UnitTests.ServiceClick(s, "ctrl");
                Assert.True(Ui.Until(() => tabs.TabPages.Contains(s.Get<TabPage>("tab_Engineering"))));
                Assert.True(shown());
                Ui.Click(s.Form, "btn_genDocs_Click");
                // Generating the page records no message.
                Assert.Empty(d.Messages);

                string html = File.ReadAllText(Path.Combine(dir, "Documentation", "output.html"));
                Assert.Contains("<title>MBX-50 Command Reference Manual</title>", html);
                foreach (string name in Config.commands.Keys)
                {
                    Assert.Contains("<h2>" + name + " (ID " + Config.commands[name].commandID + ")</h2>", html);
                    Assert.Contains("<p>End of " + name + "</p>", html);
                }
                // The page carries an ordered-list item numbered 9 for SV, the <kvCounts>
                // description HTML-escaped, and the example frame beginning with the raw 0x02
                // start byte.
                Assert.Contains("<li value=\"9\">SV</li>", html);
                Assert.Contains("&lt;kvCounts&gt; = kV setpoint in counts, 0000 to 4095", html);
                Assert.Contains("Set 25 kV: <font face=\"Courier New\">\x02SV,2047,", html);
                Assert.Contains("&lt;hvStatus&gt; = 1 when HV is on, 0 when off", html);
            }
        }

        [Fact]
        public void ProductionLaunchesPlacedCopiesOnTheirOwnPortsWithABatchFileAndExits()
        {
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            Directory.CreateDirectory(desktop);
            // The file name has two spaces after Monoblock. Deleting it first means its existence
            // later proves this run wrote it.
            string batch = Path.Combine(desktop, "Monoblock  - MBX-50 - 2 GUIs.bat");
            File.Delete(batch);
            using (Unit first = Unit.Serial())
            using (Unit second = Unit.Serial())
            using (FormSession s = new FormSession(Repo.ConfigXml, first.Port))
            using (Dialogs d = new Dialogs())
            {
                try
                {
                    d.Password("<production-password>");
                    UnitTests.ServiceClick(s, "alt");
                    Assert.True(Ui.Until(() => s.Get<TabControl>("tc_Main").TabPages.Contains(s.Get<TabPage>("tab_Production"))));
                    s.Get<NumericUpDown>("num_guiCount").Value = 2;
                    // Closing the dialog launches nothing.
                    d.Answer(f => f.Close());
                    // A closed dialog leaves the form shown and writes no batch file.
                    Ui.Click(s.Form, "btn_launchGUIs_Click");
                    Assert.True(s.Form.Visible);
                    Assert.False(File.Exists(batch));
                    // Combo boxes are taken in control order: 0 is the first port, 2 its parity, 3
                    // the second port and 4 its baud. Index 1 and the second parity keep their
                    // defaults, which the batch shows as 115200 and None.
                    d.Answer(f =>
                    {
                        ComboBox[] combos = f.Controls.OfType<ComboBox>().ToArray();
                        combos[0].SelectedItem = first.Port;
                        combos[2].SelectedItem = "Even";
                        combos[3].SelectedItem = second.Port;
                        combos[4].SelectedItem = "9600";
                        f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                    }).Answer("Yes");
                    // The Yes answers the question that follows the port dialog.
                    Ui.Click(s.Form, "btn_launchGUIs_Click");

                    // Each Unit prints "link up" on the first command it answers, so both launched
                    // copies must have talked on their own ports.
                    Assert.True(first.Printed("link up", 30000));
                    Assert.True(second.Printed("link up", 30000));
                    // The launching form closes or hides itself after starting the copies.
                    Assert.True(s.Form.IsDisposed || !s.Form.Visible);
                    string[] lines = File.ReadAllLines(batch);
                    Assert.Equal("@echo off", lines[0]);
                    // The batch starts the entry program by name: MonoblockX when it runs itself.
                    string start = "start " + System.Reflection.Assembly.GetEntryAssembly().GetName().Name + " -s -F \"" + Repo.ConfigXml + "\" -p ";
                    // The two copies differ in port, baud, parity and x position, and the second
                    // is placed 640 pixels to the right.
                    Assert.Equal(start + first.Port + " -b 115200 -P Even -c -x 0 -y 0", lines[2]);
                    Assert.Equal(start + second.Port + " -b 9600 -P None -c -x 640 -y 0", lines[3]);

                    // Each copy sits at its own tile.
                    string positions = "";
                    // Polls xdotool for up to 20 s for windows titled exactly "MonoblockX -
                    // MBX-50" and their positions, because the copies need time to map their
                    // windows.
                    Ui.Until(() =>
                    {
                        Process xdo = Process.Start(new ProcessStartInfo("bash", "-c \"for w in $(xdotool search --name '^MonoblockX - MBX-50$'); do xdotool getwindowgeometry $w | grep Position; done\"")
                            { UseShellExecute = false, RedirectStandardOutput = true });
                        positions = xdo.StandardOutput.ReadToEnd();
                        return positions.Contains("Position: 0,0") && positions.Contains("Position: 640,0");
                    }, 20000);
                    Assert.Contains("Position: 0,0", positions);
                    Assert.Contains("Position: 640,0", positions);
                }
                finally
                {
                    // Kills every process started with "MonoblockX.exe -s -F", which covers the
                    // launched copies, and removes the batch file even when an assertion failed.
                    Process.Start("pkill", "-f \"MonoblockX.exe -s -F\"").WaitForExit();
                    File.Delete(batch);
                }
            }
        }
    }
}
