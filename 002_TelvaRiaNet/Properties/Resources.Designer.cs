namespace TelvaRia.Net.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the toolbar images in Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("TelvaRia.Net.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap wrench => (Bitmap)ResourceManager.GetObject("wrench");

        internal static Bitmap Play => (Bitmap)ResourceManager.GetObject("Play");

        internal static Bitmap StopRecord => (Bitmap)ResourceManager.GetObject("StopRecord");
    }
}
