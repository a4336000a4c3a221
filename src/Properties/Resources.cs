using System.Drawing;

namespace cidianreader.Properties
{
    /// <summary>
    /// The tray icons, embedded from Properties\dark.ico (reading off) and
    /// Properties\cidianreader.ico (reading on). The art is missing: each is a blank placeholder
    /// square, the two in different colours.
    /// </summary>
    internal static class Resources
    {
        internal static Icon dark
        {
            get { return LoadIcon("dark"); }
        }

        internal static Icon cidianreader
        {
            get { return LoadIcon("cidianreader"); }
        }

        private static Icon LoadIcon(string name)
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("cidianreader.Properties." + name + ".ico"))
                return new Icon(stream);
        }
    }
}
