/*
 * Reads the version of the running WPF application's assembly, then either formats it as a build
 * label or turns its build number into a date.
 */
using System;
using System.Reflection;
using System.Windows;

namespace cidianreader.Helpers
{
    public class AssemblyVersion
    {
        public string BuildString
        {
            get
            {
                // The designer has no running application, so a fixed label is returned there
                // instead of reading the assembly.
                if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(new DependencyObject())) return "Build 1.0.0.0";
                return GetBuildString();
            }
        }

        public static string GetBuildString()
        {
            var version = GetAssemblyVersion();
            if (version == null)
                return string.Empty;

            return string.Format("Build {0}", version);
        }

        public static DateTime? GetBuildDate()
        {
            var version = GetAssemblyVersion();
            if (version == null)
                return null;

            // The build component is used as a count of days after the fixed base date, so a build
            // number of 100 gives the day 100 days after it.
            return new DateTime(2000, 1, 1).AddDays(version.Build);
        }

        private static Version GetAssemblyVersion()
        {
            // Parses the full name of the assembly that defines the running Application subclass;
            // both public methods use its Version.
            AssemblyName assemblyName = new AssemblyName(Application.Current.GetType().Assembly.FullName);
            if (assemblyName == null)
                return null;

            return assemblyName.Version;
        }
    }
}
