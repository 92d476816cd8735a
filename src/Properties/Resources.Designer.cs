namespace SolsaTor.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal Resources() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SolsaTor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static System.Drawing.Bitmap AboutForm_bg {
            get {
                object obj = ResourceManager.GetObject("AboutForm_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Icon active_icon {
            get {
                object obj = ResourceManager.GetObject("active_icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Bitmap button {
            get {
                object obj = ResourceManager.GetObject("button", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap button_high {
            get {
                object obj = ResourceManager.GetObject("button_high", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap button_high_large_reset {
            get {
                object obj = ResourceManager.GetObject("button_high_large_reset", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap button_large_reset {
            get {
                object obj = ResourceManager.GetObject("button_large_reset", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap buttonConfirm {
            get {
                object obj = ResourceManager.GetObject("buttonConfirm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap buttonConfirm_high {
            get {
                object obj = ResourceManager.GetObject("buttonConfirm_high", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap confirmBox_bg {
            get {
                object obj = ResourceManager.GetObject("confirmBox_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Icon discreet_icon {
            get {
                object obj = ResourceManager.GetObject("discreet_icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Bitmap solsator_logo {
            get {
                object obj = ResourceManager.GetObject("solsator_logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string exercise {
            get {
                return ResourceManager.GetString("exercise", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap exerciseForm_bg {
            get {
                object obj = ResourceManager.GetObject("exerciseForm_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap exerciseForm_line {
            get {
                object obj = ResourceManager.GetObject("exerciseForm_line", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Icon inactive_icon {
            get {
                object obj = ResourceManager.GetObject("inactive_icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Bitmap LicenseDemo {
            get {
                object obj = ResourceManager.GetObject("LicenseDemo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap LicenseInvalid {
            get {
                object obj = ResourceManager.GetObject("LicenseInvalid", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap LicenseValid {
            get {
                object obj = ResourceManager.GetObject("LicenseValid", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap logga {
            get {
                object obj = ResourceManager.GetObject("logga", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap menu_active {
            get {
                object obj = ResourceManager.GetObject("menu_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap menu_discreet {
            get {
                object obj = ResourceManager.GetObject("menu_discreet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap menu_inactive {
            get {
                object obj = ResourceManager.GetObject("menu_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap MicroForm_bg {
            get {
                object obj = ResourceManager.GetObject("MicroForm_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap setForm_bg {
            get {
                object obj = ResourceManager.GetObject("setForm_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap setPanel1 {
            get {
                object obj = ResourceManager.GetObject("setPanel1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap setPanel2 {
            get {
                object obj = ResourceManager.GetObject("setPanel2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap setPanel3 {
            get {
                object obj = ResourceManager.GetObject("setPanel3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap setPanel4 {
            get {
                object obj = ResourceManager.GetObject("setPanel4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap setPanel5 {
            get {
                object obj = ResourceManager.GetObject("setPanel5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap setPanel6 {
            get {
                object obj = ResourceManager.GetObject("setPanel6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap setPanel7 {
            get {
                object obj = ResourceManager.GetObject("setPanel7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap splash {
            get {
                object obj = ResourceManager.GetObject("splash", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap svart_platta {
            get {
                object obj = ResourceManager.GetObject("svart_platta", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap video_border {
            get {
                object obj = ResourceManager.GetObject("video_border", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap video_border_ny {
            get {
                object obj = ResourceManager.GetObject("video_border_ny", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap wizForm_bg {
            get {
                object obj = ResourceManager.GetObject("wizForm_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
