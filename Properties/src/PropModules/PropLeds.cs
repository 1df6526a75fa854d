/*
 * Holds one LED action, made of a target LED and a state, and turns it into a saved text line, two
 * display labels, an icon and assembly source lines. The state comes from the constructors or
 * Update. The string constructor reads back the "led,status" text that GetPropertiesLine writes
 * after its semicolon. GetCode emits one subroutine call per LED, and the All target expands to
 * four calls.
 */
using System;
using System.Collections;
using System.Resources;
using SdlDotNet;
using System.Drawing;

namespace Properties.PropModules
{
    public class PropLeds:iPropModule
    {
        /// <summary>
        /// Defaults for the parameterless constructor, also kept by the string constructor when a
        /// name is not recognised: all LEDs, off.
        /// </summary>
        private Leds led = Leds.All;
        private LedStatus status = LedStatus.Off;

        public PropLeds()
        {
        }

        public PropLeds(Leds led, LedStatus status)
        {
            this.led = led;
            this.status = status;
        }

        /// <summary>
        /// Expects text such as "RightUp,Blink" and matches it case-sensitively against the enum
        /// names. An unknown name leaves the default in place. Text without a comma makes parts[1]
        /// throw IndexOutOfRangeException.
        /// </summary>
        public PropLeds(string propertyData)
        {
            string[] parts = propertyData.Split(',');
            switch (parts[0])
            {
                case "All":
                    led = Leds.All;
                    break;
                case "LeftFront":
                    led = Leds.LeftFront;
                    break;
                case "LeftUp":
                    led = Leds.LeftUp;
                    break;
                case "RightFront":
                    led = Leds.RightFront;
                    break;
                case "RightUp":
                    led = Leds.RightUp;
                    break;
            }
            switch (parts[1])
            {
                case "On":
                    status = LedStatus.On;
                    break;
                case "Off":
                    status = LedStatus.Off;
                    break;
                case "Blink":
                    status = LedStatus.Blink;
                    break;
            }
        }

        /// <summary>
        /// Replaces both values on this same object rather than creating a new one.
        /// </summary>
        public void Update(Leds led, LedStatus status)
        {
            this.led = led;
            this.status = status;
        }

        #region iPropModule Members

        /// <summary>
        /// Creates a new ResourceManager on each call, wraps the "Leds" icon resource in a Bitmap,
        /// and returns a new SdlDotNet Surface over it.
        /// </summary>
        public Surface GetImage()
        {
            ResourceManager r = new ResourceManager("Properties.Icons", typeof(PropLeds).Assembly);
            Surface surf = new Surface(new Bitmap((Image)r.GetObject("Leds")));
            return surf;
        }

        /// <summary>
        /// Returns two labels, the LED and its state. LeftUp is shown as the green top LED and
        /// RightUp as the red one, matching the calls GetCode emits. A value without a case leaves
        /// its label empty.
        /// </summary>
        public string[] DataShown()
        {
            string led="";
            string status="";

            switch (this.led)
            {
                case Leds.LeftFront:
                    led = "Izq.";
                    break;
                case Leds.LeftUp:
                    led = "Sup. Verde";
                    break;
                case Leds.RightFront:
                    led = "Dch.";
                    break;
                case Leds.RightUp:
                    led = "Sup. Rojo";
                    break;
                case Leds.All:
                    led = "Todos";
                    break;
            }

            switch (this.status)
            {
                case LedStatus.On:
                    status = "On";
                    break;
                case LedStatus.Off:
                    status = "Off";
                    break;
                case LedStatus.Blink:
                    status = "Parpadeo";
                    break;
            }

            string[] toReturn = { led, status };
            return toReturn;
        }
        /// <summary>
        /// The name of this value is the prefix that GetPropertiesLine writes before the semicolon.
        /// </summary>
        public PropertyType Type
        {
            get
            {
                return PropertyType.Leds;
            }
        }

        public Leds Led
        {
            get
            {
                return led;
            }
        }

        public LedStatus Status
        {
            get
            {
                return status;
            }
        }

        /// <summary>
        /// Writes the type name, a semicolon and the two enum names, for example
        /// "Leds;LeftFront,On". The part after the semicolon is what the string constructor parses.
        /// </summary>
        public string GetPropertiesLine()
        {
            return Type.ToString()+";"+led.ToString()+","+status.ToString();
        }

