using System;
using System.Windows.Forms;

namespace MonoblockX
{
    static class Program
    {
        /// <summary>
        /// Reads the flags that the Production tab passes to each copy:
        /// -s -F &lt;config&gt; -p &lt;port&gt; -b &lt;baud&gt; -P &lt;parity&gt; -c -x &lt;x&gt; -y &lt;y&gt;.
        /// -F "Simulation Mode" runs the simulated unit; -c connects at once; -s is accepted and changes nothing.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string configFile = "";
            string portName = "";
            string baudRate = "";
            string parity = "";
            int x = -1;
            int y = -1;
            bool connectOnStart = false;

            for (int i = 0; i < args.Length; i++)
            {
                bool hasValue = i + 1 < args.Length;
                switch (args[i])
                {
                    case "-F":
                        if (hasValue) configFile = args[++i];
                        break;
                    case "-p":
                        if (hasValue) portName = args[++i];
                        break;
                    case "-b":
                        if (hasValue) baudRate = args[++i];
                        break;
                    case "-P":
                        if (hasValue) parity = args[++i];
                        break;
                    case "-x":
                        if (hasValue) int.TryParse(args[++i], out x);
                        break;
                    case "-y":
                        if (hasValue) int.TryParse(args[++i], out y);
                        break;
                    case "-c":
                        connectOnStart = true;
                        break;
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            MonoblockX form;
            try
            {
                form = new MonoblockX(configFile, portName, baudRate, parity, x, y, connectOnStart);
            }
            catch (Exception ex)
            {
                // The form has already told the user why it cannot start.
                Console.Error.WriteLine(ex.Message);
                return;
            }
            Application.Run(form);
        }
    }
}
