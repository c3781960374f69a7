/*
 * Modal dialog with one row per launched copy, each row holding a port, baud rate and parity combo
 * box with defaults already chosen. The form grows with the count of rows. When the form closes,
 * for any reason, the selections are copied into the public names, bauds and paritys arrays, one
 * entry per row in row order.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace MonoblockX
{
    /// <summary>
    /// Picks the port, baud rate and parity for each copy that the Production tab launches.
    /// </summary>
    public class MultiGUICommCfg : Form
    {
        public string[] names;
        public string[] bauds;
        public string[] paritys;

        private ComboBox[] cbx_names;
        private ComboBox[] cbx_bauds;
        private ComboBox[] cbx_paritys;

        public MultiGUICommCfg(int count)
        {
            Text = "Communication settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            // The height is 40 for the header, 28 per row and 40 for the button strip. For
            // example, 3 rows give a height of 40 + 84 + 40 = 164.
            ClientSize = new Size(390, 40 + count * 28 + 40);

            names = new string[count];
            bauds = new string[count];
            paritys = new string[count];
            cbx_names = new ComboBox[count];
            cbx_bauds = new ComboBox[count];
            cbx_paritys = new ComboBox[count];

            string[] ports = SerialPort.GetPortNames();
            // Array.Sort compares text, not port numbers, so "COM10" sorts before "COM2".
            Array.Sort(ports);

            AddLabel("Port", 40);
            AddLabel("Baud rate", 190);
            AddLabel("Parity", 290);
            for (int i = 0; i < count; i++)
            {
                // Rows start at y = 35 and are 28 apart: 35, 63, 91 and so on. The row number
                // label sits 3 lower to line up with the combo text.
                int y = 35 + i * 28;
                AddLabel((i + 1).ToString(), 10, y + 3);
                cbx_names[i] = AddCombo(40, y, 140, ports);
                // Each copy starts on a port of its own where there are enough ports.
                if (ports.Length > 0)
                    cbx_names[i].SelectedIndex = Math.Min(i, ports.Length - 1);
                cbx_bauds[i] = AddCombo(190, y, 90, new object[] { "115200", "57600", "38400", "19200", "9600", "4800", "2400", "1200" });
                // Every row defaults to the first entries, 115200 baud and no parity.
                cbx_bauds[i].SelectedIndex = 0;
                cbx_paritys[i] = AddCombo(290, y, 90, new object[] { "None", "Even", "Odd" });
                cbx_paritys[i].SelectedIndex = 0;
            }

            Button btn_OK = new Button();
            btn_OK.Text = "OK";
            // The button is placed from the height set above, 35 up from the bottom edge.
            btn_OK.Location = new Point(305, ClientSize.Height - 35);
            btn_OK.DialogResult = DialogResult.OK;
            Controls.Add(btn_OK);
            AcceptButton = btn_OK;
        }

        private void AddLabel(string text, int x, int y = 10)
        {
            Label lbl = new Label();
            lbl.Text = text;
            lbl.AutoSize = true;
            lbl.Location = new Point(x, y);
            Controls.Add(lbl);
        }

        private ComboBox AddCombo(int x, int y, int width, object[] items)
        {
            ComboBox cbx = new ComboBox();
            // DropDownList allows only the listed items, so SelectedItem is always one of them or
            // null.
            cbx.DropDownStyle = ComboBoxStyle.DropDownList;
            cbx.Location = new Point(x, y);
            cbx.Width = width;
            cbx.Items.AddRange(items);
            Controls.Add(cbx);
            return cbx;
        }

        /// <summary>
        /// The choices are taken as the dialog closes; the caller uses them only after OK.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            for (int i = 0; i < names.Length; i++)
            {
                // With no serial ports, nothing is selected. Convert.ToString then turns the null
                // into an empty string, so every entry is a string.
                names[i] = Convert.ToString(cbx_names[i].SelectedItem);
                bauds[i] = Convert.ToString(cbx_bauds[i].SelectedItem);
                paritys[i] = Convert.ToString(cbx_paritys[i].SelectedItem);
            }
            base.OnFormClosing(e);
        }
    }
}
