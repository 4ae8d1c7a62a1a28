using System;
using System.Collections.Generic;
using System.IO;

using DriverInfo = DriverSwitcher.DriverSwitcherInterface.DriverInfo;

namespace DriverSwitcher {
    // A driver profile: the driver chosen for each device. In its file a line per device holds
    // the device ID, the driver's provider and its version, separated by tabs.
    internal class Profile {
        // Device ID -> the driver chosen for it.
        internal readonly Dictionary<String, DriverInfo> Drivers = new Dictionary<String, DriverInfo>();

        internal Boolean Load(String profilePath) {
            String[] lines;
            try {
                lines = File.ReadAllLines(profilePath);
            } catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException) {
                return (false);
            } // end of try

            foreach (String line in lines) {
                String[] fields = line.Split('\t');
                if (fields.Length != 3) {
                    return (false);
                } // end of if
                DriverInfo driverInfo = new DriverInfo();
                driverInfo.deviceID = fields[0];
                driverInfo.provider = fields[1];
                driverInfo.version = fields[2];
                Drivers[driverInfo.deviceID] = driverInfo;
            } // end of foreach
            return (true);
        } // end of method Load
    } // end of class Profile
} // end of namespace DriverSwitcher
