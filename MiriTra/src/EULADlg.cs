/*
 * Modal licence dialog. Prompt reads the licence file and shows its text read-only. Only Accept,
 * which returns OK, counts as acceptance; Decline, Esc and closing the window all give Cancel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MiriTra
{
    /// <summary>
    /// Shows a licence text with Accept and Decline.
    /// </summary>
    public class EULADlg : Form
    {
        private TextBox txt_License;
        private Button btn_Accept;
        private Button btn_Decline;

        public EULADlg(string licenseText)
        {
            Text = "License Agreement";
            ClientSize = new Size(520, 400);
            StartPosition = FormStartPosition.CenterScreen;

            txt_License = new TextBox();
            txt_License.Multiline = true;
            txt_License.ReadOnly = true;
            txt_License.ScrollBars = ScrollBars.Vertical;
            txt_License.Location = new Point(10, 10);
            txt_License.Size = new Size(500, 340);
            txt_License.Text = licenseText;

            btn_Accept = new Button();
            btn_Accept.Text = "Accept";
            btn_Accept.Location = new Point(330, 360);
            // Setting DialogResult on the button makes a click close the modal form with that
            // result.
            btn_Accept.DialogResult = DialogResult.OK;

            btn_Decline = new Button();
            btn_Decline.Text = "Decline";
            btn_Decline.Location = new Point(420, 360);
            btn_Decline.DialogResult = DialogResult.Cancel;

            Controls.Add(txt_License);
            Controls.Add(btn_Accept);
            Controls.Add(btn_Decline);
            // With these two settings, Enter presses Accept and Esc presses Decline.
            AcceptButton = btn_Accept;
            CancelButton = btn_Decline;
        }

        /// <summary>
        /// Shows the licence file; true only when the user accepts it.
        /// </summary>
        public static bool Prompt(string licFile)
        {
            // "\r\n" becomes "\n" first, then every "\n" becomes Environment.NewLine, so files
            // with either line ending show their breaks. In the other order, "\r\n" would become
            // "\r\r\n". A missing file throws to the caller.
            using (EULADlg dlg = new EULADlg(File.ReadAllText(licFile).Replace("\r\n", "\n").Replace("\n", Environment.NewLine)))
            {
                return dlg.ShowDialog() == DialogResult.OK;
            }
        }
    }
}
