using System;

namespace DriverSwitcher {
    // This code allows for loading and saving a profile
    internal static class ProfileManager {
        internal static Profile LoadProfile(String profilePath) {
            Profile profile = new Profile();

            // Null means the profile could not be loaded, so callers must check before use.
            if (!profile.Load(profilePath)) {
                return (null);
            } // end of if
            return (profile);
        } // end of method LoadProfile

        internal static Boolean SaveProfile(Profile profile, string profilePath) {
            return (profile.Save(profilePath));
        } // end of method SaveProfile
    } // end of class ProfileManager
} // end of namespace DriverSwitcher
