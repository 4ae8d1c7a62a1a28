using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DriverInfo = DriverSwitcher.DriverSwitcherInterface.DriverInfo;

namespace DriverSwitcher {
    // A row per device that the default profile names, with its drivers.
    internal class DriverSwitcherForm : Form {
        // A box per listed device; its Tag holds the device's drivers, as its items list them.
        internal readonly List<ComboBox> DriverBoxes = new List<ComboBox>();
        internal readonly Label StatusLabel = new Label();
        private readonly TableLayoutPanel deviceTable = new TableLayoutPanel();
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel();
        private readonly String deviceFilters;

        internal DriverSwitcherForm() {
            Text = "Driver Switcher";
            Width = 600;
            deviceTable.Dock = DockStyle.Fill;
            deviceTable.ColumnCount = 2;
            StatusLabel.Dock = DockStyle.Bottom;
            buttons.Dock = DockStyle.Bottom;
            buttons.AutoSize = true;
            Controls.Add(deviceTable);
            Controls.Add(buttons);
            Controls.Add(StatusLabel);
            AddButton("Apply", delegate { SwitchDrivers(SelectedDrivers()); });
            AddButton("Save Profile...", delegate { ChooseProfile(new SaveFileDialog(), SaveProfile); });
            AddButton("Load Profile...", delegate { ChooseProfile(new OpenFileDialog(), LoadProfile); });
            AddButton("Defaults", delegate { LoadProfile(Paths.DefaultProfile); });

            Profile defaultProfile = ProfileManager.LoadProfile(Paths.DefaultProfile);
            if (defaultProfile == null) {
                StatusLabel.Text = "Could not load " + Paths.DefaultProfile;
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
                ComboBox driverBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250, Tag = device.ToArray() };
                foreach (DriverInfo driver in device) {
                    driverBox.Items.Add(driver.provider + " (v" + driver.version + ")");
                    if (IsInstalled(driver)) {
                        driverBox.SelectedIndex = driverBox.Items.Count - 1;
                    } // end of if
                } // end of foreach

                deviceTable.Controls.Add(new Label { Text = device.First().description, AutoSize = true });
                deviceTable.Controls.Add(driverBox);
                DriverBoxes.Add(driverBox);
            } // end of foreach
        } // end of method ListDevices

        private static Boolean IsInstalled(DriverInfo driver) {
            DriverInfo installed;
            Boolean isDriverInstalled;
            DriverSwitcherInterface.GetDeviceDriverInfo(driver.deviceID, out installed, out isDriverInstalled);
            return ((driver.provider == installed.provider) && (driver.version == installed.version));
        } // end of method IsInstalled

        internal Profile SelectedDrivers() {
            Profile profile = new Profile();
            foreach (ComboBox driverBox in DriverBoxes.Where(box => box.SelectedIndex >= 0)) {
                DriverInfo driver = ((DriverInfo[])driverBox.Tag)[driverBox.SelectedIndex];
                profile.Drivers[driver.deviceID] = driver;
            } // end of foreach
            return (profile);
        } // end of method SelectedDrivers

        // Switches the listed devices to the profile's drivers, then lists them again.
        internal void SwitchDrivers(Profile profile) {
            List<String> failed = new List<String>();
            foreach (DriverInfo device in DriverBoxes.Select(box => ((DriverInfo[])box.Tag)[0])) {
                DriverInfo wanted;
                if (profile.Drivers.TryGetValue(device.deviceID, out wanted) && !IsInstalled(wanted)
                        && !DriverSwitcherInterface.SetDeviceDriver(device.deviceID, wanted.provider, wanted.version)) {
                    failed.Add(device.description);
                } // end of if
            } // end of foreach

            ListDevices();
            if (failed.Count > 0) {
                StatusLabel.Text = "Could not switch: " + String.Join(", ", failed);
            } // end of if
        } // end of method SwitchDrivers

        internal void SaveProfile(String profilePath) {
            StatusLabel.Text = (ProfileManager.SaveProfile(SelectedDrivers(), profilePath) ? "Saved " : "Could not save ") + profilePath;
        } // end of method SaveProfile

        internal void LoadProfile(String profilePath) {
            Profile profile = ProfileManager.LoadProfile(profilePath);
            if (profile == null) {
                StatusLabel.Text = "Could not load " + profilePath;
                return;
            } // end of if
            SwitchDrivers(profile);
        } // end of method LoadProfile

        // Hands on the profile that the user chooses.
        private static void ChooseProfile(FileDialog dialog, Action<String> action) {
            Directory.CreateDirectory(Paths.ProfileDataPath);
            dialog.InitialDirectory = Paths.ProfileDataPath;
            dialog.Filter = "Profiles|*.profile";
            if (dialog.ShowDialog() == DialogResult.OK) {
                action(dialog.FileName);
            } // end of if
            dialog.Dispose();
        } // end of method ChooseProfile

        private void AddButton(String text, EventHandler click) {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            buttons.Controls.Add(button);
        } // end of method AddButton
    } // end of class DriverSwitcherForm
} // end of namespace DriverSwitcher
