using System;
using System.Reflection;

namespace IxbeLia.Tools.Version
{
    using Version = System.Version;

    // Zur Umwandlung der Versionsnummer in ein Build-Datum und eine Build-Uhrzeit:
    // Versionsnummer setzt sich (Beispiel) wie folgt zusammen:         1.0.3541.21833
    // Versionsnummer ist allgemein:                          <Major>.<Minor>.<Build>.<Revision>
    // Zählung der Versionsnummer beginnt jeweils bei:                0.0.0.0
    // Anzahl der seit dem 1.1.2000 vergangenen Tage:          <Build>
    // Anzahl der seit Mitternacht vergangenen Sekunden / 2:   <Revision>
    public class CVersion
    {
        /// <summary>
        /// Formats the executing assembly's version as "Version: " plus the four-part number.
        /// </summary>
        public static String AssemblyVersion
        {
            get
            {
                Version BuildVersion = assemblyVersion;
                return String.Format("Version: {0}", BuildVersion);
            }
        }

        private static Version assemblyVersion
        {
            get
            {
                return Assembly.GetAssembly(typeof(CVersion)).GetName().Version;
            }
        }

        /// <summary>
        /// Same value as assemblyVersion, returned as a Version for comparisons.
        /// </summary>
        public static Version AssemblyVersionVers
        {
            get
            {
                return Assembly.GetAssembly(typeof(CVersion)).GetName().Version;
            }
        }

        private static DateTime buildDateTime
        {
            get
            {
                Version BuildVersion = assemblyVersion;
                // Build counts days after the fixed base date, and Revision counts two-second
                // steps since midnight. For example, revision 21833 gives 43666 s, which is
                // 12:07:46. The result is only meaningful when the version numbers follow that
                // scheme.
                return new DateTime(2000, 1, 1).Add(new TimeSpan(TimeSpan.TicksPerDay * BuildVersion.Build + // Tage seit 1.1.2000
                   TimeSpan.TicksPerSecond * BuildVersion.Revision * 2)); // Sekunden seit Mitternacht
            }
        }

        public static String BuildDate
        {
            get
            {
                String buildDate = buildDateTime.ToShortDateString();
                return String.Format("Build: {0}", buildDate);
            }
        }

        /// <summary>
        /// Uses short date and time in the current culture, so the text varies by locale.
        /// </summary>
        public static String BuildDateTime
        {
            get
            {
                String buildDate = buildDateTime.ToShortDateString();
                String buildTime = buildDateTime.ToShortTimeString();
                return String.Format("Build: {0} {1}", buildDate, buildTime);
            }
        }
    }
}
