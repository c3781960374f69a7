using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

using Dundas;

using MiriTra;

namespace MonoblockX
{
    public partial class MonoblockX : Form
    {
        /// <summary>
        /// Designer layout only; handlers it wires must exist elsewhere in this partial class.
        /// </summary>
        private void InitializeComponent()
        {
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel1 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel2 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel3 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel4 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel5 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel6 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel7 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel8 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel9 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel10 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel11 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.StateIndicator stateIndicator1 = new Dundas.Gauges.WinControl.StateIndicator();
            Dundas.Gauges.WinControl.State state1 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.State state2 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.StateIndicator stateIndicator2 = new Dundas.Gauges.WinControl.StateIndicator();
            Dundas.Gauges.WinControl.State state3 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.State state4 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.StateIndicator stateIndicator3 = new Dundas.Gauges.WinControl.StateIndicator();
            Dundas.Gauges.WinControl.State state5 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.State state6 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.StateIndicator stateIndicator4 = new Dundas.Gauges.WinControl.StateIndicator();
            Dundas.Gauges.WinControl.State state7 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.State state8 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.StateIndicator stateIndicator5 = new Dundas.Gauges.WinControl.StateIndicator();
            Dundas.Gauges.WinControl.State state9 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.State state10 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.StateIndicator stateIndicator6 = new Dundas.Gauges.WinControl.StateIndicator();
            Dundas.Gauges.WinControl.State state11 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.State state12 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.StateIndicator stateIndicator7 = new Dundas.Gauges.WinControl.StateIndicator();
            Dundas.Gauges.WinControl.State state13 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.State state14 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.StateIndicator stateIndicator8 = new Dundas.Gauges.WinControl.StateIndicator();
            Dundas.Gauges.WinControl.State state15 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.State state16 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.StateIndicator stateIndicator9 = new Dundas.Gauges.WinControl.StateIndicator();
            Dundas.Gauges.WinControl.State state17 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.State state18 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.StateIndicator stateIndicator10 = new Dundas.Gauges.WinControl.StateIndicator();
            Dundas.Gauges.WinControl.State state19 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.State state20 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.StateIndicator stateIndicator11 = new Dundas.Gauges.WinControl.StateIndicator();
            Dundas.Gauges.WinControl.State state21 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.State state22 = new Dundas.Gauges.WinControl.State();
            Dundas.Gauges.WinControl.LinearGauge linearGauge1 = new Dundas.Gauges.WinControl.LinearGauge();
            Dundas.Gauges.WinControl.LinearPointer linearPointer1 = new Dundas.Gauges.WinControl.LinearPointer();
            Dundas.Gauges.WinControl.LinearScale linearScale1 = new Dundas.Gauges.WinControl.LinearScale();
            Dundas.Gauges.WinControl.InputValue inputValue1 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel12 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel13 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator1 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator2 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue inputValue2 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel14 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel15 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator3 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator4 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue inputValue3 = new Dundas.Gauges.WinControl.InputValue();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel16 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel17 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator5 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator6 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue inputValue4 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel18 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel19 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator7 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator8 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue inputValue5 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel20 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel21 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator9 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator10 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue inputValue6 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel22 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel23 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator11 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator12 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue inputValue7 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel24 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel25 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator13 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator14 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue inputValue8 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel26 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel27 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator15 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator16 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue inputValue9 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel28 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.GaugeLabel gaugeLabel29 = new Dundas.Gauges.WinControl.GaugeLabel();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator17 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.NumericIndicator numericIndicator18 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue inputValue10 = new Dundas.Gauges.WinControl.InputValue();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MonoblockX));
            this.faultContainer = new Dundas.Gauges.WinControl.GaugeContainer();
            this.gb_Faults = new System.Windows.Forms.GroupBox();
            this.gb_Comms = new System.Windows.Forms.GroupBox();
            this.lbl_wdgTimeout = new System.Windows.Forms.Label();
            this.num_wdgTimeout = new System.Windows.Forms.NumericUpDown();
            this.chk_commWatchdog = new System.Windows.Forms.CheckBox();
            this.txt_connectStatus = new System.Windows.Forms.TextBox();
            this.btn_Connect = new System.Windows.Forms.Button();
            this.cbx_Parity = new System.Windows.Forms.ComboBox();
            this.cbx_baudRate = new System.Windows.Forms.ComboBox();
            this.cbx_portName = new System.Windows.Forms.ComboBox();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.lbl_comStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.lbl_Seasoning = new System.Windows.Forms.ToolStripStatusLabel();
            this.lbl_Spacer = new System.Windows.Forms.ToolStripStatusLabel();
            this.prog_Seasoning = new System.Windows.Forms.ToolStripProgressBar();
            this.lbl_faultStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tempGaugeContainer = new Dundas.Gauges.WinControl.GaugeContainer();
            this.tc_Main = new System.Windows.Forms.TabControl();
            this.tab_Main = new System.Windows.Forms.TabPage();
            this.gb_Setpoints = new System.Windows.Forms.GroupBox();
            this.setpointContainer = new Dundas.Gauges.WinControl.GaugeContainer();
            this.gb_Readbacks = new System.Windows.Forms.GroupBox();
            this.monitorContainer = new Dundas.Gauges.WinControl.GaugeContainer();
            this.gb_hvStatus = new System.Windows.Forms.GroupBox();
            this.pb_xrayState = new System.Windows.Forms.PictureBox();
            this.gb_XrayControl = new System.Windows.Forms.GroupBox();
            this.pb_onOffSwitch = new System.Windows.Forms.PictureBox();
            this.tab_Options = new System.Windows.Forms.TabPage();
            this.gb_loggingSettings = new System.Windows.Forms.GroupBox();
            this.btn_logStart = new System.Windows.Forms.Button();
            this.btn_logBrowse = new System.Windows.Forms.Button();
            this.lbl_logFilename = new System.Windows.Forms.Label();
            this.txt_logFilename = new System.Windows.Forms.TextBox();
            this.num_logInterval = new System.Windows.Forms.NumericUpDown();
            this.lbl_logInterval = new System.Windows.Forms.Label();
            this.tab_Seasoning = new System.Windows.Forms.TabPage();
            this.btn_Clear = new System.Windows.Forms.Button();
            this.cb_stayOnAfterSeasoning = new System.Windows.Forms.CheckBox();
            this.btn_loadProfile = new System.Windows.Forms.Button();
            this.btn_saveProfile = new System.Windows.Forms.Button();
            this.btn_seasoningStartStop = new System.Windows.Forms.Button();
            this.dgv_seasonProfile = new System.Windows.Forms.DataGridView();
            this.KV = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gb_seasonProfile = new System.Windows.Forms.GroupBox();
            this.rb_newTubeSeasoning = new System.Windows.Forms.RadioButton();
            this.rb_customProfile = new System.Windows.Forms.RadioButton();
            this.rb_dailySeasoning = new System.Windows.Forms.RadioButton();
            this.rb_weeklySeasoning = new System.Windows.Forms.RadioButton();
            this.rb_monthlySeasoning = new System.Windows.Forms.RadioButton();
            this.tab_pulseTimer = new System.Windows.Forms.TabPage();
            this.gb_PulseMode = new System.Windows.Forms.GroupBox();
            this.btn_pulseLoadSetpoints = new System.Windows.Forms.Button();
            this.gb_pulseModeBHVOn = new System.Windows.Forms.GroupBox();
            this.rb_cycleBHVOff = new System.Windows.Forms.RadioButton();
            this.rb_cycleBHVOn = new System.Windows.Forms.RadioButton();
            this.gb_pulseModeAHVon = new System.Windows.Forms.GroupBox();
            this.rb_cycleAHVOff = new System.Windows.Forms.RadioButton();
            this.rb_cycleAHVOn = new System.Windows.Forms.RadioButton();
            this.pulseModeTimeContainer = new Dundas.Gauges.WinControl.GaugeContainer();
            this.pulseSetpointsBContainer = new Dundas.Gauges.WinControl.GaugeContainer();
            this.pulseSetpointsAContainer = new Dundas.Gauges.WinControl.GaugeContainer();
            this.btn_pulseMode = new System.Windows.Forms.Button();
            this.tab_Engineering = new System.Windows.Forms.TabPage();
            this.gb_commDebug = new System.Windows.Forms.GroupBox();
            this.lbl_commDebugRX = new System.Windows.Forms.Label();
            this.lbl_commDebugTX = new System.Windows.Forms.Label();
            this.rb_commDebugAutoPollOff = new System.Windows.Forms.RadioButton();
            this.rb_commDebugAutoPollOn = new System.Windows.Forms.RadioButton();
            this.txt_commDebugRX = new System.Windows.Forms.TextBox();
            this.txt_commDebugTX = new System.Windows.Forms.TextBox();
            this.lbl_commDebugAutoPoll = new System.Windows.Forms.Label();
            this.btn_commDebugSend = new System.Windows.Forms.Button();
            this.lbl_commDebugArgs = new System.Windows.Forms.Label();
            this.txt_commDebugArgs = new System.Windows.Forms.TextBox();
            this.lbl_commDebugCmd = new System.Windows.Forms.Label();
            this.cbx_commDebugCmd = new System.Windows.Forms.ComboBox();
            this.gb_auxReadbacks = new System.Windows.Forms.GroupBox();
            this.lbl_auxHV = new System.Windows.Forms.Label();
            this.auxReadbackContainer = new Dundas.Gauges.WinControl.GaugeContainer();
            this.gb_filamentSettings = new System.Windows.Forms.GroupBox();
            this.lbl_setpointMode = new System.Windows.Forms.Label();
            this.rb_Current = new System.Windows.Forms.RadioButton();
            this.rb_Bits = new System.Windows.Forms.RadioButton();
            this.filamentSettingsContainer = new Dundas.Gauges.WinControl.GaugeContainer();
            this.tab_Production = new System.Windows.Forms.TabPage();
            this.gb_multipleGUI = new System.Windows.Forms.GroupBox();
            this.btn_launchGUIs = new System.Windows.Forms.Button();
            this.lbl_guiCount = new System.Windows.Forms.Label();
            this.num_guiCount = new System.Windows.Forms.NumericUpDown();
            this.tab_userConfig = new System.Windows.Forms.TabPage();
            this.gb_powerSetpoint = new System.Windows.Forms.GroupBox();
            this.rb_50W_Setpoint = new System.Windows.Forms.RadioButton();
            this.rb_20W_Setpoint = new System.Windows.Forms.RadioButton();
            this.gb_timeSetpoints = new System.Windows.Forms.GroupBox();
            this.timeSetpointsContainer = new Dundas.Gauges.WinControl.GaugeContainer();
            this.gb_compSettings = new System.Windows.Forms.GroupBox();
            this.compensationContainer = new Dundas.Gauges.WinControl.GaugeContainer();
            this.tab_About = new System.Windows.Forms.TabPage();
            this.btn_genDocs = new System.Windows.Forms.Button();
            this.gb_VersionCodes = new System.Windows.Forms.GroupBox();
            this.txt_cmdSetPartNumber = new System.Windows.Forms.TextBox();
            this.lbl_cmdSetPartNumber = new System.Windows.Forms.Label();
            this.txt_guiPartNumber = new System.Windows.Forms.TextBox();
            this.lbl_guiPartNumber = new System.Windows.Forms.Label();
            this.txt_dspPartNumber = new System.Windows.Forms.TextBox();
            this.lbl_dspPartNumber = new System.Windows.Forms.Label();
            this.txt_cmdSetRevision = new System.Windows.Forms.TextBox();
            this.lbl_cmdSetRev = new System.Windows.Forms.Label();
            this.txt_guiRevision = new System.Windows.Forms.TextBox();
            this.lbl_guiRevision = new System.Windows.Forms.Label();
            this.txt_dspRevision = new System.Windows.Forms.TextBox();
            this.lbl_dspRevision = new System.Windows.Forms.Label();
            this.btn_ResetFaults = new System.Windows.Forms.Button();
            this.unlock_fmw_bt = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.faultContainer)).BeginInit();
            this.gb_Faults.SuspendLayout();
            this.gb_Comms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_wdgTimeout)).BeginInit();
            this.statusBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tempGaugeContainer)).BeginInit();
            this.tc_Main.SuspendLayout();
            this.tab_Main.SuspendLayout();
            this.gb_Setpoints.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.setpointContainer)).BeginInit();
            this.gb_Readbacks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.monitorContainer)).BeginInit();
            this.gb_hvStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_xrayState)).BeginInit();
            this.gb_XrayControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_onOffSwitch)).BeginInit();
            this.tab_Options.SuspendLayout();
            this.gb_loggingSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_logInterval)).BeginInit();
            this.tab_Seasoning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_seasonProfile)).BeginInit();
            this.gb_seasonProfile.SuspendLayout();
            this.tab_pulseTimer.SuspendLayout();
            this.gb_PulseMode.SuspendLayout();
            this.gb_pulseModeBHVOn.SuspendLayout();
            this.gb_pulseModeAHVon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pulseModeTimeContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pulseSetpointsBContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pulseSetpointsAContainer)).BeginInit();
            this.tab_Engineering.SuspendLayout();
            this.gb_commDebug.SuspendLayout();
            this.gb_auxReadbacks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.auxReadbackContainer)).BeginInit();
            this.gb_filamentSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.filamentSettingsContainer)).BeginInit();
            this.tab_Production.SuspendLayout();
            this.gb_multipleGUI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_guiCount)).BeginInit();
            this.tab_userConfig.SuspendLayout();
            this.gb_powerSetpoint.SuspendLayout();
            this.gb_timeSetpoints.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeSetpointsContainer)).BeginInit();
            this.gb_compSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.compensationContainer)).BeginInit();
            this.tab_About.SuspendLayout();
            this.gb_VersionCodes.SuspendLayout();
            this.SuspendLayout();
            // 
            // faultContainer
            // 
            this.faultContainer.AutoLayout = false;
            this.faultContainer.BackFrame.BackColor = Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.faultContainer.BackFrame.BackGradientEndColor = System.Drawing.Color.White;
            this.faultContainer.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            this.faultContainer.BackFrame.BorderColor = System.Drawing.Color.DimGray;
            this.faultContainer.BackFrame.BorderWidth = 2;
            this.faultContainer.BackFrame.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.faultContainer.BackFrame.FrameGradientType = Dundas.Gauges.WinControl.GradientType.None;
            this.faultContainer.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            this.faultContainer.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Edged;
            this.faultContainer.BackFrame.FrameWidth = 0F;
            this.faultContainer.InternalBackgroundPaint = false;
            gaugeLabel1.BackColor = Color.Empty;
            gaugeLabel1.BackGradientEndColor = Color.Empty;
            gaugeLabel1.Location.X = 40F;
            gaugeLabel1.Location.Y = 1.25F;
            gaugeLabel1.Name = "lbl_Interlock";
            gaugeLabel1.Parent = "";
            gaugeLabel1.Size.Height = 8F;
            gaugeLabel1.Size.Width = 50F;
            gaugeLabel1.Text = "Interlock";
            gaugeLabel1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gaugeLabel2.BackColor = Color.Empty;
            gaugeLabel2.BackGradientEndColor = Color.Empty;
            gaugeLabel2.Location.X = 39.99999F;
            gaugeLabel2.Location.Y = 12.36F;
            gaugeLabel2.Name = "lbl_maHigh";
            gaugeLabel2.Parent = "";
            gaugeLabel2.Size.Height = 8F;
            gaugeLabel2.Size.Width = 50F;
            gaugeLabel2.Text = "MA High";
            gaugeLabel2.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gaugeLabel3.BackColor = Color.Empty;
            gaugeLabel3.BackGradientEndColor = Color.Empty;
            gaugeLabel3.Location.X = 39.99999F;
            gaugeLabel3.Location.Y = 23.47F;
            gaugeLabel3.Name = "lbl_kvHigh";
            gaugeLabel3.Parent = "";
            gaugeLabel3.Size.Height = 8F;
            gaugeLabel3.Size.Width = 50F;
            gaugeLabel3.Text = "KV High";
            gaugeLabel3.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gaugeLabel4.BackColor = Color.Empty;
            gaugeLabel4.BackGradientEndColor = Color.Empty;
            gaugeLabel4.Location.X = 39.99999F;
            gaugeLabel4.Location.Y = 34.58F;
            gaugeLabel4.Name = "lbl_maLow";
            gaugeLabel4.Parent = "";
            gaugeLabel4.Size.Height = 8F;
            gaugeLabel4.Size.Width = 50F;
            gaugeLabel4.Text = "MA Low";
            gaugeLabel4.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gaugeLabel5.BackColor = Color.Empty;
            gaugeLabel5.BackGradientEndColor = Color.Empty;
            gaugeLabel5.Location.X = 39.99999F;
            gaugeLabel5.Location.Y = 45.69F;
            gaugeLabel5.Name = "lbl_kvLow";
            gaugeLabel5.Parent = "";
            gaugeLabel5.Size.Height = 8F;
            gaugeLabel5.Size.Width = 50F;
            gaugeLabel5.Text = "KV Low";
            gaugeLabel5.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gaugeLabel6.BackColor = Color.Empty;
            gaugeLabel6.BackGradientEndColor = Color.Empty;
            gaugeLabel6.Location.X = 39.99999F;
            gaugeLabel6.Location.Y = 56.805F;
            gaugeLabel6.Name = "lbl_wdgFault";
            gaugeLabel6.Parent = "";
            gaugeLabel6.Size.Height = 8F;
            gaugeLabel6.Size.Width = 60F;
            gaugeLabel6.Text = "Watchdog";
            gaugeLabel6.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gaugeLabel7.BackColor = Color.Empty;
            gaugeLabel7.BackGradientEndColor = Color.Empty;
            gaugeLabel7.Location.X = 39.99999F;
            gaugeLabel7.Location.Y = 67.916F;
            gaugeLabel7.Name = "lbl_arcFault";
            gaugeLabel7.Parent = "";
            gaugeLabel7.Size.Height = 8F;
            gaugeLabel7.Size.Width = 60F;
            gaugeLabel7.Text = "Arc Fault";
            gaugeLabel7.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gaugeLabel8.BackColor = Color.Empty;
            gaugeLabel8.BackGradientEndColor = Color.Empty;
            gaugeLabel8.Location.X = 39.99999F;
            gaugeLabel8.Location.Y = 79.02699F;
            gaugeLabel8.Name = "lbl_overTemp";
            gaugeLabel8.Parent = "";
            gaugeLabel8.Size.Height = 8F;
            gaugeLabel8.Size.Width = 60F;
            gaugeLabel8.Text = "Over Temp";
            gaugeLabel8.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gaugeLabel9.BackColor = Color.Empty;
            gaugeLabel9.BackGradientEndColor = Color.Empty;
            gaugeLabel9.Location.X = 39.99999F;
            gaugeLabel9.Location.Y = 88.13999F;
            gaugeLabel9.Name = "lbl_powerLimit";
            gaugeLabel9.Parent = "";
            gaugeLabel9.Size.Height = 6F;
            gaugeLabel9.Size.Width = 60F;
            gaugeLabel9.Text = "Power Limit";
            gaugeLabel10.BackColor = Color.Empty;
            gaugeLabel10.BackGradientEndColor = Color.Empty;
            gaugeLabel10.Location.X = 40F;
            gaugeLabel10.Location.Y = 92.13998F;
            gaugeLabel10.Name = "lbl_filLimit";
            gaugeLabel10.Parent = "";
            gaugeLabel10.Size.Height = 8F;
            gaugeLabel10.Size.Width = 36F;
            gaugeLabel10.Text = "Fil I Limit";
            gaugeLabel11.BackColor = Color.Empty;
            gaugeLabel11.BackGradientEndColor = Color.Empty;
            gaugeLabel11.Location.X = 39.99999F;
            gaugeLabel11.Location.Y = 95.13998F;
            gaugeLabel11.Name = "lbl_filStandby";
            gaugeLabel11.Parent = "";
            gaugeLabel11.Size.Height = 6F;
            gaugeLabel11.Size.Width = 60F;
            gaugeLabel11.Text = "Fil Standby";
            this.faultContainer.Labels.Add(gaugeLabel1);
            this.faultContainer.Labels.Add(gaugeLabel2);
            this.faultContainer.Labels.Add(gaugeLabel3);
            this.faultContainer.Labels.Add(gaugeLabel4);
            this.faultContainer.Labels.Add(gaugeLabel5);
            this.faultContainer.Labels.Add(gaugeLabel6);
            this.faultContainer.Labels.Add(gaugeLabel7);
            this.faultContainer.Labels.Add(gaugeLabel8);
            this.faultContainer.Labels.Add(gaugeLabel9);
            this.faultContainer.Labels.Add(gaugeLabel10);
            this.faultContainer.Labels.Add(gaugeLabel11);
            this.faultContainer.Location = new System.Drawing.Point(6, 19);
            this.faultContainer.Name = "faultContainer";
            this.faultContainer.Size = new System.Drawing.Size(171, 255);
            stateIndicator1.FillColor = System.Drawing.Color.SlateGray;
            stateIndicator1.FillGradientEndColor = System.Drawing.Color.Black;
            stateIndicator1.Location.X = 0F;
            stateIndicator1.Location.Y = 1.25F;
            stateIndicator1.Name = "led_Interlock";
            stateIndicator1.Parent = "";
            stateIndicator1.Size.Height = 8F;
            stateIndicator1.Size.Width = 50F;
            state1.EndValue = 1D;
            state1.Name = "Fault";
            state1.StartValue = 1D;
            state2.EndValue = 0D;
            state2.FillColor = System.Drawing.Color.GreenYellow;
            state2.FillGradientEndColor = System.Drawing.Color.OliveDrab;
            state2.Name = "Clear";
            state2.StartValue = 0D;
            stateIndicator1.States.Add(state1);
            stateIndicator1.States.Add(state2);
            stateIndicator2.FillColor = System.Drawing.Color.SlateGray;
            stateIndicator2.FillGradientEndColor = System.Drawing.Color.Black;
            stateIndicator2.Location.X = 0F;
            stateIndicator2.Location.Y = 12.36F;
            stateIndicator2.Name = "led_maHigh";
            stateIndicator2.Parent = "";
            stateIndicator2.Size.Height = 8F;
            stateIndicator2.Size.Width = 50F;
            state3.EndValue = 1D;
            state3.Name = "Fault";
            state3.StartValue = 1D;
            state4.EndValue = 0D;
            state4.FillColor = System.Drawing.Color.GreenYellow;
            state4.FillGradientEndColor = System.Drawing.Color.OliveDrab;
            state4.Name = "Clear";
            state4.StartValue = 0D;
            stateIndicator2.States.Add(state3);
            stateIndicator2.States.Add(state4);
            stateIndicator3.FillColor = System.Drawing.Color.SlateGray;
            stateIndicator3.FillGradientEndColor = System.Drawing.Color.Black;
            stateIndicator3.Location.X = 0F;
            stateIndicator3.Location.Y = 23.47F;
            stateIndicator3.Name = "led_kvHigh";
            stateIndicator3.Parent = "";
            stateIndicator3.Size.Height = 8F;
            stateIndicator3.Size.Width = 50F;
            state5.EndValue = 1D;
            state5.Name = "Fault";
            state5.StartValue = 1D;
            state6.EndValue = 0D;
            state6.FillColor = System.Drawing.Color.GreenYellow;
            state6.FillGradientEndColor = System.Drawing.Color.OliveDrab;
            state6.Name = "Clear";
            state6.StartValue = 0D;
            stateIndicator3.States.Add(state5);
            stateIndicator3.States.Add(state6);
            stateIndicator4.FillColor = System.Drawing.Color.SlateGray;
            stateIndicator4.FillGradientEndColor = System.Drawing.Color.Black;
            stateIndicator4.Location.X = 0F;
            stateIndicator4.Location.Y = 34.58F;
            stateIndicator4.Name = "led_maLow";
            stateIndicator4.Parent = "";
            stateIndicator4.Size.Height = 8F;
            stateIndicator4.Size.Width = 50F;
            state7.EndValue = 1D;
            state7.Name = "Fault";
            state7.StartValue = 1D;
            state8.EndValue = 0D;
            state8.FillColor = System.Drawing.Color.GreenYellow;
            state8.FillGradientEndColor = System.Drawing.Color.OliveDrab;
            state8.Name = "Clear";
            state8.StartValue = 0D;
            stateIndicator4.States.Add(state7);
            stateIndicator4.States.Add(state8);
            stateIndicator5.FillColor = System.Drawing.Color.SlateGray;
            stateIndicator5.FillGradientEndColor = System.Drawing.Color.Black;
            stateIndicator5.Location.X = 0F;
            stateIndicator5.Location.Y = 45.68999F;
            stateIndicator5.Name = "led_kvLow";
            stateIndicator5.Parent = "";
            stateIndicator5.Size.Height = 8F;
            stateIndicator5.Size.Width = 50F;
            state9.EndValue = 1D;
            state9.Name = "Fault";
            state9.StartValue = 1D;
            state10.EndValue = 0D;
            state10.FillColor = System.Drawing.Color.GreenYellow;
            state10.FillGradientEndColor = System.Drawing.Color.OliveDrab;
            state10.Name = "Clear";
            state10.StartValue = 0D;
            stateIndicator5.States.Add(state9);
            stateIndicator5.States.Add(state10);
            stateIndicator6.FillColor = System.Drawing.Color.SlateGray;
            stateIndicator6.FillGradientEndColor = System.Drawing.Color.Black;
            stateIndicator6.Location.X = 0F;
            stateIndicator6.Location.Y = 56.805F;
            stateIndicator6.Name = "led_wdgFault";
            stateIndicator6.Parent = "";
            stateIndicator6.Size.Height = 8F;
            stateIndicator6.Size.Width = 50F;
            state11.EndValue = 1D;
            state11.Name = "Fault";
            state11.StartValue = 1D;
            state12.EndValue = 0D;
            state12.FillColor = System.Drawing.Color.GreenYellow;
            state12.FillGradientEndColor = System.Drawing.Color.OliveDrab;
            state12.Name = "Clear";
            state12.StartValue = 0D;
            stateIndicator6.States.Add(state11);
            stateIndicator6.States.Add(state12);
            stateIndicator7.FillColor = System.Drawing.Color.SlateGray;
            stateIndicator7.FillGradientEndColor = System.Drawing.Color.Black;
            stateIndicator7.Location.X = 0F;
            stateIndicator7.Location.Y = 67.91999F;
            stateIndicator7.Name = "led_arcFault";
            stateIndicator7.Parent = "";
            stateIndicator7.Size.Height = 8F;
            stateIndicator7.Size.Width = 50F;
            state13.EndValue = 1D;
            state13.Name = "Fault";
            state13.StartValue = 1D;
            state14.EndValue = 0D;
            state14.FillColor = System.Drawing.Color.GreenYellow;
            state14.FillGradientEndColor = System.Drawing.Color.OliveDrab;
            state14.Name = "Clear";
            state14.StartValue = 0D;
            stateIndicator7.States.Add(state13);
            stateIndicator7.States.Add(state14);
            stateIndicator8.FillColor = System.Drawing.Color.SlateGray;
            stateIndicator8.FillGradientEndColor = System.Drawing.Color.Black;
            stateIndicator8.Location.X = 0F;
            stateIndicator8.Location.Y = 79.02999F;
            stateIndicator8.Name = "led_overTemp";
            stateIndicator8.Parent = "";
            stateIndicator8.Size.Height = 8F;
            stateIndicator8.Size.Width = 50F;
            state15.EndValue = 1D;
            state15.Name = "Fault";
            state15.StartValue = 1D;
            state16.EndValue = 0D;
            state16.FillColor = System.Drawing.Color.GreenYellow;
            state16.FillGradientEndColor = System.Drawing.Color.OliveDrab;
            state16.Name = "Clear";
            state16.StartValue = 0D;
            stateIndicator8.States.Add(state15);
            stateIndicator8.States.Add(state16);
            stateIndicator9.FillColor = System.Drawing.Color.SlateGray;
            stateIndicator9.FillGradientEndColor = System.Drawing.Color.Black;
            stateIndicator9.Location.X = 0F;
            stateIndicator9.Location.Y = 89.13999F;
            stateIndicator9.Name = "led_powerLimit";
            stateIndicator9.Parent = "";
            stateIndicator9.Size.Height = 3F;
            stateIndicator9.Size.Width = 50F;
            state17.EndValue = 1D;
            state17.Name = "Fault";
            state17.StartValue = 1D;
            state18.EndValue = 0D;
            state18.FillColor = System.Drawing.Color.GreenYellow;
            state18.FillGradientEndColor = System.Drawing.Color.OliveDrab;
            state18.Name = "Clear";
            state18.StartValue = 0D;
            stateIndicator9.States.Add(state17);
            stateIndicator9.States.Add(state18);
            stateIndicator10.FillColor = System.Drawing.Color.Gray;
            stateIndicator10.FillGradientEndColor = System.Drawing.Color.Black;
            stateIndicator10.Location.X = 0F;
            stateIndicator10.Location.Y = 93.13998F;
            stateIndicator10.Name = "led_filLimit";
            stateIndicator10.Parent = "";
            stateIndicator10.Size.Height = 3F;
            stateIndicator10.Size.Width = 50F;
            state19.EndValue = 1D;
            state19.Name = "Fault";
            state19.StartValue = 1D;
            state20.EndValue = 0D;
            state20.FillColor = System.Drawing.Color.GreenYellow;
            state20.FillGradientEndColor = System.Drawing.Color.OliveDrab;
            state20.Name = "Clear";
            state20.StartValue = 0D;
            stateIndicator10.States.Add(state19);
            stateIndicator10.States.Add(state20);
            stateIndicator11.FillColor = System.Drawing.Color.Gray;
            stateIndicator11.FillGradientEndColor = System.Drawing.Color.Black;
            stateIndicator11.Location.X = 0F;
            stateIndicator11.Location.Y = 96.13998F;
            stateIndicator11.Name = "led_filStandby";
            stateIndicator11.Parent = "";
            stateIndicator11.Size.Height = 4F;
            stateIndicator11.Size.Width = 51F;
            state21.EndValue = 1D;
            state21.FillColor = System.Drawing.Color.Yellow;
            state21.FillGradientEndColor = System.Drawing.Color.Gold;
            state21.Name = "Fault";
            state21.StartValue = 1D;
            state22.EndValue = 0D;
            state22.FillColor = System.Drawing.Color.GreenYellow;
            state22.FillGradientEndColor = System.Drawing.Color.OliveDrab;
            state22.Name = "Clear";
            state22.StartValue = 0D;
            stateIndicator11.States.Add(state21);
            stateIndicator11.States.Add(state22);
            this.faultContainer.StateIndicators.Add(stateIndicator1);
            this.faultContainer.StateIndicators.Add(stateIndicator2);
            this.faultContainer.StateIndicators.Add(stateIndicator3);
            this.faultContainer.StateIndicators.Add(stateIndicator4);
            this.faultContainer.StateIndicators.Add(stateIndicator5);
            this.faultContainer.StateIndicators.Add(stateIndicator6);
            this.faultContainer.StateIndicators.Add(stateIndicator7);
            this.faultContainer.StateIndicators.Add(stateIndicator8);
            this.faultContainer.StateIndicators.Add(stateIndicator9);
            this.faultContainer.StateIndicators.Add(stateIndicator10);
            this.faultContainer.StateIndicators.Add(stateIndicator11);
            this.faultContainer.TabIndex = 0;
            // 
            // gb_Faults
            // 
            this.gb_Faults.Controls.Add(this.faultContainer);
            this.gb_Faults.Location = new System.Drawing.Point(418, 13);
            this.gb_Faults.Name = "gb_Faults";
            this.gb_Faults.Size = new System.Drawing.Size(183, 280);
            this.gb_Faults.TabIndex = 6;
            this.gb_Faults.TabStop = false;
            this.gb_Faults.Text = "Fault Indicators";
            // 
            // gb_Comms
            // 
            this.gb_Comms.Controls.Add(this.lbl_wdgTimeout);
            this.gb_Comms.Controls.Add(this.num_wdgTimeout);
            this.gb_Comms.Controls.Add(this.chk_commWatchdog);
            this.gb_Comms.Controls.Add(this.txt_connectStatus);
            this.gb_Comms.Controls.Add(this.btn_Connect);
            this.gb_Comms.Controls.Add(this.cbx_Parity);
            this.gb_Comms.Controls.Add(this.cbx_baudRate);
            this.gb_Comms.Controls.Add(this.cbx_portName);
            this.gb_Comms.Location = new System.Drawing.Point(6, 6);
            this.gb_Comms.Name = "gb_Comms";
            this.gb_Comms.Size = new System.Drawing.Size(260, 183);
            this.gb_Comms.TabIndex = 7;
            this.gb_Comms.TabStop = false;
            this.gb_Comms.Text = "Communications";
            // 
            // lbl_wdgTimeout
            // 
            this.lbl_wdgTimeout.AutoSize = true;
            this.lbl_wdgTimeout.Location = new System.Drawing.Point(3, 159);
            this.lbl_wdgTimeout.Name = "lbl_wdgTimeout";
            this.lbl_wdgTimeout.Size = new System.Drawing.Size(127, 13);
            this.lbl_wdgTimeout.TabIndex = 15;
            this.lbl_wdgTimeout.Text = "Watchdog Timeout (sec):";
            // num_wdgTimeout
            // 
            this.num_wdgTimeout.Location = new System.Drawing.Point(134, 157);
            this.num_wdgTimeout.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.num_wdgTimeout.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num_wdgTimeout.Name = "num_wdgTimeout";
            this.num_wdgTimeout.Size = new System.Drawing.Size(120, 20);
            this.num_wdgTimeout.TabIndex = 14;
            this.num_wdgTimeout.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chk_commWatchdog
            // 
            this.chk_commWatchdog.AutoSize = true;
            this.chk_commWatchdog.Location = new System.Drawing.Point(6, 140);
            this.chk_commWatchdog.Name = "chk_commWatchdog";
            this.chk_commWatchdog.Size = new System.Drawing.Size(188, 17);
            this.chk_commWatchdog.TabIndex = 9;
            this.chk_commWatchdog.Text = "Enable communications watchdog";
            this.chk_commWatchdog.UseVisualStyleBackColor = true;
            this.chk_commWatchdog.CheckedChanged += new System.EventHandler(this.chk_commWatchdog_CheckedChanged);
            //
            // txt_connectStatus
            //
            this.txt_connectStatus.BackColor = System.Drawing.Color.Red;
            this.txt_connectStatus.BorderStyle = BorderStyle.FixedSingle;
            this.txt_connectStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txt_connectStatus.Location = new System.Drawing.Point(6, 20);
            this.txt_connectStatus.Name = "txt_connectStatus";
            this.txt_connectStatus.ReadOnly = true;
            this.txt_connectStatus.Size = new System.Drawing.Size(156, 22);
            this.txt_connectStatus.TabIndex = 4;
            this.txt_connectStatus.Text = "Not Connected";
            this.txt_connectStatus.TextAlign = HorizontalAlignment.Center;
            this.txt_connectStatus.WordWrap = false;
            // 
            // btn_Connect
            // 
            this.btn_Connect.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F);
            this.btn_Connect.Location = new System.Drawing.Point(6, 48);
            this.btn_Connect.Name = "btn_Connect";
            this.btn_Connect.Size = new System.Drawing.Size(155, 47);
            this.btn_Connect.TabIndex = 3;
            this.btn_Connect.Text = "Connect";
            this.btn_Connect.UseVisualStyleBackColor = true;
            this.btn_Connect.Click += new System.EventHandler(this.btn_Connect_Click);
            // 
            // cbx_Parity
            // 
            this.cbx_Parity.FormattingEnabled = true;
            this.cbx_Parity.Items.AddRange(new object[] {
            "None",
            "Even",
            "Odd"});
            this.cbx_Parity.Location = new System.Drawing.Point(167, 74);
            this.cbx_Parity.Name = "cbx_Parity";
            this.cbx_Parity.Size = new System.Drawing.Size(87, 21);
            this.cbx_Parity.TabIndex = 2;
            // 
            // cbx_baudRate
            // 
            this.cbx_baudRate.FormattingEnabled = true;
            this.cbx_baudRate.Items.AddRange(new object[] {
            "115200",
            "57600",
            "38400",
            "19200",
            "9600",
            "4800",
            "2400",
            "1200"});
            this.cbx_baudRate.Location = new System.Drawing.Point(167, 47);
            this.cbx_baudRate.Name = "cbx_baudRate";
            this.cbx_baudRate.Size = new System.Drawing.Size(87, 21);
            this.cbx_baudRate.TabIndex = 1;
            // 
            // cbx_portName
            // 
            this.cbx_portName.FormattingEnabled = true;
            this.cbx_portName.Location = new System.Drawing.Point(167, 19);
            this.cbx_portName.Name = "cbx_portName";
            this.cbx_portName.Size = new System.Drawing.Size(87, 21);
            this.cbx_portName.TabIndex = 0;
            // 
            // statusBar
            // 
            this.statusBar.AutoSize = false;
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbl_comStatus,
            this.lbl_Seasoning,
            this.lbl_Spacer,
            this.prog_Seasoning,
            this.lbl_faultStatus});
            this.statusBar.Location = new System.Drawing.Point(0, 344);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(611, 24);
            this.statusBar.SizingGrip = false;
            this.statusBar.TabIndex = 10;
            this.statusBar.Text = "statusStrip1";
            // 
            // lbl_comStatus
            // 
            this.lbl_comStatus.AutoSize = false;
            this.lbl_comStatus.BackColor = System.Drawing.Color.Red;
            this.lbl_comStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.lbl_comStatus.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.lbl_comStatus.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.lbl_comStatus.MergeIndex = 0;
            this.lbl_comStatus.Name = "lbl_comStatus";
            this.lbl_comStatus.Size = new System.Drawing.Size(150, 19);
            this.lbl_comStatus.Text = "Com Status: Disconnected";
            // 
            // lbl_Seasoning
            // 
            this.lbl_Seasoning.AutoSize = false;
            this.lbl_Seasoning.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.lbl_Seasoning.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.lbl_Seasoning.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.lbl_Seasoning.MergeIndex = 1;
            this.lbl_Seasoning.Name = "lbl_Seasoning";
            this.lbl_Seasoning.Size = new System.Drawing.Size(225, 19);
            this.lbl_Seasoning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_Spacer
            // 
            this.lbl_Spacer.AutoSize = false;
            this.lbl_Spacer.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.lbl_Spacer.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.lbl_Spacer.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.lbl_Spacer.MergeIndex = 3;
            this.lbl_Spacer.Name = "lbl_Spacer";
            this.lbl_Spacer.Size = new System.Drawing.Size(100, 19);
            // 
            // prog_Seasoning
            // 
            this.prog_Seasoning.AutoSize = false;
            this.prog_Seasoning.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.prog_Seasoning.MergeIndex = 2;
            this.prog_Seasoning.Name = "prog_Seasoning";
            this.prog_Seasoning.Overflow = ToolStripItemOverflow.Always;
            this.prog_Seasoning.Size = new System.Drawing.Size(100, 18);
            this.prog_Seasoning.Style = ProgressBarStyle.Continuous;
            this.prog_Seasoning.Visible = false;
            // 
            // lbl_faultStatus
            // 
            this.lbl_faultStatus.AutoSize = false;
            this.lbl_faultStatus.BackColor = System.Drawing.SystemColors.Control;
            this.lbl_faultStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.lbl_faultStatus.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.lbl_faultStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.lbl_faultStatus.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.lbl_faultStatus.MergeIndex = 3;
            this.lbl_faultStatus.Name = "lbl_faultStatus";
            this.lbl_faultStatus.Overflow = ToolStripItemOverflow.Never;
            this.lbl_faultStatus.Size = new System.Drawing.Size(135, 19);
            // 
            // tempGaugeContainer
            // 
            this.tempGaugeContainer.AutoLayout = false;
            this.tempGaugeContainer.BackColor = Color.Transparent;
            this.tempGaugeContainer.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            this.tempGaugeContainer.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.None;
            this.tempGaugeContainer.InternalBackgroundPaint = false;

            linearGauge1.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            linearGauge1.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Edged;
            linearGauge1.Location.X = 0F;
            linearGauge1.Location.Y = 0F;
            linearGauge1.Name = "Temperature";
            linearGauge1.Orientation = Dundas.Gauges.WinControl.GaugeOrientation.Horizontal;
            linearPointer1.FillColor = System.Drawing.Color.OliveDrab;
            linearPointer1.FillGradientEndColor = System.Drawing.Color.GreenYellow;
            linearPointer1.Name = "Default";
            linearPointer1.Placement = Dundas.Gauges.WinControl.Placement.Outside;
            linearPointer1.ThermometerBackColor = Color.Empty;
            linearPointer1.ThermometerBackGradientEndColor = Color.Empty;
            linearPointer1.Type = Dundas.Gauges.WinControl.LinearPointerType.Thermometer;
            linearGauge1.Pointers.Add(linearPointer1);
            linearScale1.Name = "Default";
            linearScale1.TickMarksOnTop = true;
            linearScale1.Width = 0F;
            linearGauge1.Scales.Add(linearScale1);
            linearGauge1.Size.Height = 100F;
            linearGauge1.Size.Width = 100F;
            this.tempGaugeContainer.LinearGauges.Add(linearGauge1);
            this.tempGaugeContainer.Location = new System.Drawing.Point(279, 6);
            this.tempGaugeContainer.Name = "tempGaugeContainer";
            this.tempGaugeContainer.Size = new System.Drawing.Size(106, 285);
            this.tempGaugeContainer.TabIndex = 2;
            inputValue1.Name = "Default";
            this.tempGaugeContainer.Values.Add(inputValue1);
            // 
            // tc_Main
            // 
            this.tc_Main.Controls.Add(this.tab_Main);
            this.tc_Main.Controls.Add(this.tab_Options);
            this.tc_Main.Controls.Add(this.tab_Seasoning);
            this.tc_Main.Controls.Add(this.tab_pulseTimer);
            this.tc_Main.Controls.Add(this.tab_Engineering);
            this.tc_Main.Controls.Add(this.tab_Production);
            this.tc_Main.Controls.Add(this.tab_userConfig);
            this.tc_Main.Controls.Add(this.tab_About);
            this.tc_Main.Location = new System.Drawing.Point(12, 13);
            this.tc_Main.Name = "tc_Main";
            this.tc_Main.SelectedIndex = 0;
            this.tc_Main.Size = new System.Drawing.Size(399, 323);
            this.tc_Main.TabIndex = 11;
            // 
            // tab_Main
            // 
            this.tab_Main.Controls.Add(this.gb_Setpoints);
            this.tab_Main.Controls.Add(this.gb_Readbacks);
            this.tab_Main.Controls.Add(this.gb_hvStatus);
            this.tab_Main.Controls.Add(this.gb_XrayControl);
            this.tab_Main.Location = new System.Drawing.Point(4, 22);
            this.tab_Main.Name = "tab_Main";
            this.tab_Main.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Main.Size = new System.Drawing.Size(391, 297);
            this.tab_Main.TabIndex = 0;
            this.tab_Main.Text = "Main";
            this.tab_Main.UseVisualStyleBackColor = true;
            // 
            // gb_Setpoints
            // 
            this.gb_Setpoints.Controls.Add(this.setpointContainer);
            this.gb_Setpoints.Location = new System.Drawing.Point(6, 151);
            this.gb_Setpoints.Name = "gb_Setpoints";
            this.gb_Setpoints.Size = new System.Drawing.Size(187, 140);
            this.gb_Setpoints.TabIndex = 11;
            this.gb_Setpoints.TabStop = false;
            this.gb_Setpoints.Text = "Setpoints";
            // 
            // setpointContainer
            // 
            this.setpointContainer.BackColor = Color.Transparent;
            this.setpointContainer.BackFrame.BackColor = System.Drawing.Color.Ivory;
            this.setpointContainer.BackFrame.BackGradientEndColor = System.Drawing.Color.LightSteelBlue;
            this.setpointContainer.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.LeftRight;
            this.setpointContainer.BackFrame.BorderColor = System.Drawing.Color.DimGray;
            this.setpointContainer.BackFrame.BorderWidth = 2;
            this.setpointContainer.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            this.setpointContainer.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Edged;
            this.setpointContainer.BackFrame.FrameWidth = 0F;
            this.setpointContainer.InternalBackgroundPaint = false;

            gaugeLabel12.BackColor = Color.Empty;
            gaugeLabel12.BackGradientEndColor = Color.Empty;
            gaugeLabel12.Location.X = 0F;
            gaugeLabel12.Location.Y = 0F;
            gaugeLabel12.Name = "lbl_kvSetpoint";
            gaugeLabel12.Parent = "";
            gaugeLabel12.Size.Height = 25F;
            gaugeLabel12.Size.Width = 100F;
            gaugeLabel12.Text = "KV Setpoint";
            gaugeLabel12.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            gaugeLabel13.BackColor = Color.Empty;
            gaugeLabel13.BackGradientEndColor = Color.Empty;
            gaugeLabel13.Location.X = 0F;
            gaugeLabel13.Location.Y = 49.99998F;
            gaugeLabel13.Name = "lbl_maSetpoint";
            gaugeLabel13.Parent = "";
            gaugeLabel13.Size.Height = 25F;
            gaugeLabel13.Size.Width = 100F;
            gaugeLabel13.Text = "mA Setpoint";
            gaugeLabel13.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            this.setpointContainer.Labels.Add(gaugeLabel12);
            this.setpointContainer.Labels.Add(gaugeLabel13);
            this.setpointContainer.Location = new System.Drawing.Point(6, 21);
            this.setpointContainer.Name = "setpointContainer";
            numericIndicator1.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator1.BackGradientEndColor = System.Drawing.Color.GreenYellow;
            numericIndicator1.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator1.BorderColor = System.Drawing.Color.Black;
            numericIndicator1.DecimalColor = System.Drawing.Color.Black;
            numericIndicator1.Decimals = 2;
            numericIndicator1.DigitColor = System.Drawing.Color.Black;
            numericIndicator1.Digits = 8;
            numericIndicator1.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator1.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator1.Location.X = 0F;
            numericIndicator1.Location.Y = 25F;
            numericIndicator1.Name = "14seg_kvSetpoint";
            numericIndicator1.Parent = "";
            numericIndicator1.ShowDecimalPoint = true;
            numericIndicator1.ShowLeadingZeros = false;
            numericIndicator1.Size.Height = 25F;
            numericIndicator1.Size.Width = 100F;
            numericIndicator2.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator2.BackGradientEndColor = System.Drawing.Color.GreenYellow;
            numericIndicator2.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator2.BorderColor = System.Drawing.Color.Black;
            numericIndicator2.DecimalColor = System.Drawing.Color.Black;
            numericIndicator2.Decimals = 3;
            numericIndicator2.DigitColor = System.Drawing.Color.Black;
            numericIndicator2.Digits = 8;
            numericIndicator2.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator2.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator2.Location.X = 0F;
            numericIndicator2.Location.Y = 74.99998F;
            numericIndicator2.Name = "14seg_maSetpoint";
            numericIndicator2.Parent = "";
            numericIndicator2.ShowDecimalPoint = true;
            numericIndicator2.ShowLeadingZeros = false;
            numericIndicator2.Size.Height = 26F;
            numericIndicator2.Size.Width = 100F;
            this.setpointContainer.NumericIndicators.Add(numericIndicator1);
            this.setpointContainer.NumericIndicators.Add(numericIndicator2);
            this.setpointContainer.Size = new System.Drawing.Size(175, 108);
            this.setpointContainer.TabIndex = 0;
            inputValue2.Name = "Default";
            this.setpointContainer.Values.Add(inputValue2);
            this.setpointContainer.Click += new System.EventHandler(this.monitorContainer_Click);
            this.setpointContainer.KeyPress += new KeyPressEventHandler(this.monitorContainer_KeyPress);
            // 
            // gb_Readbacks
            // 
            this.gb_Readbacks.Controls.Add(this.monitorContainer);
            this.gb_Readbacks.Location = new System.Drawing.Point(6, 6);
            this.gb_Readbacks.Name = "gb_Readbacks";
            this.gb_Readbacks.Size = new System.Drawing.Size(187, 140);
            this.gb_Readbacks.TabIndex = 10;
            this.gb_Readbacks.TabStop = false;
            this.gb_Readbacks.Text = "Readbacks";
            // 
            // monitorContainer
            // 
            this.monitorContainer.BackColor = Color.Transparent;
            this.monitorContainer.BackFrame.BackColor = System.Drawing.Color.Ivory;
            this.monitorContainer.BackFrame.BackGradientEndColor = System.Drawing.Color.LightSteelBlue;
            this.monitorContainer.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.LeftRight;
            this.monitorContainer.BackFrame.BorderColor = System.Drawing.Color.DimGray;
            this.monitorContainer.BackFrame.BorderWidth = 2;
            this.monitorContainer.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            this.monitorContainer.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Edged;
            this.monitorContainer.BackFrame.FrameWidth = 0F;
            this.monitorContainer.InternalBackgroundPaint = false;

            gaugeLabel14.BackColor = Color.Empty;
            gaugeLabel14.BackGradientEndColor = Color.Empty;
            gaugeLabel14.Location.X = 0F;
            gaugeLabel14.Location.Y = 0F;
            gaugeLabel14.Name = "lbl_kvRdbk";
            gaugeLabel14.Parent = "";
            gaugeLabel14.Size.Height = 25F;
            gaugeLabel14.Size.Width = 100F;
            gaugeLabel14.Text = "KV Readback";
            gaugeLabel14.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            gaugeLabel15.BackColor = Color.Empty;
            gaugeLabel15.BackGradientEndColor = Color.Empty;
            gaugeLabel15.Location.X = 0F;
            gaugeLabel15.Location.Y = 50F;
            gaugeLabel15.Name = "lbl_maRdbk";
            gaugeLabel15.Parent = "";
            gaugeLabel15.Size.Height = 25F;
            gaugeLabel15.Size.Width = 100F;
            gaugeLabel15.Text = "mA Readback";
            gaugeLabel15.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            this.monitorContainer.Labels.Add(gaugeLabel14);
            this.monitorContainer.Labels.Add(gaugeLabel15);
            this.monitorContainer.Location = new System.Drawing.Point(6, 19);
            this.monitorContainer.Name = "monitorContainer";
            numericIndicator3.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator3.BackGradientEndColor = System.Drawing.Color.GreenYellow;
            numericIndicator3.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator3.BorderColor = System.Drawing.Color.Black;
            numericIndicator3.DecimalColor = System.Drawing.Color.Black;
            numericIndicator3.Decimals = 2;
            numericIndicator3.DigitColor = System.Drawing.Color.Black;
            numericIndicator3.Digits = 8;
            numericIndicator3.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator3.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator3.Location.X = 0F;
            numericIndicator3.Location.Y = 25F;
            numericIndicator3.Name = "14seg_kvRdbk";
            numericIndicator3.Parent = "";
            numericIndicator3.ShowDecimalPoint = true;
            numericIndicator3.ShowLeadingZeros = false;
            numericIndicator3.Size.Height = 25F;
            numericIndicator3.Size.Width = 100F;
            numericIndicator4.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator4.BackGradientEndColor = System.Drawing.Color.GreenYellow;
            numericIndicator4.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator4.BorderColor = System.Drawing.Color.Black;
            numericIndicator4.DecimalColor = System.Drawing.Color.Black;
            numericIndicator4.Decimals = 3;
            numericIndicator4.DigitColor = System.Drawing.Color.Black;
            numericIndicator4.Digits = 8;
            numericIndicator4.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator4.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator4.Location.X = 0F;
            numericIndicator4.Location.Y = 74.99998F;
            numericIndicator4.Name = "14seg_maRdbk";
            numericIndicator4.Parent = "";
            numericIndicator4.ShowDecimalPoint = true;
            numericIndicator4.ShowLeadingZeros = false;
            numericIndicator4.Size.Height = 26F;
            numericIndicator4.Size.Width = 100F;
            this.monitorContainer.NumericIndicators.Add(numericIndicator3);
            this.monitorContainer.NumericIndicators.Add(numericIndicator4);
            this.monitorContainer.Size = new System.Drawing.Size(175, 108);
            this.monitorContainer.TabIndex = 9;
            inputValue3.Name = "Default";
            this.monitorContainer.Values.Add(inputValue3);
            // 
            // gb_hvStatus
            // 
            this.gb_hvStatus.Controls.Add(this.pb_xrayState);
            this.gb_hvStatus.Location = new System.Drawing.Point(198, 6);
            this.gb_hvStatus.Name = "gb_hvStatus";
            this.gb_hvStatus.Size = new System.Drawing.Size(187, 140);
            this.gb_hvStatus.TabIndex = 7;
            this.gb_hvStatus.TabStop = false;
            this.gb_hvStatus.Text = "HV Status";
            // 
            // pb_xrayState
            // 
            this.pb_xrayState.Image = global::MonoblockX.Properties.Resources.blank;
            this.pb_xrayState.Location = new System.Drawing.Point(33, 12);
            this.pb_xrayState.Name = "pb_xrayState";
            this.pb_xrayState.Size = new System.Drawing.Size(120, 117);
            this.pb_xrayState.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pb_xrayState.TabIndex = 0;
            this.pb_xrayState.TabStop = false;
            this.pb_xrayState.DoubleClick += new System.EventHandler(this.pb_xrayState_DoubleClick);
            // 
            // gb_XrayControl
            // 
            this.gb_XrayControl.Controls.Add(this.pb_onOffSwitch);
            this.gb_XrayControl.Location = new System.Drawing.Point(198, 151);
            this.gb_XrayControl.Name = "gb_XrayControl";
            this.gb_XrayControl.Size = new System.Drawing.Size(187, 140);
            this.gb_XrayControl.TabIndex = 8;
            this.gb_XrayControl.TabStop = false;
            this.gb_XrayControl.Text = "X-Ray Control";
            // 
            // pb_onOffSwitch
            // 
            this.pb_onOffSwitch.Image = global::MonoblockX.Properties.Resources.off_switch_150x100;
            this.pb_onOffSwitch.Location = new System.Drawing.Point(18, 20);
            this.pb_onOffSwitch.Name = "pb_onOffSwitch";
            this.pb_onOffSwitch.Size = new System.Drawing.Size(150, 100);
            this.pb_onOffSwitch.TabIndex = 0;
            this.pb_onOffSwitch.TabStop = false;
            this.pb_onOffSwitch.Click += new System.EventHandler(this.pb_onOffSwitch_Click);
            // 
            // tab_Options
            // 
            this.tab_Options.Controls.Add(this.gb_loggingSettings);
            this.tab_Options.Controls.Add(this.gb_Comms);
            this.tab_Options.Controls.Add(this.tempGaugeContainer);
            this.tab_Options.Location = new System.Drawing.Point(4, 22);
            this.tab_Options.Name = "tab_Options";
            this.tab_Options.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Options.Size = new System.Drawing.Size(391, 297);
            this.tab_Options.TabIndex = 1;
            this.tab_Options.Text = "Options";
            this.tab_Options.UseVisualStyleBackColor = true;
            // 
            // gb_loggingSettings
            // 
            this.gb_loggingSettings.Controls.Add(this.btn_logStart);
            this.gb_loggingSettings.Controls.Add(this.btn_logBrowse);
            this.gb_loggingSettings.Controls.Add(this.lbl_logFilename);
            this.gb_loggingSettings.Controls.Add(this.txt_logFilename);
            this.gb_loggingSettings.Controls.Add(this.num_logInterval);
            this.gb_loggingSettings.Controls.Add(this.lbl_logInterval);
            this.gb_loggingSettings.Location = new System.Drawing.Point(6, 195);
            this.gb_loggingSettings.Name = "gb_loggingSettings";
            this.gb_loggingSettings.Size = new System.Drawing.Size(260, 96);
            this.gb_loggingSettings.TabIndex = 8;
            this.gb_loggingSettings.TabStop = false;
            this.gb_loggingSettings.Text = "Logging";
            // 
            // btn_logStart
            // 
            this.btn_logStart.Location = new System.Drawing.Point(6, 66);
            this.btn_logStart.Name = "btn_logStart";
            this.btn_logStart.Size = new System.Drawing.Size(121, 23);
            this.btn_logStart.TabIndex = 6;
            this.btn_logStart.Text = "Start";
            this.btn_logStart.UseVisualStyleBackColor = true;
            this.btn_logStart.Click += new System.EventHandler(this.btn_logStart_Click);
            // 
            // btn_logBrowse
            // 
            this.btn_logBrowse.Location = new System.Drawing.Point(133, 66);
            this.btn_logBrowse.Name = "btn_logBrowse";
            this.btn_logBrowse.Size = new System.Drawing.Size(121, 23);
            this.btn_logBrowse.TabIndex = 4;
            this.btn_logBrowse.Text = "Browse";
            this.btn_logBrowse.UseVisualStyleBackColor = true;
            this.btn_logBrowse.Click += new System.EventHandler(this.btn_logBrowse_Click);
            // 
            // lbl_logFilename
            // 
            this.lbl_logFilename.AutoSize = true;
            this.lbl_logFilename.Location = new System.Drawing.Point(6, 43);
            this.lbl_logFilename.Name = "lbl_logFilename";
            this.lbl_logFilename.Size = new System.Drawing.Size(73, 13);
            this.lbl_logFilename.TabIndex = 3;
            this.lbl_logFilename.Text = "Log file name:";
            // 
            // txt_logFilename
            // 
            this.txt_logFilename.Location = new System.Drawing.Point(85, 40);
            this.txt_logFilename.Name = "txt_logFilename";
            this.txt_logFilename.Size = new System.Drawing.Size(169, 20);
            this.txt_logFilename.TabIndex = 2;
            // 
            // num_logInterval
            // 
            this.num_logInterval.Location = new System.Drawing.Point(159, 14);
            this.num_logInterval.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.num_logInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num_logInterval.Name = "num_logInterval";
            this.num_logInterval.Size = new System.Drawing.Size(95, 20);
            this.num_logInterval.TabIndex = 1;
            this.num_logInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lbl_logInterval
            // 
            this.lbl_logInterval.AutoSize = true;
            this.lbl_logInterval.Location = new System.Drawing.Point(8, 16);
            this.lbl_logInterval.Name = "lbl_logInterval";
            this.lbl_logInterval.Size = new System.Drawing.Size(71, 13);
            this.lbl_logInterval.TabIndex = 0;
            this.lbl_logInterval.Text = "Interval (sec):";
            // 
            // tab_Seasoning
            // 
            this.tab_Seasoning.Controls.Add(this.btn_Clear);
            this.tab_Seasoning.Controls.Add(this.cb_stayOnAfterSeasoning);
            this.tab_Seasoning.Controls.Add(this.btn_loadProfile);
            this.tab_Seasoning.Controls.Add(this.btn_saveProfile);
            this.tab_Seasoning.Controls.Add(this.btn_seasoningStartStop);
            this.tab_Seasoning.Controls.Add(this.dgv_seasonProfile);
            this.tab_Seasoning.Controls.Add(this.gb_seasonProfile);
            this.tab_Seasoning.Location = new System.Drawing.Point(4, 22);
            this.tab_Seasoning.Name = "tab_Seasoning";
            this.tab_Seasoning.Size = new System.Drawing.Size(391, 297);
            this.tab_Seasoning.TabIndex = 3;
            this.tab_Seasoning.Text = "Seasoning";
            this.tab_Seasoning.UseVisualStyleBackColor = true;
            // 
            // btn_Clear
            //
            this.btn_Clear.BackColor = SystemColors.Control;
            this.btn_Clear.Location = new System.Drawing.Point(3, 235);
            this.btn_Clear.Name = "btn_Clear";
            this.btn_Clear.Size = new System.Drawing.Size(127, 23);
            this.btn_Clear.TabIndex = 6;
            this.btn_Clear.Text = "Clear Table";
            this.btn_Clear.UseVisualStyleBackColor = false;
            this.btn_Clear.Click += new System.EventHandler(this.btn_Clear_Click);
            // 
            // cb_stayOnAfterSeasoning
            //
            this.cb_stayOnAfterSeasoning.Location = new System.Drawing.Point(9, 264);
            this.cb_stayOnAfterSeasoning.Name = "cb_stayOnAfterSeasoning";
            this.cb_stayOnAfterSeasoning.Size = new System.Drawing.Size(104, 30);
            this.cb_stayOnAfterSeasoning.TabIndex = 5;
            this.cb_stayOnAfterSeasoning.Text = "Keep X-rays on when completed";
            this.cb_stayOnAfterSeasoning.UseVisualStyleBackColor = true;
            // 
            // btn_loadProfile
            //
            this.btn_loadProfile.BackColor = SystemColors.Control;
            this.btn_loadProfile.Location = new System.Drawing.Point(3, 206);
            this.btn_loadProfile.Name = "btn_loadProfile";
            this.btn_loadProfile.Size = new System.Drawing.Size(127, 23);
            this.btn_loadProfile.TabIndex = 4;
            this.btn_loadProfile.Text = "Load";
            this.btn_loadProfile.UseVisualStyleBackColor = false;
            this.btn_loadProfile.Click += new System.EventHandler(this.btn_loadProfile_Click);
            // 
            // btn_saveProfile
            //
            this.btn_saveProfile.BackColor = SystemColors.Control;
            this.btn_saveProfile.Location = new System.Drawing.Point(3, 177);
            this.btn_saveProfile.Name = "btn_saveProfile";
            this.btn_saveProfile.Size = new System.Drawing.Size(127, 23);
            this.btn_saveProfile.TabIndex = 3;
            this.btn_saveProfile.Text = "Save";
            this.btn_saveProfile.UseVisualStyleBackColor = false;
            this.btn_saveProfile.Click += new System.EventHandler(this.btn_saveProfile_Click);
            // 
            // btn_seasoningStartStop
            //
            this.btn_seasoningStartStop.BackColor = Color.GreenYellow;
            this.btn_seasoningStartStop.Enabled = false;
            this.btn_seasoningStartStop.Location = new System.Drawing.Point(3, 148);
            this.btn_seasoningStartStop.Name = "btn_seasoningStartStop";
            this.btn_seasoningStartStop.Size = new System.Drawing.Size(127, 23);
            this.btn_seasoningStartStop.TabIndex = 2;
            this.btn_seasoningStartStop.Text = "Start Seasoning";
            this.btn_seasoningStartStop.UseVisualStyleBackColor = false;
            this.btn_seasoningStartStop.Click += new System.EventHandler(this.btn_seasoningStartStop_Click);
            // 
            // dgv_seasonProfile
            // 
            this.dgv_seasonProfile.AllowUserToResizeColumns = false;
            this.dgv_seasonProfile.AllowUserToResizeRows = false;
            this.dgv_seasonProfile.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_seasonProfile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_seasonProfile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_seasonProfile.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.KV,
            this.mA,
            this.Time});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_seasonProfile.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_seasonProfile.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv_seasonProfile.Location = new System.Drawing.Point(136, 11);
            this.dgv_seasonProfile.MultiSelect = false;
            this.dgv_seasonProfile.Name = "dgv_seasonProfile";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_seasonProfile.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgv_seasonProfile.RowHeadersVisible = false;
            this.dgv_seasonProfile.RowHeadersWidth = 4;
            this.dgv_seasonProfile.Size = new System.Drawing.Size(240, 283);
            this.dgv_seasonProfile.TabIndex = 1;
            this.dgv_seasonProfile.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_seasonProfile_CellValueChanged);
            // 
            // KV
            // 
            this.KV.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.KV.HeaderText = "KV";
            this.KV.Name = "KV";
            // 
            // mA
            // 
            this.mA.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mA.HeaderText = "mA";
            this.mA.Name = "mA";
            // 
            // Time
            // 
            this.Time.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Time.HeaderText = "Time (sec)";
            this.Time.Name = "Time";
            // 
            // gb_seasonProfile
            // 
            this.gb_seasonProfile.Controls.Add(this.rb_newTubeSeasoning);
            this.gb_seasonProfile.Controls.Add(this.rb_customProfile);
            this.gb_seasonProfile.Controls.Add(this.rb_dailySeasoning);
            this.gb_seasonProfile.Controls.Add(this.rb_weeklySeasoning);
            this.gb_seasonProfile.Controls.Add(this.rb_monthlySeasoning);
            this.gb_seasonProfile.Location = new System.Drawing.Point(3, 3);
            this.gb_seasonProfile.Name = "gb_seasonProfile";
            this.gb_seasonProfile.Size = new System.Drawing.Size(127, 139);
            this.gb_seasonProfile.TabIndex = 0;
            this.gb_seasonProfile.TabStop = false;
            this.gb_seasonProfile.Text = "Seasoning Profile";
            // 
            // rb_newTubeSeasoning
            // 
            this.rb_newTubeSeasoning.AutoSize = true;
            this.rb_newTubeSeasoning.Enabled = false;
            this.rb_newTubeSeasoning.Location = new System.Drawing.Point(6, 88);
            this.rb_newTubeSeasoning.Name = "rb_newTubeSeasoning";
            this.rb_newTubeSeasoning.Size = new System.Drawing.Size(75, 17);
            this.rb_newTubeSeasoning.TabIndex = 4;
            this.rb_newTubeSeasoning.TabStop = true;
            this.rb_newTubeSeasoning.Text = "New Tube";
            this.rb_newTubeSeasoning.UseVisualStyleBackColor = true;
            this.rb_newTubeSeasoning.CheckedChanged += new System.EventHandler(this.rb_newTubeSeasoning_CheckedChanged);
            // 
            // rb_customProfile
            // 
            this.rb_customProfile.AutoSize = true;
            this.rb_customProfile.Location = new System.Drawing.Point(6, 111);
            this.rb_customProfile.Name = "rb_customProfile";
            this.rb_customProfile.Size = new System.Drawing.Size(113, 17);
            this.rb_customProfile.TabIndex = 3;
            this.rb_customProfile.TabStop = true;
            this.rb_customProfile.Text = "Custom Seasoning";
            this.rb_customProfile.UseVisualStyleBackColor = true;
            this.rb_customProfile.CheckedChanged += new System.EventHandler(this.rb_customProfile_CheckedChanged);
            // 
            // rb_dailySeasoning
            // 
            this.rb_dailySeasoning.AutoSize = true;
            this.rb_dailySeasoning.Enabled = false;
            this.rb_dailySeasoning.Location = new System.Drawing.Point(6, 65);
            this.rb_dailySeasoning.Name = "rb_dailySeasoning";
            this.rb_dailySeasoning.Size = new System.Drawing.Size(101, 17);
            this.rb_dailySeasoning.TabIndex = 2;
            this.rb_dailySeasoning.TabStop = true;
            this.rb_dailySeasoning.Text = "Daily Seasoning";
            this.rb_dailySeasoning.UseVisualStyleBackColor = true;
            this.rb_dailySeasoning.CheckedChanged += new System.EventHandler(this.rb_dailySeasoning_CheckedChanged);
            // 
            // rb_weeklySeasoning
            // 
            this.rb_weeklySeasoning.AutoSize = true;
            this.rb_weeklySeasoning.Enabled = false;
            this.rb_weeklySeasoning.Location = new System.Drawing.Point(6, 42);
            this.rb_weeklySeasoning.Name = "rb_weeklySeasoning";
            this.rb_weeklySeasoning.Size = new System.Drawing.Size(114, 17);
            this.rb_weeklySeasoning.TabIndex = 1;
            this.rb_weeklySeasoning.TabStop = true;
            this.rb_weeklySeasoning.Text = "Weekly Seasoning";
            this.rb_weeklySeasoning.UseVisualStyleBackColor = true;
            this.rb_weeklySeasoning.CheckedChanged += new System.EventHandler(this.rb_weeklySeasoning_CheckedChanged);
            // 
            // rb_monthlySeasoning
            // 
            this.rb_monthlySeasoning.AutoSize = true;
            this.rb_monthlySeasoning.Enabled = false;
            this.rb_monthlySeasoning.Location = new System.Drawing.Point(6, 19);
            this.rb_monthlySeasoning.Name = "rb_monthlySeasoning";
            this.rb_monthlySeasoning.Size = new System.Drawing.Size(115, 17);
            this.rb_monthlySeasoning.TabIndex = 0;
            this.rb_monthlySeasoning.TabStop = true;
            this.rb_monthlySeasoning.Text = "Monthly Seasoning";
            this.rb_monthlySeasoning.UseVisualStyleBackColor = true;
            this.rb_monthlySeasoning.CheckedChanged += new System.EventHandler(this.rb_monthlySeasoning_CheckedChanged);
            // 
            // tab_pulseTimer
            // 
            this.tab_pulseTimer.Controls.Add(this.gb_PulseMode);
            this.tab_pulseTimer.Location = new System.Drawing.Point(4, 22);
            this.tab_pulseTimer.Name = "tab_pulseTimer";
            this.tab_pulseTimer.Padding = new System.Windows.Forms.Padding(3);
            this.tab_pulseTimer.Size = new System.Drawing.Size(391, 297);
            this.tab_pulseTimer.TabIndex = 5;
            this.tab_pulseTimer.Text = "Pulse Timer";
            this.tab_pulseTimer.UseVisualStyleBackColor = true;
            // 
            // gb_PulseMode
            // 
            this.gb_PulseMode.Controls.Add(this.btn_pulseLoadSetpoints);
            this.gb_PulseMode.Controls.Add(this.gb_pulseModeBHVOn);
            this.gb_PulseMode.Controls.Add(this.gb_pulseModeAHVon);
            this.gb_PulseMode.Controls.Add(this.pulseModeTimeContainer);
            this.gb_PulseMode.Controls.Add(this.pulseSetpointsBContainer);
            this.gb_PulseMode.Controls.Add(this.pulseSetpointsAContainer);
            this.gb_PulseMode.Controls.Add(this.btn_pulseMode);
            this.gb_PulseMode.Location = new System.Drawing.Point(6, 6);
            this.gb_PulseMode.Name = "gb_PulseMode";
            this.gb_PulseMode.Size = new System.Drawing.Size(379, 285);
            this.gb_PulseMode.TabIndex = 1;
            this.gb_PulseMode.TabStop = false;
            this.gb_PulseMode.Text = "Pulse Mode";
            // 
            // btn_pulseLoadSetpoints
            // 
            this.btn_pulseLoadSetpoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.btn_pulseLoadSetpoints.Location = new System.Drawing.Point(196, 133);
            this.btn_pulseLoadSetpoints.Name = "btn_pulseLoadSetpoints";
            this.btn_pulseLoadSetpoints.Size = new System.Drawing.Size(175, 32);
            this.btn_pulseLoadSetpoints.TabIndex = 11;
            this.btn_pulseLoadSetpoints.Text = "Load Current Setpoints";
            this.btn_pulseLoadSetpoints.UseVisualStyleBackColor = true;
            this.btn_pulseLoadSetpoints.Click += new System.EventHandler(this.btn_pulseLoadSetpoints_Click);
            // 
            // gb_pulseModeBHVOn
            // 
            this.gb_pulseModeBHVOn.Controls.Add(this.rb_cycleBHVOff);
            this.gb_pulseModeBHVOn.Controls.Add(this.rb_cycleBHVOn);
            this.gb_pulseModeBHVOn.Location = new System.Drawing.Point(195, 77);
            this.gb_pulseModeBHVOn.Name = "gb_pulseModeBHVOn";
            this.gb_pulseModeBHVOn.Size = new System.Drawing.Size(176, 50);
            this.gb_pulseModeBHVOn.TabIndex = 10;
            this.gb_pulseModeBHVOn.TabStop = false;
            this.gb_pulseModeBHVOn.Text = "Cycle B HV On";
            // 
            // rb_cycleBHVOff
            // 
            this.rb_cycleBHVOff.AutoSize = true;
            this.rb_cycleBHVOff.Checked = true;
            this.rb_cycleBHVOff.Location = new System.Drawing.Point(91, 19);
            this.rb_cycleBHVOff.Name = "rb_cycleBHVOff";
            this.rb_cycleBHVOff.Size = new System.Drawing.Size(39, 17);
            this.rb_cycleBHVOff.TabIndex = 3;
            this.rb_cycleBHVOff.TabStop = true;
            this.rb_cycleBHVOff.Text = "Off";
            this.rb_cycleBHVOff.UseVisualStyleBackColor = true;
            // 
            // rb_cycleBHVOn
            // 
            this.rb_cycleBHVOn.AutoSize = true;
            this.rb_cycleBHVOn.Location = new System.Drawing.Point(46, 19);
            this.rb_cycleBHVOn.Name = "rb_cycleBHVOn";
            this.rb_cycleBHVOn.Size = new System.Drawing.Size(39, 17);
            this.rb_cycleBHVOn.TabIndex = 2;
            this.rb_cycleBHVOn.Text = "On";
            this.rb_cycleBHVOn.UseVisualStyleBackColor = true;
            // 
            // gb_pulseModeAHVon
            // 
            this.gb_pulseModeAHVon.Controls.Add(this.rb_cycleAHVOff);
            this.gb_pulseModeAHVon.Controls.Add(this.rb_cycleAHVOn);
            this.gb_pulseModeAHVon.Location = new System.Drawing.Point(195, 19);
            this.gb_pulseModeAHVon.Name = "gb_pulseModeAHVon";
            this.gb_pulseModeAHVon.Size = new System.Drawing.Size(176, 50);
            this.gb_pulseModeAHVon.TabIndex = 9;
            this.gb_pulseModeAHVon.TabStop = false;
            this.gb_pulseModeAHVon.Text = "Cycle A HV On";
            // 
            // rb_cycleAHVOff
            // 
            this.rb_cycleAHVOff.AutoSize = true;
            this.rb_cycleAHVOff.Location = new System.Drawing.Point(91, 19);
            this.rb_cycleAHVOff.Name = "rb_cycleAHVOff";
            this.rb_cycleAHVOff.Size = new System.Drawing.Size(39, 17);
            this.rb_cycleAHVOff.TabIndex = 1;
            this.rb_cycleAHVOff.Text = "Off";
            this.rb_cycleAHVOff.UseVisualStyleBackColor = true;
            // 
            // rb_cycleAHVOn
            // 
            this.rb_cycleAHVOn.AutoSize = true;
            this.rb_cycleAHVOn.Checked = true;
            this.rb_cycleAHVOn.Location = new System.Drawing.Point(46, 19);
            this.rb_cycleAHVOn.Name = "rb_cycleAHVOn";
            this.rb_cycleAHVOn.Size = new System.Drawing.Size(39, 17);
            this.rb_cycleAHVOn.TabIndex = 0;
            this.rb_cycleAHVOn.TabStop = true;
            this.rb_cycleAHVOn.Text = "On";
            this.rb_cycleAHVOn.UseVisualStyleBackColor = true;
            // 
            // pulseModeTimeContainer
            // 
            this.pulseModeTimeContainer.BackColor = Color.Transparent;
            this.pulseModeTimeContainer.BackFrame.BackColor = System.Drawing.Color.Ivory;
            this.pulseModeTimeContainer.BackFrame.BackGradientEndColor = System.Drawing.Color.LightSteelBlue;
            this.pulseModeTimeContainer.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.LeftRight;
            this.pulseModeTimeContainer.BackFrame.BorderColor = System.Drawing.Color.DimGray;
            this.pulseModeTimeContainer.BackFrame.BorderWidth = 2;
            this.pulseModeTimeContainer.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            this.pulseModeTimeContainer.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Edged;
            this.pulseModeTimeContainer.BackFrame.FrameWidth = 0F;
            this.pulseModeTimeContainer.InternalBackgroundPaint = false;
            gaugeLabel16.BackColor = Color.Empty;
            gaugeLabel16.BackGradientEndColor = Color.Empty;
            gaugeLabel16.Location.X = 0F;
            gaugeLabel16.Location.Y = 0F;
            gaugeLabel16.Name = "lbl_aTime";
            gaugeLabel16.Parent = "";
            gaugeLabel16.Size.Height = 25F;
            gaugeLabel16.Size.Width = 100F;
            gaugeLabel16.Text = "Cycle Time A";
            gaugeLabel16.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            gaugeLabel17.BackColor = Color.Empty;
            gaugeLabel17.BackGradientEndColor = Color.Empty;
            gaugeLabel17.Location.X = 0F;
            gaugeLabel17.Location.Y = 50F;
            gaugeLabel17.Name = "lbl_bTime";
            gaugeLabel17.Parent = "";
            gaugeLabel17.Size.Height = 25F;
            gaugeLabel17.Size.Width = 100F;
            gaugeLabel17.Text = "Cycle Time B";
            gaugeLabel17.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            this.pulseModeTimeContainer.Labels.Add(gaugeLabel16);
            this.pulseModeTimeContainer.Labels.Add(gaugeLabel17);
            this.pulseModeTimeContainer.Location = new System.Drawing.Point(8, 19);
            this.pulseModeTimeContainer.Name = "pulseModeTimeContainer";
            numericIndicator5.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator5.BackGradientEndColor = System.Drawing.Color.GreenYellow;
            numericIndicator5.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator5.BorderColor = System.Drawing.Color.Black;
            numericIndicator5.DecimalColor = System.Drawing.Color.Black;
            numericIndicator5.DigitColor = System.Drawing.Color.Black;
            numericIndicator5.Digits = 8;
            numericIndicator5.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator5.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator5.Location.X = 0F;
            numericIndicator5.Location.Y = 25F;
            numericIndicator5.Name = "14seg_aTimeSetpoint";
            numericIndicator5.Parent = "";
            numericIndicator5.ShowDecimalPoint = true;
            numericIndicator5.ShowLeadingZeros = false;
            numericIndicator5.Size.Height = 25F;
            numericIndicator5.Size.Width = 100F;
            numericIndicator6.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator6.BackGradientEndColor = System.Drawing.Color.GreenYellow;
            numericIndicator6.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator6.BorderColor = System.Drawing.Color.Black;
            numericIndicator6.DecimalColor = System.Drawing.Color.Black;
            numericIndicator6.DigitColor = System.Drawing.Color.Black;
            numericIndicator6.Digits = 8;
            numericIndicator6.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator6.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator6.Location.X = 0F;
            numericIndicator6.Location.Y = 74.99999F;
            numericIndicator6.Name = "14seg_bTimeSetpoint";
            numericIndicator6.Parent = "";
            numericIndicator6.ShowDecimalPoint = true;
            numericIndicator6.ShowLeadingZeros = false;
            numericIndicator6.Size.Height = 26F;
            numericIndicator6.Size.Width = 100F;
            this.pulseModeTimeContainer.NumericIndicators.Add(numericIndicator5);
            this.pulseModeTimeContainer.NumericIndicators.Add(numericIndicator6);
            this.pulseModeTimeContainer.Size = new System.Drawing.Size(175, 108);
            this.pulseModeTimeContainer.TabIndex = 8;
            inputValue4.Name = "Default";
            this.pulseModeTimeContainer.Values.Add(inputValue4);
            this.pulseModeTimeContainer.Click += new System.EventHandler(this.monitorContainer_Click);
            this.pulseModeTimeContainer.KeyPress += new KeyPressEventHandler(this.monitorContainer_KeyPress);
            // 
            // pulseSetpointsBContainer
            // 
            this.pulseSetpointsBContainer.BackColor = Color.Transparent;
            this.pulseSetpointsBContainer.BackFrame.BackColor = System.Drawing.Color.Ivory;
            this.pulseSetpointsBContainer.BackFrame.BackGradientEndColor = System.Drawing.Color.LightSteelBlue;
            this.pulseSetpointsBContainer.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.LeftRight;
            this.pulseSetpointsBContainer.BackFrame.BorderColor = System.Drawing.Color.DimGray;
            this.pulseSetpointsBContainer.BackFrame.BorderWidth = 2;
            this.pulseSetpointsBContainer.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            this.pulseSetpointsBContainer.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Edged;
            this.pulseSetpointsBContainer.BackFrame.FrameWidth = 0F;
            this.pulseSetpointsBContainer.InternalBackgroundPaint = false;
            gaugeLabel18.BackColor = Color.Empty;
            gaugeLabel18.BackGradientEndColor = Color.Empty;
            gaugeLabel18.Location.X = 0F;
            gaugeLabel18.Location.Y = 0F;
            gaugeLabel18.Name = "lbl_kvSetpoint";
            gaugeLabel18.Parent = "";
            gaugeLabel18.Size.Height = 25F;
            gaugeLabel18.Size.Width = 100F;
            gaugeLabel18.Text = "KV Setpoint B";
            gaugeLabel18.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            gaugeLabel19.BackColor = Color.Empty;
            gaugeLabel19.BackGradientEndColor = Color.Empty;
            gaugeLabel19.Location.X = 0F;
            gaugeLabel19.Location.Y = 50F;
            gaugeLabel19.Name = "lbl_maSetpoint";
            gaugeLabel19.Parent = "";
            gaugeLabel19.Size.Height = 25F;
            gaugeLabel19.Size.Width = 100F;
            gaugeLabel19.Text = "mA Setpoint B";
            gaugeLabel19.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            this.pulseSetpointsBContainer.Labels.Add(gaugeLabel18);
            this.pulseSetpointsBContainer.Labels.Add(gaugeLabel19);
            this.pulseSetpointsBContainer.Location = new System.Drawing.Point(196, 171);
            this.pulseSetpointsBContainer.Name = "pulseSetpointsBContainer";
            numericIndicator7.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator7.BackGradientEndColor = System.Drawing.Color.GreenYellow;
            numericIndicator7.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator7.BorderColor = System.Drawing.Color.Black;
            numericIndicator7.DecimalColor = System.Drawing.Color.Black;
            numericIndicator7.DigitColor = System.Drawing.Color.Black;
            numericIndicator7.Digits = 8;
            numericIndicator7.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator7.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator7.Location.X = 0F;
            numericIndicator7.Location.Y = 25F;
            numericIndicator7.Name = "14seg_kvBSetpoint";
            numericIndicator7.Parent = "";
            numericIndicator7.ShowDecimalPoint = true;
            numericIndicator7.ShowLeadingZeros = false;
            numericIndicator7.Size.Height = 25F;
            numericIndicator7.Size.Width = 100F;
            numericIndicator8.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator8.BackGradientEndColor = System.Drawing.Color.GreenYellow;
            numericIndicator8.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator8.BorderColor = System.Drawing.Color.Black;
            numericIndicator8.DecimalColor = System.Drawing.Color.Black;
            numericIndicator8.Decimals = 3;
            numericIndicator8.DigitColor = System.Drawing.Color.Black;
            numericIndicator8.Digits = 8;
            numericIndicator8.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator8.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator8.Location.X = 0F;
            numericIndicator8.Location.Y = 74.99998F;
            numericIndicator8.Name = "14seg_maBSetpoint";
            numericIndicator8.Parent = "";
            numericIndicator8.ShowDecimalPoint = true;
            numericIndicator8.ShowLeadingZeros = false;
            numericIndicator8.Size.Height = 26F;
            numericIndicator8.Size.Width = 100F;
            this.pulseSetpointsBContainer.NumericIndicators.Add(numericIndicator7);
            this.pulseSetpointsBContainer.NumericIndicators.Add(numericIndicator8);
            this.pulseSetpointsBContainer.Size = new System.Drawing.Size(175, 108);
            this.pulseSetpointsBContainer.TabIndex = 7;
            inputValue5.Name = "Default";
            this.pulseSetpointsBContainer.Values.Add(inputValue5);
            this.pulseSetpointsBContainer.Click += new System.EventHandler(this.monitorContainer_Click);
            this.pulseSetpointsBContainer.KeyPress += new KeyPressEventHandler(this.monitorContainer_KeyPress);
            // 
            // pulseSetpointsAContainer
            // 
            this.pulseSetpointsAContainer.BackColor = Color.Transparent;
            this.pulseSetpointsAContainer.BackFrame.BackColor = System.Drawing.Color.Ivory;
            this.pulseSetpointsAContainer.BackFrame.BackGradientEndColor = System.Drawing.Color.LightSteelBlue;
            this.pulseSetpointsAContainer.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.LeftRight;
            this.pulseSetpointsAContainer.BackFrame.BorderColor = System.Drawing.Color.DimGray;
            this.pulseSetpointsAContainer.BackFrame.BorderWidth = 2;
            this.pulseSetpointsAContainer.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            this.pulseSetpointsAContainer.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Edged;
            this.pulseSetpointsAContainer.BackFrame.FrameWidth = 0F;
            this.pulseSetpointsAContainer.InternalBackgroundPaint = false;
            gaugeLabel20.BackColor = Color.Empty;
            gaugeLabel20.BackGradientEndColor = Color.Empty;
            gaugeLabel20.Location.X = 0F;
            gaugeLabel20.Location.Y = 0F;
            gaugeLabel20.Name = "lbl_kvSetpoint";
            gaugeLabel20.Parent = "";
            gaugeLabel20.Size.Height = 25F;
            gaugeLabel20.Size.Width = 100F;
            gaugeLabel20.Text = "KV Setpoint A";
            gaugeLabel20.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            gaugeLabel21.BackColor = Color.Empty;
            gaugeLabel21.BackGradientEndColor = Color.Empty;
            gaugeLabel21.Location.X = 0F;
            gaugeLabel21.Location.Y = 50F;
            gaugeLabel21.Name = "lbl_maSetpoint";
            gaugeLabel21.Parent = "";
            gaugeLabel21.Size.Height = 25F;
            gaugeLabel21.Size.Width = 100F;
            gaugeLabel21.Text = "mA Setpoint A";
            gaugeLabel21.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            this.pulseSetpointsAContainer.Labels.Add(gaugeLabel20);
            this.pulseSetpointsAContainer.Labels.Add(gaugeLabel21);
            this.pulseSetpointsAContainer.Location = new System.Drawing.Point(7, 171);
            this.pulseSetpointsAContainer.Name = "pulseSetpointsAContainer";
            numericIndicator9.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator9.BackGradientEndColor = System.Drawing.Color.GreenYellow;
            numericIndicator9.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator9.BorderColor = System.Drawing.Color.Black;
            numericIndicator9.DecimalColor = System.Drawing.Color.Black;
            numericIndicator9.DigitColor = System.Drawing.Color.Black;
            numericIndicator9.Digits = 8;
            numericIndicator9.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator9.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator9.Location.X = 0F;
            numericIndicator9.Location.Y = 25F;
            numericIndicator9.Name = "14seg_kvASetpoint";
            numericIndicator9.Parent = "";
            numericIndicator9.ShowDecimalPoint = true;
            numericIndicator9.ShowLeadingZeros = false;
            numericIndicator9.Size.Height = 25F;
            numericIndicator9.Size.Width = 100F;
            numericIndicator10.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator10.BackGradientEndColor = System.Drawing.Color.GreenYellow;
            numericIndicator10.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator10.BorderColor = System.Drawing.Color.Black;
            numericIndicator10.DecimalColor = System.Drawing.Color.Black;
            numericIndicator10.Decimals = 3;
            numericIndicator10.DigitColor = System.Drawing.Color.Black;
            numericIndicator10.Digits = 8;
            numericIndicator10.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator10.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator10.Location.X = 0F;
            numericIndicator10.Location.Y = 74.99998F;
            numericIndicator10.Name = "14seg_maASetpoint";
            numericIndicator10.Parent = "";
            numericIndicator10.ShowDecimalPoint = true;
            numericIndicator10.ShowLeadingZeros = false;
            numericIndicator10.Size.Height = 26F;
            numericIndicator10.Size.Width = 100F;
            this.pulseSetpointsAContainer.NumericIndicators.Add(numericIndicator9);
            this.pulseSetpointsAContainer.NumericIndicators.Add(numericIndicator10);
            this.pulseSetpointsAContainer.Size = new System.Drawing.Size(175, 108);
            this.pulseSetpointsAContainer.TabIndex = 6;
            inputValue6.Name = "Default";
            this.pulseSetpointsAContainer.Values.Add(inputValue6);
            this.pulseSetpointsAContainer.Click += new System.EventHandler(this.monitorContainer_Click);
            this.pulseSetpointsAContainer.KeyPress += new KeyPressEventHandler(this.monitorContainer_KeyPress);
            // 
            // btn_pulseMode
            // 
            this.btn_pulseMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.btn_pulseMode.Location = new System.Drawing.Point(7, 133);
            this.btn_pulseMode.Name = "btn_pulseMode";
            this.btn_pulseMode.Size = new System.Drawing.Size(175, 32);
            this.btn_pulseMode.TabIndex = 5;
            this.btn_pulseMode.Text = "Start";
            this.btn_pulseMode.UseVisualStyleBackColor = true;
            this.btn_pulseMode.Click += new System.EventHandler(this.btn_pulseMode_Click);
            // 
            // tab_Engineering
            // 
            this.tab_Engineering.Controls.Add(this.gb_commDebug);
            this.tab_Engineering.Controls.Add(this.gb_auxReadbacks);
            this.tab_Engineering.Controls.Add(this.gb_filamentSettings);
            this.tab_Engineering.Location = new System.Drawing.Point(4, 22);
            this.tab_Engineering.Name = "tab_Engineering";
            this.tab_Engineering.Size = new System.Drawing.Size(391, 297);
            this.tab_Engineering.TabIndex = 4;
            this.tab_Engineering.Text = "Engineering";
            this.tab_Engineering.UseVisualStyleBackColor = true;
            // 
            // gb_commDebug
            // 
            this.gb_commDebug.Controls.Add(this.lbl_commDebugRX);
            this.gb_commDebug.Controls.Add(this.lbl_commDebugTX);
            this.gb_commDebug.Controls.Add(this.rb_commDebugAutoPollOff);
            this.gb_commDebug.Controls.Add(this.rb_commDebugAutoPollOn);
            this.gb_commDebug.Controls.Add(this.txt_commDebugRX);
            this.gb_commDebug.Controls.Add(this.txt_commDebugTX);
            this.gb_commDebug.Controls.Add(this.lbl_commDebugAutoPoll);
            this.gb_commDebug.Controls.Add(this.btn_commDebugSend);
            this.gb_commDebug.Controls.Add(this.lbl_commDebugArgs);
            this.gb_commDebug.Controls.Add(this.txt_commDebugArgs);
            this.gb_commDebug.Controls.Add(this.lbl_commDebugCmd);
            this.gb_commDebug.Controls.Add(this.cbx_commDebugCmd);
            this.gb_commDebug.Location = new System.Drawing.Point(5, 176);
            this.gb_commDebug.Name = "gb_commDebug";
            this.gb_commDebug.Size = new System.Drawing.Size(380, 111);
            this.gb_commDebug.TabIndex = 12;
            this.gb_commDebug.TabStop = false;
            this.gb_commDebug.Text = "Communications Debug";
            // 
            // lbl_commDebugRX
            // 
            this.lbl_commDebugRX.AutoSize = true;
            this.lbl_commDebugRX.Location = new System.Drawing.Point(42, 88);
            this.lbl_commDebugRX.Name = "lbl_commDebugRX";
            this.lbl_commDebugRX.Size = new System.Drawing.Size(25, 13);
            this.lbl_commDebugRX.TabIndex = 11;
            this.lbl_commDebugRX.Text = "RX:";
            // 
            // lbl_commDebugTX
            // 
            this.lbl_commDebugTX.AutoSize = true;
            this.lbl_commDebugTX.Location = new System.Drawing.Point(42, 65);
            this.lbl_commDebugTX.Name = "lbl_commDebugTX";
            this.lbl_commDebugTX.Size = new System.Drawing.Size(24, 13);
            this.lbl_commDebugTX.TabIndex = 10;
            this.lbl_commDebugTX.Text = "TX:";
            // 
            // rb_commDebugAutoPollOff
            // 
            this.rb_commDebugAutoPollOff.AutoSize = true;
            this.rb_commDebugAutoPollOff.Location = new System.Drawing.Point(298, 86);
            this.rb_commDebugAutoPollOff.Name = "rb_commDebugAutoPollOff";
            this.rb_commDebugAutoPollOff.Size = new System.Drawing.Size(39, 17);
            this.rb_commDebugAutoPollOff.TabIndex = 9;
            this.rb_commDebugAutoPollOff.Text = "Off";
            this.rb_commDebugAutoPollOff.UseVisualStyleBackColor = true;
            // 
            // rb_commDebugAutoPollOn
            // 
            this.rb_commDebugAutoPollOn.AutoSize = true;
            this.rb_commDebugAutoPollOn.Checked = true;
            this.rb_commDebugAutoPollOn.Location = new System.Drawing.Point(298, 63);
            this.rb_commDebugAutoPollOn.Name = "rb_commDebugAutoPollOn";
            this.rb_commDebugAutoPollOn.Size = new System.Drawing.Size(39, 17);
            this.rb_commDebugAutoPollOn.TabIndex = 8;
            this.rb_commDebugAutoPollOn.TabStop = true;
            this.rb_commDebugAutoPollOn.Text = "On";
            this.rb_commDebugAutoPollOn.UseVisualStyleBackColor = true;
            this.rb_commDebugAutoPollOn.CheckedChanged += new System.EventHandler(this.rb_commDebugAutoPollOn_CheckedChanged);
            // 
            // txt_commDebugRX
            // 
            this.txt_commDebugRX.Location = new System.Drawing.Point(72, 85);
            this.txt_commDebugRX.Name = "txt_commDebugRX";
            this.txt_commDebugRX.ReadOnly = true;
            this.txt_commDebugRX.Size = new System.Drawing.Size(214, 20);
            this.txt_commDebugRX.TabIndex = 7;
            // 
            // txt_commDebugTX
            // 
            this.txt_commDebugTX.Location = new System.Drawing.Point(72, 62);
            this.txt_commDebugTX.Name = "txt_commDebugTX";
            this.txt_commDebugTX.ReadOnly = true;
            this.txt_commDebugTX.Size = new System.Drawing.Size(214, 20);
            this.txt_commDebugTX.TabIndex = 6;
            // 
            // lbl_commDebugAutoPoll
            // 
            this.lbl_commDebugAutoPoll.AutoSize = true;
            this.lbl_commDebugAutoPoll.Location = new System.Drawing.Point(295, 46);
            this.lbl_commDebugAutoPoll.Name = "lbl_commDebugAutoPoll";
            this.lbl_commDebugAutoPoll.Size = new System.Drawing.Size(52, 13);
            this.lbl_commDebugAutoPoll.TabIndex = 5;
            this.lbl_commDebugAutoPoll.Text = "Auto Poll:";
            // 
            // btn_commDebugSend
            // 
            this.btn_commDebugSend.Location = new System.Drawing.Point(292, 13);
            this.btn_commDebugSend.Name = "btn_commDebugSend";
            this.btn_commDebugSend.Size = new System.Drawing.Size(82, 23);
            this.btn_commDebugSend.TabIndex = 4;
            this.btn_commDebugSend.Text = "Send";
            this.btn_commDebugSend.UseVisualStyleBackColor = true;
            this.btn_commDebugSend.Click += new System.EventHandler(this.btn_commDebugSend_Click);
            // 
            // lbl_commDebugArgs
            // 
            this.lbl_commDebugArgs.AutoSize = true;
            this.lbl_commDebugArgs.Location = new System.Drawing.Point(6, 42);
            this.lbl_commDebugArgs.Name = "lbl_commDebugArgs";
            this.lbl_commDebugArgs.Size = new System.Drawing.Size(60, 13);
            this.lbl_commDebugArgs.TabIndex = 3;
            this.lbl_commDebugArgs.Text = "Arguments:";
            // 
            // txt_commDebugArgs
            // 
            this.txt_commDebugArgs.Location = new System.Drawing.Point(72, 39);
            this.txt_commDebugArgs.Name = "txt_commDebugArgs";
            this.txt_commDebugArgs.Size = new System.Drawing.Size(214, 20);
            this.txt_commDebugArgs.TabIndex = 2;
            // 
            // lbl_commDebugCmd
            // 
            this.lbl_commDebugCmd.AutoSize = true;
            this.lbl_commDebugCmd.Location = new System.Drawing.Point(6, 18);
            this.lbl_commDebugCmd.Name = "lbl_commDebugCmd";
            this.lbl_commDebugCmd.Size = new System.Drawing.Size(90, 13);
            this.lbl_commDebugCmd.TabIndex = 1;
            this.lbl_commDebugCmd.Text = "Select Command:";
            // 
            // cbx_commDebugCmd
            // 
            this.cbx_commDebugCmd.FormattingEnabled = true;
            this.cbx_commDebugCmd.Location = new System.Drawing.Point(102, 15);
            this.cbx_commDebugCmd.Name = "cbx_commDebugCmd";
            this.cbx_commDebugCmd.Size = new System.Drawing.Size(184, 21);
            this.cbx_commDebugCmd.TabIndex = 0;
            this.cbx_commDebugCmd.SelectedIndexChanged += new System.EventHandler(this.cbx_commDebugCmd_SelectedIndexChanged);
            // 
            // gb_auxReadbacks
            // 
            this.gb_auxReadbacks.Controls.Add(this.lbl_auxHV);
            this.gb_auxReadbacks.Controls.Add(this.auxReadbackContainer);
            this.gb_auxReadbacks.Location = new System.Drawing.Point(198, 5);
            this.gb_auxReadbacks.Name = "gb_auxReadbacks";
            this.gb_auxReadbacks.Size = new System.Drawing.Size(187, 165);
            this.gb_auxReadbacks.TabIndex = 11;
            this.gb_auxReadbacks.TabStop = false;
            this.gb_auxReadbacks.Text = "Readbacks";
            // 
            // lbl_auxHV
            // 
            this.lbl_auxHV.BackColor = Color.Red;
            this.lbl_auxHV.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.lbl_auxHV.Location = new System.Drawing.Point(6, 127);
            this.lbl_auxHV.Name = "lbl_auxHV";
            this.lbl_auxHV.Size = new System.Drawing.Size(175, 33);
            this.lbl_auxHV.TabIndex = 10;
            this.lbl_auxHV.Text = "HV OFF";
            this.lbl_auxHV.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // auxReadbackContainer
            // 
            this.auxReadbackContainer.BackColor = Color.Transparent;
            this.auxReadbackContainer.BackFrame.BackColor = System.Drawing.Color.Ivory;
            this.auxReadbackContainer.BackFrame.BackGradientEndColor = System.Drawing.Color.LightSteelBlue;
            this.auxReadbackContainer.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.LeftRight;
            this.auxReadbackContainer.BackFrame.BorderColor = System.Drawing.Color.DimGray;
            this.auxReadbackContainer.BackFrame.BorderWidth = 2;
            this.auxReadbackContainer.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            this.auxReadbackContainer.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Edged;
            this.auxReadbackContainer.BackFrame.FrameWidth = 0F;
            this.auxReadbackContainer.InternalBackgroundPaint = false;
            gaugeLabel22.BackColor = Color.Empty;
            gaugeLabel22.BackGradientEndColor = Color.Empty;
            gaugeLabel22.Location.X = 0F;
            gaugeLabel22.Location.Y = 0F;
            gaugeLabel22.Name = "lbl_kvRdbk";
            gaugeLabel22.Parent = "";
            gaugeLabel22.Size.Height = 25F;
            gaugeLabel22.Size.Width = 100F;
            gaugeLabel22.Text = "KV Readback";
            gaugeLabel22.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            gaugeLabel23.BackColor = Color.Empty;
            gaugeLabel23.BackGradientEndColor = Color.Empty;
            gaugeLabel23.Location.X = 0F;
            gaugeLabel23.Location.Y = 50F;
            gaugeLabel23.Name = "lbl_maRdbk";
            gaugeLabel23.Parent = "";
            gaugeLabel23.Size.Height = 25F;
            gaugeLabel23.Size.Width = 100F;
            gaugeLabel23.Text = "mA Readback";
            gaugeLabel23.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            this.auxReadbackContainer.Labels.Add(gaugeLabel22);
            this.auxReadbackContainer.Labels.Add(gaugeLabel23);
            this.auxReadbackContainer.Location = new System.Drawing.Point(6, 16);
            this.auxReadbackContainer.Name = "auxReadbackContainer";
            numericIndicator11.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator11.BackGradientEndColor = System.Drawing.Color.GreenYellow;
            numericIndicator11.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator11.BorderColor = System.Drawing.Color.Black;
            numericIndicator11.DecimalColor = System.Drawing.Color.Black;
            numericIndicator11.DigitColor = System.Drawing.Color.Black;
            numericIndicator11.Digits = 8;
            numericIndicator11.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator11.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator11.Location.X = 0F;
            numericIndicator11.Location.Y = 25F;
            numericIndicator11.Name = "14seg_kvRdbk";
            numericIndicator11.Parent = "";
            numericIndicator11.ShowDecimalPoint = true;
            numericIndicator11.ShowLeadingZeros = false;
            numericIndicator11.Size.Height = 25F;
            numericIndicator11.Size.Width = 100F;
            numericIndicator12.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator12.BackGradientEndColor = System.Drawing.Color.GreenYellow;
            numericIndicator12.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator12.BorderColor = System.Drawing.Color.Black;
            numericIndicator12.DecimalColor = System.Drawing.Color.Black;
            numericIndicator12.Decimals = 3;
            numericIndicator12.DigitColor = System.Drawing.Color.Black;
            numericIndicator12.Digits = 8;
            numericIndicator12.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator12.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator12.Location.X = 0F;
            numericIndicator12.Location.Y = 74.99998F;
            numericIndicator12.Name = "14seg_maRdbk";
            numericIndicator12.Parent = "";
            numericIndicator12.ShowDecimalPoint = true;
            numericIndicator12.ShowLeadingZeros = false;
            numericIndicator12.Size.Height = 26F;
            numericIndicator12.Size.Width = 100F;
            this.auxReadbackContainer.NumericIndicators.Add(numericIndicator11);
            this.auxReadbackContainer.NumericIndicators.Add(numericIndicator12);
            this.auxReadbackContainer.Size = new System.Drawing.Size(175, 108);
            this.auxReadbackContainer.TabIndex = 9;
            inputValue7.Name = "Default";
            this.auxReadbackContainer.Values.Add(inputValue7);
            // 
            // gb_filamentSettings
            // 
            this.gb_filamentSettings.Controls.Add(this.lbl_setpointMode);
            this.gb_filamentSettings.Controls.Add(this.rb_Current);
            this.gb_filamentSettings.Controls.Add(this.rb_Bits);
            this.gb_filamentSettings.Controls.Add(this.filamentSettingsContainer);
            this.gb_filamentSettings.Location = new System.Drawing.Point(5, 3);
            this.gb_filamentSettings.Name = "gb_filamentSettings";
            this.gb_filamentSettings.Size = new System.Drawing.Size(187, 167);
            this.gb_filamentSettings.TabIndex = 9;
            this.gb_filamentSettings.TabStop = false;
            this.gb_filamentSettings.Text = "Filament Settings";
            // 
            // lbl_setpointMode
            // 
            this.lbl_setpointMode.AutoSize = true;
            this.lbl_setpointMode.Location = new System.Drawing.Point(54, 129);
            this.lbl_setpointMode.Name = "lbl_setpointMode";
            this.lbl_setpointMode.Size = new System.Drawing.Size(79, 13);
            this.lbl_setpointMode.TabIndex = 4;
            this.lbl_setpointMode.Text = "Setpoint Mode:";
            // 
            // rb_Current
            // 
            this.rb_Current.AutoSize = true;
            this.rb_Current.Location = new System.Drawing.Point(88, 145);
            this.rb_Current.Name = "rb_Current";
            this.rb_Current.Size = new System.Drawing.Size(59, 17);
            this.rb_Current.TabIndex = 3;
            this.rb_Current.Text = "Current";
            this.rb_Current.UseVisualStyleBackColor = true;
            this.rb_Current.CheckedChanged += new System.EventHandler(this.setpointModeChanged);
            // 
            // rb_Bits
            // 
            this.rb_Bits.AutoSize = true;
            this.rb_Bits.Checked = true;
            this.rb_Bits.Location = new System.Drawing.Point(40, 145);
            this.rb_Bits.Name = "rb_Bits";
            this.rb_Bits.Size = new System.Drawing.Size(42, 17);
            this.rb_Bits.TabIndex = 2;
            this.rb_Bits.TabStop = true;
            this.rb_Bits.Text = "Bits";
            this.rb_Bits.UseVisualStyleBackColor = true;
            this.rb_Bits.CheckedChanged += new System.EventHandler(this.setpointModeChanged);
            // 
            // filamentSettingsContainer
            // 
            this.filamentSettingsContainer.BackColor = Color.Transparent;
            this.filamentSettingsContainer.BackFrame.BackColor = System.Drawing.Color.Ivory;
            this.filamentSettingsContainer.BackFrame.BackGradientEndColor = System.Drawing.Color.LightSteelBlue;
            this.filamentSettingsContainer.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.LeftRight;
            this.filamentSettingsContainer.BackFrame.BorderColor = System.Drawing.Color.DimGray;
            this.filamentSettingsContainer.BackFrame.BorderWidth = 2;
            this.filamentSettingsContainer.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            this.filamentSettingsContainer.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Edged;
            this.filamentSettingsContainer.BackFrame.FrameWidth = 0F;
            this.filamentSettingsContainer.InternalBackgroundPaint = false;
            gaugeLabel24.BackColor = Color.Empty;
            gaugeLabel24.BackGradientEndColor = Color.Empty;
            gaugeLabel24.Location.X = 0F;
            gaugeLabel24.Location.Y = 0F;
            gaugeLabel24.Name = "lbl_filRdbk";
            gaugeLabel24.Parent = "";
            gaugeLabel24.Size.Height = 25F;
            gaugeLabel24.Size.Width = 100F;
            gaugeLabel24.Text = "Filament Current";
            gaugeLabel24.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            gaugeLabel25.BackColor = Color.Empty;
            gaugeLabel25.BackGradientEndColor = Color.Empty;
            gaugeLabel25.Location.X = 0F;
            gaugeLabel25.Location.Y = 50F;
            gaugeLabel25.Name = "lbl_preheatSetpoint";
            gaugeLabel25.Parent = "";
            gaugeLabel25.Size.Height = 25F;
            gaugeLabel25.Size.Width = 100F;
            gaugeLabel25.Text = "Preheat Setpoint";
            gaugeLabel25.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            this.filamentSettingsContainer.Labels.Add(gaugeLabel24);
            this.filamentSettingsContainer.Labels.Add(gaugeLabel25);
            this.filamentSettingsContainer.Location = new System.Drawing.Point(6, 18);
            this.filamentSettingsContainer.Name = "filamentSettingsContainer";
            numericIndicator13.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator13.BackGradientEndColor = System.Drawing.Color.GreenYellow;
            numericIndicator13.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator13.BorderColor = System.Drawing.Color.Black;
            numericIndicator13.DecimalColor = System.Drawing.Color.Black;
            numericIndicator13.DigitColor = System.Drawing.Color.Black;
            numericIndicator13.Digits = 8;
            numericIndicator13.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator13.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator13.Location.X = 0F;
            numericIndicator13.Location.Y = 75F;
            numericIndicator13.Name = "14seg_phSetpoint";
            numericIndicator13.Parent = "";
            numericIndicator13.ShowDecimalPoint = true;
            numericIndicator13.ShowLeadingZeros = false;
            numericIndicator13.Size.Height = 26F;
            numericIndicator13.Size.Width = 100F;
            numericIndicator14.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator14.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator14.BorderColor = System.Drawing.Color.Black;
            numericIndicator14.DecimalColor = System.Drawing.Color.Black;
            numericIndicator14.DigitColor = System.Drawing.Color.Black;
            numericIndicator14.Digits = 8;
            numericIndicator14.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator14.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator14.Location.X = 0F;
            numericIndicator14.Location.Y = 25F;
            numericIndicator14.Name = "14seg_filRdbk";
            numericIndicator14.Parent = "";
            numericIndicator14.ShowDecimalPoint = true;
            numericIndicator14.ShowLeadingZeros = false;
            numericIndicator14.Size.Height = 25F;
            numericIndicator14.Size.Width = 100F;
            this.filamentSettingsContainer.NumericIndicators.Add(numericIndicator13);
            this.filamentSettingsContainer.NumericIndicators.Add(numericIndicator14);
            this.filamentSettingsContainer.Size = new System.Drawing.Size(175, 108);
            this.filamentSettingsContainer.TabIndex = 1;
            inputValue8.Name = "Default";
            this.filamentSettingsContainer.Values.Add(inputValue8);
            this.filamentSettingsContainer.Click += new System.EventHandler(this.monitorContainer_Click);
            this.filamentSettingsContainer.KeyPress += new KeyPressEventHandler(this.monitorContainer_KeyPress);
            // 
            // tab_Production
            // 
            this.tab_Production.Controls.Add(this.gb_multipleGUI);
            this.tab_Production.Location = new System.Drawing.Point(4, 22);
            this.tab_Production.Name = "tab_Production";
            this.tab_Production.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Production.Size = new System.Drawing.Size(391, 297);
            this.tab_Production.TabIndex = 6;
            this.tab_Production.Text = "Production";
            this.tab_Production.UseVisualStyleBackColor = true;
            // 
            // gb_multipleGUI
            // 
            this.gb_multipleGUI.Controls.Add(this.btn_launchGUIs);
            this.gb_multipleGUI.Controls.Add(this.lbl_guiCount);
            this.gb_multipleGUI.Controls.Add(this.num_guiCount);
            this.gb_multipleGUI.Location = new System.Drawing.Point(102, 78);
            this.gb_multipleGUI.Name = "gb_multipleGUI";
            this.gb_multipleGUI.Size = new System.Drawing.Size(187, 140);
            this.gb_multipleGUI.TabIndex = 3;
            this.gb_multipleGUI.TabStop = false;
            this.gb_multipleGUI.Text = "Multiple GUIs";
            // 
            // btn_launchGUIs
            // 
            this.btn_launchGUIs.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btn_launchGUIs.Location = new System.Drawing.Point(9, 91);
            this.btn_launchGUIs.Name = "btn_launchGUIs";
            this.btn_launchGUIs.Size = new System.Drawing.Size(170, 42);
            this.btn_launchGUIs.TabIndex = 6;
            this.btn_launchGUIs.Text = "Launch";
            this.btn_launchGUIs.UseVisualStyleBackColor = true;
            this.btn_launchGUIs.Click += new System.EventHandler(this.btn_launchGUIs_Click);
            // 
            // lbl_guiCount
            // 
            this.lbl_guiCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.lbl_guiCount.Location = new System.Drawing.Point(5, 20);
            this.lbl_guiCount.Name = "lbl_guiCount";
            this.lbl_guiCount.Size = new System.Drawing.Size(178, 26);
            this.lbl_guiCount.TabIndex = 1;
            this.lbl_guiCount.Text = "# of GUIs:";
            this.lbl_guiCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // num_guiCount
            // 
            this.num_guiCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.num_guiCount.Location = new System.Drawing.Point(9, 54);
            this.num_guiCount.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.num_guiCount.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.num_guiCount.Name = "num_guiCount";
            this.num_guiCount.Size = new System.Drawing.Size(170, 21);
            this.num_guiCount.TabIndex = 0;
            this.num_guiCount.TextAlign = HorizontalAlignment.Center;
            this.num_guiCount.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // tab_userConfig
            // 
            this.tab_userConfig.Controls.Add(this.unlock_fmw_bt);
            this.tab_userConfig.Controls.Add(this.gb_powerSetpoint);
            this.tab_userConfig.Controls.Add(this.gb_timeSetpoints);
            this.tab_userConfig.Controls.Add(this.gb_compSettings);
            this.tab_userConfig.Location = new System.Drawing.Point(4, 22);
            this.tab_userConfig.Name = "tab_userConfig";
            this.tab_userConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tab_userConfig.Size = new System.Drawing.Size(391, 297);
            this.tab_userConfig.TabIndex = 7;
            this.tab_userConfig.Text = "User Config";
            this.tab_userConfig.UseVisualStyleBackColor = true;
            // 
            // gb_powerSetpoint
            // 
            this.gb_powerSetpoint.Controls.Add(this.rb_50W_Setpoint);
            this.gb_powerSetpoint.Controls.Add(this.rb_20W_Setpoint);
            this.gb_powerSetpoint.Location = new System.Drawing.Point(219, 191);
            this.gb_powerSetpoint.Name = "gb_powerSetpoint";
            this.gb_powerSetpoint.Size = new System.Drawing.Size(157, 92);
            this.gb_powerSetpoint.TabIndex = 15;
            this.gb_powerSetpoint.TabStop = false;
            this.gb_powerSetpoint.Text = "Power Set Point";
            // 
            // rb_50W_Setpoint
            // 
            this.rb_50W_Setpoint.AutoSize = true;
            this.rb_50W_Setpoint.Checked = true;
            this.rb_50W_Setpoint.Location = new System.Drawing.Point(84, 19);
            this.rb_50W_Setpoint.Name = "rb_50W_Setpoint";
            this.rb_50W_Setpoint.Size = new System.Drawing.Size(48, 17);
            this.rb_50W_Setpoint.TabIndex = 1;
            this.rb_50W_Setpoint.TabStop = true;
            this.rb_50W_Setpoint.Text = "50W";
            this.rb_50W_Setpoint.UseVisualStyleBackColor = true;
            this.rb_50W_Setpoint.Click += new System.EventHandler(this.rb_50W_Setpoint_Click);
            // 
            // rb_20W_Setpoint
            // 
            this.rb_20W_Setpoint.AutoSize = true;
            this.rb_20W_Setpoint.Location = new System.Drawing.Point(6, 19);
            this.rb_20W_Setpoint.Name = "rb_20W_Setpoint";
            this.rb_20W_Setpoint.Size = new System.Drawing.Size(48, 17);
            this.rb_20W_Setpoint.TabIndex = 0;
            this.rb_20W_Setpoint.Text = "20W";
            this.rb_20W_Setpoint.UseVisualStyleBackColor = true;
            this.rb_20W_Setpoint.Click += new System.EventHandler(this.rb_20W_Setpoint_Click);
            // 
            // gb_timeSetpoints
            // 
            this.gb_timeSetpoints.Controls.Add(this.timeSetpointsContainer);
            this.gb_timeSetpoints.Location = new System.Drawing.Point(17, 159);
            this.gb_timeSetpoints.Name = "gb_timeSetpoints";
            this.gb_timeSetpoints.Size = new System.Drawing.Size(187, 138);
            this.gb_timeSetpoints.TabIndex = 14;
            this.gb_timeSetpoints.TabStop = false;
            this.gb_timeSetpoints.Text = "Time Setpoints";
            // 
            // timeSetpointsContainer
            // 
            this.timeSetpointsContainer.BackColor = Color.Transparent;
            this.timeSetpointsContainer.BackFrame.BackColor = System.Drawing.Color.Ivory;
            this.timeSetpointsContainer.BackFrame.BackGradientEndColor = System.Drawing.Color.LightSteelBlue;
            this.timeSetpointsContainer.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.LeftRight;
            this.timeSetpointsContainer.BackFrame.BorderColor = System.Drawing.Color.DimGray;
            this.timeSetpointsContainer.BackFrame.BorderWidth = 2;
            this.timeSetpointsContainer.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            this.timeSetpointsContainer.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Edged;
            this.timeSetpointsContainer.BackFrame.FrameWidth = 0F;
            this.timeSetpointsContainer.InternalBackgroundPaint = false;
            gaugeLabel26.BackColor = Color.Empty;
            gaugeLabel26.BackGradientEndColor = Color.Empty;
            gaugeLabel26.Location.X = 0F;
            gaugeLabel26.Location.Y = 0F;
            gaugeLabel26.Name = "lbl_rampTime";
            gaugeLabel26.Parent = "";
            gaugeLabel26.Size.Height = 25F;
            gaugeLabel26.Size.Width = 100F;
            gaugeLabel26.Text = "Ramp Time";
            gaugeLabel26.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            gaugeLabel27.BackColor = Color.Empty;
            gaugeLabel27.BackGradientEndColor = Color.Empty;
            gaugeLabel27.Location.X = 0F;
            gaugeLabel27.Location.Y = 50F;
            gaugeLabel27.Name = "lbl_xrayDelay";
            gaugeLabel27.Parent = "";
            gaugeLabel27.Size.Height = 25F;
            gaugeLabel27.Size.Width = 100F;
            gaugeLabel27.Text = "XRAY Delay";
            gaugeLabel27.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            this.timeSetpointsContainer.Labels.Add(gaugeLabel26);
            this.timeSetpointsContainer.Labels.Add(gaugeLabel27);
            this.timeSetpointsContainer.Location = new System.Drawing.Point(6, 26);
            this.timeSetpointsContainer.Name = "timeSetpointsContainer";
            numericIndicator15.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator15.BackGradientEndColor = System.Drawing.Color.GreenYellow;
            numericIndicator15.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator15.BorderColor = System.Drawing.Color.Black;
            numericIndicator15.DecimalColor = System.Drawing.Color.Black;
            numericIndicator15.Decimals = 0;
            numericIndicator15.DigitColor = System.Drawing.Color.Black;
            numericIndicator15.Digits = 8;
            numericIndicator15.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator15.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator15.Location.X = 0F;
            numericIndicator15.Location.Y = 25F;
            numericIndicator15.Name = "14seg_rampTimeSetpoint";
            numericIndicator15.Parent = "";
            numericIndicator15.ShowDecimalPoint = true;
            numericIndicator15.ShowLeadingZeros = false;
            numericIndicator15.Size.Height = 25F;
            numericIndicator15.Size.Width = 100F;
            numericIndicator16.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator16.BackGradientEndColor = System.Drawing.Color.GreenYellow;
            numericIndicator16.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator16.BorderColor = System.Drawing.Color.Black;
            numericIndicator16.DecimalColor = System.Drawing.Color.Black;
            numericIndicator16.Decimals = 0;
            numericIndicator16.DigitColor = System.Drawing.Color.Black;
            numericIndicator16.Digits = 8;
            numericIndicator16.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator16.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator16.Location.X = 0F;
            numericIndicator16.Location.Y = 74.99997F;
            numericIndicator16.Name = "14seg_xrayDelaySetpoint";
            numericIndicator16.Parent = "";
            numericIndicator16.ShowDecimalPoint = true;
            numericIndicator16.ShowLeadingZeros = false;
            numericIndicator16.Size.Height = 26F;
            numericIndicator16.Size.Width = 100F;
            this.timeSetpointsContainer.NumericIndicators.Add(numericIndicator15);
            this.timeSetpointsContainer.NumericIndicators.Add(numericIndicator16);
            this.timeSetpointsContainer.Size = new System.Drawing.Size(175, 108);
            this.timeSetpointsContainer.TabIndex = 9;
            inputValue9.Name = "Default";
            this.timeSetpointsContainer.Values.Add(inputValue9);
            this.timeSetpointsContainer.Click += new System.EventHandler(this.monitorContainer_Click);
            this.timeSetpointsContainer.KeyPress += new KeyPressEventHandler(this.monitorContainer_KeyPress);
            // 
            // gb_compSettings
            // 
            this.gb_compSettings.Controls.Add(this.compensationContainer);
            this.gb_compSettings.Location = new System.Drawing.Point(17, 15);
            this.gb_compSettings.Name = "gb_compSettings";
            this.gb_compSettings.Size = new System.Drawing.Size(187, 138);
            this.gb_compSettings.TabIndex = 13;
            this.gb_compSettings.TabStop = false;
            this.gb_compSettings.Text = "Temperature Compensation";
            // 
            // compensationContainer
            // 
            this.compensationContainer.BackColor = Color.Transparent;
            this.compensationContainer.BackFrame.BackColor = System.Drawing.Color.Ivory;
            this.compensationContainer.BackFrame.BackGradientEndColor = System.Drawing.Color.LightSteelBlue;
            this.compensationContainer.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.LeftRight;
            this.compensationContainer.BackFrame.BorderColor = System.Drawing.Color.DimGray;
            this.compensationContainer.BackFrame.BorderWidth = 2;
            this.compensationContainer.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            this.compensationContainer.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Edged;
            this.compensationContainer.BackFrame.FrameWidth = 0F;
            this.compensationContainer.InternalBackgroundPaint = false;
            gaugeLabel28.BackColor = Color.Empty;
            gaugeLabel28.BackGradientEndColor = Color.Empty;
            gaugeLabel28.Location.X = 0F;
            gaugeLabel28.Location.Y = 0F;
            gaugeLabel28.Name = "lbl_kvCompRdbk";
            gaugeLabel28.Parent = "";
            gaugeLabel28.Size.Height = 25F;
            gaugeLabel28.Size.Width = 100F;
            gaugeLabel28.Text = "KV Compensation";
            gaugeLabel28.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            gaugeLabel29.BackColor = Color.Empty;
            gaugeLabel29.BackGradientEndColor = Color.Empty;
            gaugeLabel29.Location.X = 0F;
            gaugeLabel29.Location.Y = 50F;
            gaugeLabel29.Name = "lbl_maCompRdbk";
            gaugeLabel29.Parent = "";
            gaugeLabel29.Size.Height = 25F;
            gaugeLabel29.Size.Width = 100F;
            gaugeLabel29.Text = "mA Compensation";
            gaugeLabel29.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            this.compensationContainer.Labels.Add(gaugeLabel28);
            this.compensationContainer.Labels.Add(gaugeLabel29);
            this.compensationContainer.Location = new System.Drawing.Point(6, 26);
            this.compensationContainer.Name = "compensationContainer";
            numericIndicator17.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator17.BackGradientEndColor = System.Drawing.Color.GreenYellow;
            numericIndicator17.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator17.BorderColor = System.Drawing.Color.Black;
            numericIndicator17.DecimalColor = System.Drawing.Color.Black;
            numericIndicator17.Decimals = 0;
            numericIndicator17.DigitColor = System.Drawing.Color.Black;
            numericIndicator17.Digits = 8;
            numericIndicator17.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator17.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator17.Location.X = 0F;
            numericIndicator17.Location.Y = 25F;
            numericIndicator17.Name = "14seg_kvCompSetpoint";
            numericIndicator17.Parent = "";
            numericIndicator17.ShowDecimalPoint = true;
            numericIndicator17.ShowLeadingZeros = false;
            numericIndicator17.Size.Height = 25F;
            numericIndicator17.Size.Width = 100F;
            numericIndicator18.BackColor = System.Drawing.Color.OliveDrab;
            numericIndicator18.BackGradientEndColor = System.Drawing.Color.GreenYellow;
            numericIndicator18.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            numericIndicator18.BorderColor = System.Drawing.Color.Black;
            numericIndicator18.DecimalColor = System.Drawing.Color.Black;
            numericIndicator18.Decimals = 0;
            numericIndicator18.DigitColor = System.Drawing.Color.Black;
            numericIndicator18.Digits = 8;
            numericIndicator18.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Digital14Segment;
            numericIndicator18.LedDimColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            numericIndicator18.Location.X = 0F;
            numericIndicator18.Location.Y = 74.99997F;
            numericIndicator18.Name = "14seg_maCompSetpoint";
            numericIndicator18.Parent = "";
            numericIndicator18.ShowDecimalPoint = true;
            numericIndicator18.ShowLeadingZeros = false;
            numericIndicator18.Size.Height = 26F;
            numericIndicator18.Size.Width = 100F;
            this.compensationContainer.NumericIndicators.Add(numericIndicator17);
            this.compensationContainer.NumericIndicators.Add(numericIndicator18);
            this.compensationContainer.Size = new System.Drawing.Size(175, 108);
            this.compensationContainer.TabIndex = 9;
            inputValue10.Name = "Default";
            this.compensationContainer.Values.Add(inputValue10);
            this.compensationContainer.Click += new System.EventHandler(this.monitorContainer_Click);
            this.compensationContainer.KeyPress += new KeyPressEventHandler(this.monitorContainer_KeyPress);
            // 
            // tab_About
            // 
            this.tab_About.Controls.Add(this.btn_genDocs);
            this.tab_About.Controls.Add(this.gb_VersionCodes);
            this.tab_About.Location = new System.Drawing.Point(4, 22);
            this.tab_About.Name = "tab_About";
            this.tab_About.Padding = new System.Windows.Forms.Padding(3);
            this.tab_About.Size = new System.Drawing.Size(391, 297);
            this.tab_About.TabIndex = 2;
            this.tab_About.Text = "About";
            this.tab_About.UseVisualStyleBackColor = true;
            // 
            // btn_genDocs
            // 
            this.btn_genDocs.Location = new System.Drawing.Point(132, 241);
            this.btn_genDocs.Name = "btn_genDocs";
            this.btn_genDocs.Size = new System.Drawing.Size(126, 23);
            this.btn_genDocs.TabIndex = 1;
            this.btn_genDocs.Text = "Generate Docs";
            this.btn_genDocs.UseVisualStyleBackColor = true;
            this.btn_genDocs.Visible = false;
            this.btn_genDocs.Click += new System.EventHandler(this.btn_genDocs_Click);
            // 
            // gb_VersionCodes
            // 
            this.gb_VersionCodes.Controls.Add(this.txt_cmdSetPartNumber);
            this.gb_VersionCodes.Controls.Add(this.lbl_cmdSetPartNumber);
            this.gb_VersionCodes.Controls.Add(this.txt_guiPartNumber);
            this.gb_VersionCodes.Controls.Add(this.lbl_guiPartNumber);
            this.gb_VersionCodes.Controls.Add(this.txt_dspPartNumber);
            this.gb_VersionCodes.Controls.Add(this.lbl_dspPartNumber);
            this.gb_VersionCodes.Controls.Add(this.txt_cmdSetRevision);
            this.gb_VersionCodes.Controls.Add(this.lbl_cmdSetRev);
            this.gb_VersionCodes.Controls.Add(this.txt_guiRevision);
            this.gb_VersionCodes.Controls.Add(this.lbl_guiRevision);
            this.gb_VersionCodes.Controls.Add(this.txt_dspRevision);
            this.gb_VersionCodes.Controls.Add(this.lbl_dspRevision);
            this.gb_VersionCodes.Location = new System.Drawing.Point(50, 61);
            this.gb_VersionCodes.Name = "gb_VersionCodes";
            this.gb_VersionCodes.Size = new System.Drawing.Size(290, 174);
            this.gb_VersionCodes.TabIndex = 0;
            this.gb_VersionCodes.TabStop = false;
            this.gb_VersionCodes.Text = "Versions";
            // 
            // txt_cmdSetPartNumber
            // 
            this.txt_cmdSetPartNumber.BackColor = Color.White;
            this.txt_cmdSetPartNumber.BorderStyle = BorderStyle.FixedSingle;
            this.txt_cmdSetPartNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txt_cmdSetPartNumber.Location = new System.Drawing.Point(6, 140);
            this.txt_cmdSetPartNumber.Name = "txt_cmdSetPartNumber";
            this.txt_cmdSetPartNumber.ReadOnly = true;
            this.txt_cmdSetPartNumber.Size = new System.Drawing.Size(136, 22);
            this.txt_cmdSetPartNumber.TabIndex = 15;
            this.txt_cmdSetPartNumber.TextAlign = HorizontalAlignment.Center;
            this.txt_cmdSetPartNumber.WordWrap = false;
            // 
            // lbl_cmdSetPartNumber
            // 
            this.lbl_cmdSetPartNumber.Location = new System.Drawing.Point(6, 114);
            this.lbl_cmdSetPartNumber.Name = "lbl_cmdSetPartNumber";
            this.lbl_cmdSetPartNumber.Size = new System.Drawing.Size(136, 23);
            this.lbl_cmdSetPartNumber.TabIndex = 14;
            this.lbl_cmdSetPartNumber.Text = "Command Set Part Number";
            this.lbl_cmdSetPartNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txt_guiPartNumber
            // 
            this.txt_guiPartNumber.BackColor = Color.White;
            this.txt_guiPartNumber.BorderStyle = BorderStyle.FixedSingle;
            this.txt_guiPartNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txt_guiPartNumber.Location = new System.Drawing.Point(6, 89);
            this.txt_guiPartNumber.Name = "txt_guiPartNumber";
            this.txt_guiPartNumber.ReadOnly = true;
            this.txt_guiPartNumber.Size = new System.Drawing.Size(136, 22);
            this.txt_guiPartNumber.TabIndex = 13;
            this.txt_guiPartNumber.Text = "SWD0180-001";
            this.txt_guiPartNumber.TextAlign = HorizontalAlignment.Center;
            this.txt_guiPartNumber.WordWrap = false;
            // 
            // lbl_guiPartNumber
            // 
            this.lbl_guiPartNumber.Location = new System.Drawing.Point(6, 63);
            this.lbl_guiPartNumber.Name = "lbl_guiPartNumber";
            this.lbl_guiPartNumber.Size = new System.Drawing.Size(136, 23);
            this.lbl_guiPartNumber.TabIndex = 12;
            this.lbl_guiPartNumber.Text = "GUI Part Number";
            this.lbl_guiPartNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txt_dspPartNumber
            // 
            this.txt_dspPartNumber.BackColor = Color.White;
            this.txt_dspPartNumber.BorderStyle = BorderStyle.FixedSingle;
            this.txt_dspPartNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txt_dspPartNumber.Location = new System.Drawing.Point(6, 38);
            this.txt_dspPartNumber.Name = "txt_dspPartNumber";
            this.txt_dspPartNumber.ReadOnly = true;
            this.txt_dspPartNumber.Size = new System.Drawing.Size(136, 22);
            this.txt_dspPartNumber.TabIndex = 11;
            this.txt_dspPartNumber.Text = "N/A";
            this.txt_dspPartNumber.TextAlign = HorizontalAlignment.Center;
            this.txt_dspPartNumber.WordWrap = false;
            // 
            // lbl_dspPartNumber
            // 
            this.lbl_dspPartNumber.Location = new System.Drawing.Point(6, 12);
            this.lbl_dspPartNumber.Name = "lbl_dspPartNumber";
            this.lbl_dspPartNumber.Size = new System.Drawing.Size(136, 23);
            this.lbl_dspPartNumber.TabIndex = 10;
            this.lbl_dspPartNumber.Text = "DSP Part Number";
            this.lbl_dspPartNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txt_cmdSetRevision
            // 
            this.txt_cmdSetRevision.BackColor = Color.White;
            this.txt_cmdSetRevision.BorderStyle = BorderStyle.FixedSingle;
            this.txt_cmdSetRevision.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txt_cmdSetRevision.Location = new System.Drawing.Point(148, 140);
            this.txt_cmdSetRevision.Name = "txt_cmdSetRevision";
            this.txt_cmdSetRevision.ReadOnly = true;
            this.txt_cmdSetRevision.Size = new System.Drawing.Size(136, 22);
            this.txt_cmdSetRevision.TabIndex = 9;
            this.txt_cmdSetRevision.TextAlign = HorizontalAlignment.Center;
            this.txt_cmdSetRevision.WordWrap = false;
            // 
            // lbl_cmdSetRev
            // 
            this.lbl_cmdSetRev.Location = new System.Drawing.Point(148, 114);
            this.lbl_cmdSetRev.Name = "lbl_cmdSetRev";
            this.lbl_cmdSetRev.Size = new System.Drawing.Size(136, 23);
            this.lbl_cmdSetRev.TabIndex = 8;
            this.lbl_cmdSetRev.Text = "Command Set Revision";
            this.lbl_cmdSetRev.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txt_guiRevision
            // 
            this.txt_guiRevision.BackColor = Color.White;
            this.txt_guiRevision.BorderStyle = BorderStyle.FixedSingle;
            this.txt_guiRevision.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txt_guiRevision.Location = new System.Drawing.Point(148, 89);
            this.txt_guiRevision.Name = "txt_guiRevision";
            this.txt_guiRevision.ReadOnly = true;
            this.txt_guiRevision.Size = new System.Drawing.Size(136, 22);
            this.txt_guiRevision.TabIndex = 7;
            this.txt_guiRevision.TextAlign = HorizontalAlignment.Center;
            this.txt_guiRevision.WordWrap = false;
            // 
            // lbl_guiRevision
            // 
            this.lbl_guiRevision.Location = new System.Drawing.Point(148, 63);
            this.lbl_guiRevision.Name = "lbl_guiRevision";
            this.lbl_guiRevision.Size = new System.Drawing.Size(136, 23);
            this.lbl_guiRevision.TabIndex = 6;
            this.lbl_guiRevision.Text = "GUI Revision";
            this.lbl_guiRevision.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txt_dspRevision
            // 
            this.txt_dspRevision.BackColor = Color.White;
            this.txt_dspRevision.BorderStyle = BorderStyle.FixedSingle;
            this.txt_dspRevision.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txt_dspRevision.Location = new System.Drawing.Point(148, 38);
            this.txt_dspRevision.Name = "txt_dspRevision";
            this.txt_dspRevision.ReadOnly = true;
            this.txt_dspRevision.Size = new System.Drawing.Size(136, 22);
            this.txt_dspRevision.TabIndex = 5;
            this.txt_dspRevision.TextAlign = HorizontalAlignment.Center;
            this.txt_dspRevision.WordWrap = false;
            // 
            // lbl_dspRevision
            // 
            this.lbl_dspRevision.Location = new System.Drawing.Point(148, 12);
            this.lbl_dspRevision.Name = "lbl_dspRevision";
            this.lbl_dspRevision.Size = new System.Drawing.Size(136, 23);
            this.lbl_dspRevision.TabIndex = 0;
            this.lbl_dspRevision.Text = "DSP Revision";
            this.lbl_dspRevision.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_ResetFaults
            // 
            this.btn_ResetFaults.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F);
            this.btn_ResetFaults.Location = new System.Drawing.Point(424, 299);
            this.btn_ResetFaults.Name = "btn_ResetFaults";
            this.btn_ResetFaults.Size = new System.Drawing.Size(171, 37);
            this.btn_ResetFaults.TabIndex = 12;
            this.btn_ResetFaults.Text = "Reset Faults";
            this.btn_ResetFaults.UseVisualStyleBackColor = true;
            this.btn_ResetFaults.Click += new System.EventHandler(this.btn_ResetFaults_Click);
            // 
            // unlock_fmw_bt
            // 
            this.unlock_fmw_bt.Location = new System.Drawing.Point(240, 85);
            this.unlock_fmw_bt.Name = "unlock_fmw_bt";
            this.unlock_fmw_bt.Size = new System.Drawing.Size(110, 31);
            this.unlock_fmw_bt.TabIndex = 16;
            this.unlock_fmw_bt.Text = "Unlock Firmware";
            this.unlock_fmw_bt.UseVisualStyleBackColor = true;
            this.unlock_fmw_bt.Click += new System.EventHandler(this.unlock_fmw_bt_Click);
            // 
            // MonoblockX
            //
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(611, 368);
            this.Controls.Add(this.btn_ResetFaults);
            this.Controls.Add(this.tc_Main);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.gb_Faults);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MonoblockX";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MonoblockX";
            this.Load += new System.EventHandler(this.MonoblockX_Load);
            ((System.ComponentModel.ISupportInitialize)(this.faultContainer)).EndInit();
            this.gb_Faults.ResumeLayout(false);
            this.gb_Comms.ResumeLayout(false);
            this.gb_Comms.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_wdgTimeout)).EndInit();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tempGaugeContainer)).EndInit();
            this.tc_Main.ResumeLayout(false);
            this.tab_Main.ResumeLayout(false);
            this.gb_Setpoints.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.setpointContainer)).EndInit();
            this.gb_Readbacks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.monitorContainer)).EndInit();
            this.gb_hvStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_xrayState)).EndInit();
            this.gb_XrayControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_onOffSwitch)).EndInit();
            this.tab_Options.ResumeLayout(false);
            this.gb_loggingSettings.ResumeLayout(false);
            this.gb_loggingSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_logInterval)).EndInit();
            this.tab_Seasoning.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_seasonProfile)).EndInit();
            this.gb_seasonProfile.ResumeLayout(false);
            this.gb_seasonProfile.PerformLayout();
            this.tab_pulseTimer.ResumeLayout(false);
            this.gb_PulseMode.ResumeLayout(false);
            this.gb_pulseModeBHVOn.ResumeLayout(false);
            this.gb_pulseModeBHVOn.PerformLayout();
            this.gb_pulseModeAHVon.ResumeLayout(false);
            this.gb_pulseModeAHVon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pulseModeTimeContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pulseSetpointsBContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pulseSetpointsAContainer)).EndInit();
            this.tab_Engineering.ResumeLayout(false);
            this.gb_commDebug.ResumeLayout(false);
            this.gb_commDebug.PerformLayout();
            this.gb_auxReadbacks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.auxReadbackContainer)).EndInit();
            this.gb_filamentSettings.ResumeLayout(false);
            this.gb_filamentSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.filamentSettingsContainer)).EndInit();
            this.tab_Production.ResumeLayout(false);
            this.gb_multipleGUI.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.num_guiCount)).EndInit();
            this.tab_userConfig.ResumeLayout(false);
            this.gb_powerSetpoint.ResumeLayout(false);
            this.gb_powerSetpoint.PerformLayout();
            this.gb_timeSetpoints.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timeSetpointsContainer)).EndInit();
            this.gb_compSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.compensationContainer)).EndInit();
            this.tab_About.ResumeLayout(false);
            this.gb_VersionCodes.ResumeLayout(false);
            this.gb_VersionCodes.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
