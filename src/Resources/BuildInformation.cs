using System.Linq;
using System.Reflection;

namespace Configure_Fennovik_License_Server.Resources
{
    /// <summary>
    /// A build is time-bombed only when built with a TimeBombDate property
    /// (-p:TimeBombDate=31-dec-2027), which the project file stores as assembly metadata.
    /// </summary>
    public static class BuildInformation
    {
        public static string TimeBombDate
        {
            get
            {
                return typeof(BuildInformation).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
                    .Where(a => a.Key == "TimeBombDate").Select(a => a.Value).FirstOrDefault();
            }
        }

        public static bool IsTimeBombedServer()
        {
            return !string.IsNullOrEmpty(TimeBombDate);
        }
    }
}
