/*
 * Typed access to four bitmaps in the assembly's embedded MonoblockX.Properties.Resources
 * resources. Every property goes through one shared ResourceManager and looks up its image by
 * name.
 */
namespace MonoblockX.Properties
{
    /// <summary>
    /// The pictures in Resources.resx, read through one ResourceManager.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is created on first use and reused by every later call.
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("MonoblockX.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap blank
        {
            // The text must match the resource name in the .resx. A name that is not there makes
            // GetObject return null, and the cast passes the null on.
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("blank"); }
        }

        internal static System.Drawing.Bitmap off_switch_150x100
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("off_switch_150x100"); }
        }

        internal static System.Drawing.Bitmap on_switch_150x100
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("on_switch_150x100"); }
        }

        internal static System.Drawing.Bitmap xray
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("xray"); }
        }
    }
}
