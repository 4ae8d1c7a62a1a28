/*
 * Wraps a native driver library whose functions are imported by ordinal. It copies that library's
 * fixed-size Unicode records into managed DriverInfo objects. GetDeviceDriverInfo reads a single
 * record from a returned pointer. GetDeviceDrivers walks a contiguous native array of records and
 * returns them sorted by device ID, then by provider and version. SetDeviceDriver is passed
 * straight through to the native call.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

namespace DriverSwitcher {
    internal static class DriverSwitcherInterface {
        /// <summary>
        /// The layout must match the native record exactly: four inline strings of 1024 UTF-16
        /// characters each, 2048 bytes apiece, so Marshal.SizeOf gives 8192 bytes per record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct DriverInfoInternal {
           [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
           public string deviceID;
           [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
           public string description;
           [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
           public string provider;
           [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
           public string version;
        } // end of struct DriverInfoInternal

        internal class DriverInfo {
            public string deviceID;
            public string description;
            public string provider;
            public string version;
        } // end of class DriverInfo

        /// <summary>
        /// Ties on device ID are broken by comparing text such as "Vendor (v1.2)". Version numbers
        /// are therefore ordered as characters, not numerically, so "v10" sorts before "v9".
        /// </summary>
        public class DriverInfoComparer : IComparer<DriverInfo> {
            public int Compare(DriverInfo driverInfo1, DriverInfo driverInfo2) {
                int deviceIDCompare = String.Compare(driverInfo1.deviceID, driverInfo2.deviceID);
                if (deviceIDCompare != 0) {
                    return deviceIDCompare;
                } // end of if

                string driver1 = driverInfo1.provider + " (v" + driverInfo1.version + ")";
                string driver2 = driverInfo2.provider + " (v" + driverInfo2.version + ")";
                return String.Compare(driver1, driver2);
            } // end of method Compare
        } // end of class DriverInfoComparer

        // methods in DriverInterface.dll
        [DllImport("DriverInterface.dll", EntryPoint = "#1", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr GetDeviceDriverInfoInternal(String deviceID, out Boolean isDriverInstalled);

        /// <summary>
        /// Returns false on failure; on success, deviceList points at count consecutive
        /// DriverInfoInternal records.
        /// </summary>
        [DllImport("DriverInterface.dll", EntryPoint = "#2", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean GetDeviceDriversInternal(String filters, out IntPtr deviceList, out Int32 count);

        [DllImport("DriverInterface.dll", EntryPoint = "#3", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Boolean SetDeviceDriver(String deviceID, String driverProvider, String driverVersion);

        private static DriverInfo GetDriverInfo(DriverInfoInternal driverInfoInternal) {
            DriverInfo driverInfo = new DriverInfo();
            driverInfo.deviceID = driverInfoInternal.deviceID;
            driverInfo.description = driverInfoInternal.description;
            driverInfo.provider = driverInfoInternal.provider;
            driverInfo.version = driverInfoInternal.version;
            return (driverInfo);
        } // end of method GetDriverInfo

        /// <summary>
        /// Returns false when the native call yields a null pointer, while isDriverInstalled still
        /// carries whatever the native side reported.
        /// </summary>
        internal static Boolean GetDeviceDriverInfo(String deviceID, out DriverInfo driverInfo, out Boolean isDriverInstalled) {
            // Assigned before the native call so the out value is a non-null, empty object even
            // when false is returned.
            driverInfo = new DriverInfo();

            IntPtr deviceDriverInfoInternalPtr = GetDeviceDriverInfoInternal(
                deviceID, 
                out isDriverInstalled);
            if (deviceDriverInfoInternalPtr == IntPtr.Zero) {
                return false;
            } // end of if

            DriverInfoInternal driverInfoInternal = (DriverInfoInternal)Marshal.PtrToStructure(
                deviceDriverInfoInternalPtr,
                typeof(DriverInfoInternal));
            driverInfo = GetDriverInfo(driverInfoInternal);

            return true;
        } // end of method GetDeviceDriverInfo

        internal static DriverInfo[] GetDeviceDrivers(String filters) {
            IntPtr deviceListPtr;
            Int32 count;

            if (!GetDeviceDriversInternal(filters, out deviceListPtr, out count)) {
                return null;
            }
            // An empty result is reported as null, the same as a failed call, so callers cannot
            // tell the two apart.
            if ((count == 0) || (deviceListPtr == IntPtr.Zero)) {
                return null;
            }

            DriverInfo[] drivers = new DriverInfo[count];
            Int32 index;
            for (index = 0; index < count; index++)  {
                DriverInfoInternal driverInfoInternal = (DriverInfoInternal)Marshal.PtrToStructure(
                    deviceListPtr,
                    typeof(DriverInfoInternal));
                drivers[index] = GetDriverInfo(driverInfoInternal);

                // The pointer advances by one record size only between elements, so it never moves
                // past the last record. With count 3 it moves twice, by 8192 bytes each time.
                if (index < (count - 1)) {
                    deviceListPtr = IntPtr.Add(deviceListPtr, 
                        Marshal.SizeOf(typeof(DriverInfoInternal)));
                } // end of if
            } // end of for

            // Sorts the array in place before returning it.
            Array.Sort<DriverInfo>(drivers, new DriverInfoComparer());

            return (drivers);
        } // end of method GetDeviceDrivers
    } // end of class DriverSwitcherInterface
} // end of namespace DriverSwitcher
