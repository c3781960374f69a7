/*
 * Masked password dialog. Prompt shows a fresh box for each attempt and compares the typed text
 * with the expected password. It stops at the first match, the first Cancel, or when the tries run
 * out.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MonoblockX
{
    /// <summary>
    /// Asks for a password, with a number of tries.
    /// </summary>
    public class PasswordBox : Form
    {
        private Label lbl_Prompt;
        private TextBox txt_Password;
        private Button btn_OK;
        private Button btn_Cancel;

        public PasswordBox(string prompt)
        {
            Text = "Password";
            ClientSize = new Size(360, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;

            lbl_Prompt = new Label();
            lbl_Prompt.Location = new Point(10, 10);
            lbl_Prompt.Size = new Size(340, 40);
            lbl_Prompt.Text = prompt;

            txt_Password = new TextBox();
            txt_Password.Location = new Point(10, 52);
            txt_Password.Size = new Size(340, 20);
            // The typed characters are shown as asterisks.
            txt_Password.PasswordChar = '*';

            btn_OK = new Button();
            btn_OK.Text = "OK";
            btn_OK.Location = new Point(194, 85);
            btn_OK.DialogResult = DialogResult.OK;

            btn_Cancel = new Button();
            btn_Cancel.Text = "Cancel";
            btn_Cancel.Location = new Point(275, 85);
            btn_Cancel.DialogResult = DialogResult.Cancel;

            Controls.Add(lbl_Prompt);
            Controls.Add(txt_Password);
            Controls.Add(btn_OK);
            Controls.Add(btn_Cancel);
            AcceptButton = btn_OK;
            CancelButton = btn_Cancel;
        }

        /// <summary>
        /// Asks with prompt, and after a wrong entry with retryPrompt, up to tries times.
        /// True only when the password is entered; Cancel ends the asking.
        /// </summary>
        public static bool Prompt(int tries, string password, string prompt, string retryPrompt)
        {
            // A tries value of zero or less shows no box and returns false.
            for (int attempt = 0; attempt < tries; attempt++)
            {
                // Only the first attempt shows prompt, and every later one shows retryPrompt. Each
                // box is disposed before the next one opens.
                using (PasswordBox box = new PasswordBox(attempt == 0 ? prompt : retryPrompt))
                {
                    // Cancel, Esc or closing the window ends the asking with false, even if tries
                    // remain.
                    if (box.ShowDialog() != DialogResult.OK)
                        return false;
                    // The comparison is exact and case-sensitive, so " secret" or "Secret" does
                    // not match "secret".
                    if (box.txt_Password.Text == password)
                        return true;
                }
            }
            return false;
        }
    }
}
