using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using DriverInfo = DriverSwitcher.DriverSwitcherInterface.DriverInfo;

namespace DriverSwitcher {
    // The driver chosen for each device (by ID); in its file, a line per device: device ID,
    // provider and version, tab-separated.
    internal class Profile {
        internal readonly Dictionary<String, DriverInfo> Drivers = new Dictionary<String, DriverInfo>();

        internal Boolean Load(String profilePath) {
            String[] lines;
            try {
                lines = File.ReadAllLines(profilePath);
            } catch (Exception) {
                return (false);
            } // end of try

            foreach (String line in lines) {
                String[] fields = line.Split('\t');
                if (fields.Length != 3) {
                    return (false);
                } // end of if
                Drivers[fields[0]] = new DriverInfo { deviceID = fields[0], provider = fields[1], version = fields[2] };
            } // end of foreach
            return (true);
        } // end of method Load

        internal Boolean Save(String profilePath) {
            try {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(profilePath)));
                File.WriteAllLines(profilePath, Drivers.Values.Select(driver =>
                    driver.deviceID + "\t" + driver.provider + "\t" + driver.version));
            } catch (Exception) {
                return (false);
            } // end of try
            return (true);
        } // end of method Save
    } // end of class Profile
} // end of namespace DriverSwitcher
