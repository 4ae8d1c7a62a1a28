// Stand-in for DevExpress's skin manager, which is not to be had here: it only finds and keeps
// the skins of a skin assembly by name, and draws nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace DevExpress.Skins {
    public class SkinManager {
        public static readonly SkinManager Default = new SkinManager();
        // Skin name -> resource prefix, as a skin class's SkinInfo1 gives them.
        private readonly Dictionary<String, String> skins = new Dictionary<String, String>();

        public void RegisterAssembly(Assembly assembly) {
            foreach (Type type in assembly.GetExportedTypes()) {
                PropertyInfo skinInfo = type.GetProperty("SkinInfo1", typeof(String[]));
                if (skinInfo == null) {
                    continue;
                } // end of if
                String[] info = (String[])skinInfo.GetValue(Activator.CreateInstance(type));
                skins[info[0]] = info[1];
            } // end of foreach
        } // end of method RegisterAssembly
    } // end of class SkinManager
} // end of namespace DevExpress.Skins

// Only so that the program's using lines for these namespaces compile.
namespace DevExpress.LookAndFeel {
    internal class NamespaceStandIn { }
}

namespace DevExpress.Utils {
    internal class NamespaceStandIn { }
}