        /// <summary>
        /// Each string is one assembly source line: a fixed banner, then calls indented by two
        /// spaces, then a closing banner and a blank line.
        /// </summary>
        public ArrayList GetCode()
        {
            ArrayList code = new ArrayList();
            code.Add(";************Module Leds************************************************");
            code.Add("");
            code.Add(";***********************************************************************");
            code.Add("");
            // Each LED has its own subroutine family, with the suffix _ON, _OFF or _ON_OFF for On,
            // Off and Blink. A value without a case emits only an assembly comment line in place
            // of a call.
            switch (led)
            {
                case Leds.LeftFront:
                    switch (status)
                    {
                        case LedStatus.On:
                            code.Add("  call    LED_L_ON");
                            break;
                        case LedStatus.Off:
                            code.Add("  call    LED_L_OFF");
                            break;
                        case LedStatus.Blink:
                            code.Add("  call    LED_L_ON_OFF");
                            break;
                        default:
                            code.Add("; Accion no permitida");
                            break;
                    }
                    break;
                case Leds.LeftUp:
                    switch (status)
                    {
                        case LedStatus.On:
                            code.Add("  call    LED_TOP_GREEN_ON");
                            break;
                        case LedStatus.Off:
                            code.Add("  call    LED_TOP_GREEN_OFF");
                            break;
                        case LedStatus.Blink:
                            code.Add("  call    LED_TOP_GREEN_ON_OFF");
                            break;
                        default:
                            code.Add("; Accion no permitida");
                            break;
                    }
                    break;
                case Leds.RightFront:
                    switch (status)
                    {
                        case LedStatus.On:
                            code.Add("  call    LED_R_ON");
                            break;
                        case LedStatus.Off:
                            code.Add("  call    LED_R_OFF");
                            break;
                        case LedStatus.Blink:
                            code.Add("  call    LED_R_ON_OFF");
                            break;
                        default:
                            code.Add("; Accion no permitida");
                            break;
                    }
                    break;
                case Leds.RightUp:
                    switch (status)
                    {
                        case LedStatus.On:
                            code.Add("  call    LED_TOP_RED_ON");
                            break;
                        case LedStatus.Off:
                            code.Add("  call    LED_TOP_RED_OFF");
                            break;
                        case LedStatus.Blink:
                            code.Add("  call    LED_TOP_RED_ON_OFF");
                            break;
                        default:
                            code.Add("; Accion no permitida");
                            break;
                    }
                    break;
                // All emits the four single-LED calls in the order left, right, green top, red
                // top. For example, On yields LED_L_ON, LED_R_ON, LED_TOP_GREEN_ON and
                // LED_TOP_RED_ON.
                case Leds.All:
                    switch (status)
                    {
                        case LedStatus.On:
                            code.Add("  call    LED_L_ON");
                            code.Add("  call    LED_R_ON");
                            code.Add("  call    LED_TOP_GREEN_ON");
                            code.Add("  call    LED_TOP_RED_ON");
                            break;
                        case LedStatus.Off:
                            code.Add("  call    LED_L_OFF");
                            code.Add("  call    LED_R_OFF");
                            code.Add("  call    LED_TOP_GREEN_OFF");
                            code.Add("  call    LED_TOP_RED_OFF");
                            break;
                        case LedStatus.Blink:
                            code.Add("  call    LED_L_ON_OFF");
                            code.Add("  call    LED_R_ON_OFF");
                            code.Add("  call    LED_TOP_GREEN_ON_OFF");
                            code.Add("  call    LED_TOP_RED_ON_OFF");
                            break;
                        default:
                            code.Add("; Accion no permitida");
                            break;
                    }
                    break;
                default:
                    code.Add("; Accion no permitida");
                    break;
            }
            code.Add(";***********************************************************************");
            code.Add("");
            return code;
        }

        /// <summary>
        /// Both fields are enums, which are value types, so the clone shares no state with this
        /// instance.
        /// </summary>
        public iPropModule GetClone()
        {
            return new PropLeds(led, status);
        }

        /// <summary>
        /// Always false, because an LED action reads and writes no program variable.
        /// </summary>
        public bool VariablesUsed(ArrayList variables)
        {
            return false;
        }
        #endregion
    }
}
