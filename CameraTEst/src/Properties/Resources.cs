/*
 * Gives lazy access to this assembly's compiled resources under the name
 * CameraTEst.Properties.Resources. The ResourceManager getter creates the manager on first use and
 * caches it in a static field. Culture only stores a value, which is null until it is set.
 */
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.ComponentModel;
using App=System.Windows.Forms.Application;

namespace CameraTEst.Properties {
    internal class Resources {
        private static System.Resources.ResourceManager _resMgr;
        private static System.Globalization.CultureInfo _resCulture;
        internal Resources() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is built once and reused by every later call. It is built into temp
                // and assigned afterwards, so the field stays null if construction throws.
                if ((Resources._resMgr == null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("CameraTEst.Properties.Resources", typeof(Resources).Assembly);
                    Resources._resMgr = temp;
                }
                return Resources._resMgr;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture {
            get {
                return Resources._resCulture;
            }
            set {
                Resources._resCulture = value;
            }
        }
    }
}
