using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DriverInfo = DriverSwitcher.DriverSwitcherInterface.DriverInfo;

namespace DriverSwitcher {
    // The main window: a row per device that the default profile names, with a choice of the
    // drivers that the device can use.
    internal class DriverSwitcherForm : Form {
        // One box per listed device; its Tag holds the device's drivers in the order of its items.
        internal readonly List<ComboBox> DriverBoxes = new List<ComboBox>();
        internal readonly Label StatusLabel = new Label();
        private readonly TableLayoutPanel deviceTable = new TableLayoutPanel();
        private readonly String deviceFilters;

        internal DriverSwitcherForm() {
            Text = "Driver Switcher";
            Width = 600;
            deviceTable.Dock = DockStyle.Fill;
            deviceTable.ColumnCount = 2;
            deviceTable.AutoScroll = true;
            StatusLabel.Dock = DockStyle.Bottom;
            Controls.Add(deviceTable);
            Controls.Add(StatusLabel);

            Profile defaultProfile = ProfileManager.LoadProfile(Paths.DefaultProfile);
            if (defaultProfile == null) {
                StatusLabel.Text = "The default profile could not be loaded: " + Paths.DefaultProfile;
                return;
            } // end of if
            deviceFilters = String.Join(";", defaultProfile.Drivers.Keys);
            ListDevices();
        } // end of constructor DriverSwitcherForm

        internal void ListDevices() {
            deviceTable.Controls.Clear();
            DriverBoxes.Clear();
            StatusLabel.Text = "";

            DriverInfo[] drivers = DriverSwitcherInterface.GetDeviceDrivers(deviceFilters);
            if (drivers == null) {
                StatusLabel.Text = "No device was found.";
                return;
            } // end of if

            foreach (IGrouping<String, DriverInfo> device in drivers.GroupBy(driver => driver.deviceID)) {
                DriverInfo installed;
                Boolean isDriverInstalled;
                DriverSwitcherInterface.GetDeviceDriverInfo(device.Key, out installed, out isDriverInstalled);

                ComboBox driverBox = new ComboBox();
                driverBox.DropDownStyle = ComboBoxStyle.DropDownList;
                driverBox.Width = 250;
                driverBox.Tag = device.ToArray();
                foreach (DriverInfo driver in device) {
                    driverBox.Items.Add(driver.provider + " (v" + driver.version + ")");
                    if ((driver.provider == installed.provider) && (driver.version == installed.version)) {
                        driverBox.SelectedIndex = driverBox.Items.Count - 1;
                    } // end of if
                } // end of foreach

                Label description = new Label();
                description.Text = device.First().description;
                description.AutoSize = true;
                deviceTable.Controls.Add(description);
                deviceTable.Controls.Add(driverBox);
                DriverBoxes.Add(driverBox);
            } // end of foreach
        } // end of method ListDevices
    } // end of class DriverSwitcherForm
} // end of namespace DriverSwitcher
