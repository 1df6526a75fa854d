namespace Properties {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Properties.Messages", typeof(Messages).Assembly);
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

        internal static string Assigment {
            get {
                return ResourceManager.GetString("Assigment", resourceCulture);
            }
        }

        internal static string AssignMoveInfo {
            get {
                return ResourceManager.GetString("AssignMoveInfo", resourceCulture);
            }
        }
        
        internal static string AssignSensor {
            get {
                return ResourceManager.GetString("AssignSensor", resourceCulture);
            }
        }
        
        internal static string Comparative {
            get {
                return ResourceManager.GetString("Comparative", resourceCulture);
            }
        }
        
        internal static string CompMoveInfo {
            get {
                return ResourceManager.GetString("CompMoveInfo", resourceCulture);
            }
        }
        
        internal static string CompSensor {
            get {
                return ResourceManager.GetString("CompSensor", resourceCulture);
            }
        }

        internal static string Curve {
            get {
                return ResourceManager.GetString("Curve", resourceCulture);
            }
        }

        internal static string Customized {
            get {
                return ResourceManager.GetString("Customized", resourceCulture);
            }
        }

        internal static string error {
            get {
                return ResourceManager.GetString("error", resourceCulture);
            }
        }

        internal static string information {
            get {
                return ResourceManager.GetString("information", resourceCulture);
            }
        }

        internal static string Infrared {
            get {
                return ResourceManager.GetString("Infrared", resourceCulture);
            }
        }
        
        internal static string Leds {
            get {
                return ResourceManager.GetString("Leds", resourceCulture);
            }
        }
        
        internal static string Math {
            get {
                return ResourceManager.GetString("Math", resourceCulture);
            }
        }
        
        internal static string Move {
            get {
                return ResourceManager.GetString("Move", resourceCulture);
            }
        }
        
        internal static string Opto {
            get {
                return ResourceManager.GetString("Opto", resourceCulture);
            }
        }
        
        internal static string Pause {
            get {
                return ResourceManager.GetString("Pause", resourceCulture);
            }
        }
        
        internal static string question {
            get {
                return ResourceManager.GetString("question", resourceCulture);
            }
        }

        internal static string ResetMoveInfo {
            get {
                return ResourceManager.GetString("ResetMoveInfo", resourceCulture);
            }
        }

        internal static string Rotate {
            get {
                return ResourceManager.GetString("Rotate", resourceCulture);
            }
        }

        internal static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }

        internal static string Subrutine {
            get {
                return ResourceManager.GetString("Subrutine", resourceCulture);
            }
        }
        
        internal static string warning {
            get {
                return ResourceManager.GetString("warning", resourceCulture);
            }
        }
    }
}
