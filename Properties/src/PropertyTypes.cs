using System;
using Properties;

namespace Properties
{
    /// <summary>
    /// <seealso cref="iProperty"/>
    /// <seealso cref="PropertyType"/>
    /// </summary>
    public enum PropertyType
    {
        Start,
        Assigment,
        AssignSensor,
        AssignMoveInfo,
        Move,
        Curve,
        Rotate,
        ResetMoveInfo,
        Math,
        Leds,
        Pause,
        Subrutine,
        Comparative,
        CompSensor,
        CompMoveInfo,
        Infrared,
        Opto
    };

    /// <summary>
    /// This enum shares its name with the PropertyType.Comparative member, so code that uses both
    /// must qualify which one it means.
    /// </summary>
    public enum Comparative { Bigger, BiggerEqual, Smaller, SmallerEqual, Equal, Distinct };
    /// <summary>
    /// Undefined is a third state next to Yes and No, so a switch over this enum needs a branch for
    /// it.
    /// </summary>
    public enum InfraStatus { Yes, No, Undefined };
    public enum LedStatus { On, Off, Blink };
    public enum MoveInfo { Time, LeftSpeed, RightSpeed, LeftDistance, RightDistance, Angle, TotalDistance };
    /// <summary>
    /// Like InfraStatus, this has an Undefined value besides the two colours.
    /// </summary>
    public enum OptoStatus { White, Black, Undefined };
    /// <summary>
    /// All sits next to the individual LEDs as one choice, so code handling a single LED must also
    /// handle All on its own.
    /// </summary>
    public enum Leds { All, LeftFront, RightFront, LeftUp, RightUp };
    public enum MoveSide { Left, Right };
    public enum MoveDirection { Front, Back };
    public enum Sensors { Luminosity, LeftOpto, RightOpto, LeftInfrared, RightInfrared };
    public enum RotateMode { Center, Wheel };

    /// <summary>
    /// This is the common base of iPropStart, iPropModule and iPropConditional. Type tells which
    /// kind a property is. Only the conditional interface's GetCode takes a label argument for the
    /// false branch.
    /// </summary>
    public interface iProperty
    {
        /// <summary>
        /// Devuelve el tipo de propiedad del objeto.
        /// <seealso cref="PropertyType"/>
        /// </summary>
        PropertyType Type { get; }

        /// <summary>
        /// Devuelve una representación interna de la propiedad.
        /// Depende del tipo de propiedad.
        /// </summary>
        string GetPropertiesLine();

        /// <summary>
        /// Indica si la variable que se le pasa es utilizada en la columna de propiedades.
        /// </summary>
        bool VariablesUsed(System.Collections.ArrayList variables);

    }

    // Interfaz para los módulos que se conectan directamente con otros módulos por su parte superior izquierda.
    public interface iPropModule : iProperty
    {
        // Imagen visible en la columna de propiedades.
        SdlDotNet.Surface GetImage();

        // Datos que se imprimirán encima de la imágen de la propiedad.
        string[] DataShown();

        // Genera el código para el PIC que representa la función del módulo y sus sucesivos en la columna de módulos.
        System.Collections.ArrayList GetCode();

        //Crea una copia exacta de la función pulsada (es decir, un clon) y retorna una referencia a el
        iPropModule GetClone();
    }

    // Interfaz para la primera propiedad de la columna de propiedades.
    public interface iPropStart : iProperty
    {
        // Genera el código necesario para que la primera propiedad de la columna de propiedades comienze correctamente.
        System.Collections.ArrayList GetCode();
    }

    // Interfaz para los módulos que son condicionales.
    public interface iPropConditional : iProperty
    {
        // Imagen visible en la columna de propiedades.
        SdlDotNet.Surface GetImage();

        // Datos que se imprimirán encima de la imágen de la propiedad.
        string[] DataShown();

        // Genera el código para el PIC que representa la función del módulo y sus sucesivos en la columna de módulos.
        System.Collections.ArrayList GetCode(string lFalse);

        //Crea una copia exacta de la función pulsada (es decir, un clon) y retorna una referencia a el
        iPropConditional GetClone();
    }


}


namespace Properties.AuxiliarForms
{
    /// <summary>
    /// The set of buttons an auxiliary message form can show.
    /// </summary>
    public enum MessageFormButtons { YesNo, OK }
    public enum MessageFormIcon { Error, Warning, Information, Question }
}

namespace Properties.PropModules
{
    /// <summary>
    /// The only operators offered are addition and subtraction.
    /// </summary>
    public enum Operator { Add, Sub };
}
