/*
 * Builds the module property objects and their editing panels through static members on the
 * abstract base class. Three helper methods each build a fresh Hashtable that maps zero-based
 * integer keys to the PropertyType values of one module category: start, plain modules and
 * conditionals. GetProperty turns a type name string and a data string into a concrete property
 * object. The two GetPanel overloads build the matching panel either empty, from a PropertyType,
 * or around an existing property, and place it at the same spot. The switch cases in all three
 * factories cover the same seventeen kinds that the tables list.
 */
using System;
using System.Collections;
using System.Resources;

namespace Properties
{
	/// <summary>
	/// Clase de la que heredan todas las clases de las
	/// propiedades
	/// </summary>
	public abstract class Property
	{
		/// <summary>
		/// Hastable en el que se guardan los tipos de propiedades
		/// de los módulos de inicio.
		/// </summary>
		/// <returns></returns>
		internal static Hashtable GetPropStartsTypes()
		{
			// Each call returns a new table, so a caller that alters it affects no other caller;
			// the start category has only key 0.
			Hashtable propStartTypes = new Hashtable();
			propStartTypes.Add(0,PropertyType.Start);
			return propStartTypes;
		}
		/// <summary>
		/// Hastable en el que se guaradan los tipos de propiedades
		/// de los modulos no condicionales.
		/// </summary>
		/// <returns></returns>
		internal static Hashtable GetPropModulesTypes()
		{
			// Keys 0 to 10 follow the order of the plain module kinds; for example, key 3 gives
			// PropertyType.Move.
			Hashtable propModTypes = new Hashtable();
			propModTypes.Add(0,PropertyType.Assigment);
			propModTypes.Add(1,PropertyType.AssignSensor);
			propModTypes.Add(2,PropertyType.AssignMoveInfo);
			propModTypes.Add(3,PropertyType.Move);
			propModTypes.Add(4,PropertyType.Curve);
			propModTypes.Add(5,PropertyType.Rotate);
			propModTypes.Add(6,PropertyType.ResetMoveInfo);
			propModTypes.Add(7,PropertyType.Math);
			propModTypes.Add(8,PropertyType.Leds);
			propModTypes.Add(9,PropertyType.Pause);
			propModTypes.Add(10,PropertyType.Subrutine);
			return propModTypes;
		}
		/// <summary>
		/// Hastable en el que se guaradan los tipos de propiedades
		/// de los modulos condicionales.
		/// </summary>
		/// <returns></returns>
		internal static Hashtable GetPropConditionalsTypes()
		{
			// Keys 0 to 4 cover the five conditional kinds; for example, key 0 gives
			// PropertyType.Comparative.
			Hashtable propConTypes = new Hashtable();
			propConTypes.Add(0,PropertyType.Comparative);
			propConTypes.Add(1,PropertyType.CompSensor);
			propConTypes.Add(2,PropertyType.CompMoveInfo);
			propConTypes.Add(3,PropertyType.Infrared);
			propConTypes.Add(4,PropertyType.Opto);
			return propConTypes;
		}
		/// <summary>
		/// Crea una instaicia de properties a partir de unos
		/// parametros.
		/// </summary>
		/// <param name="propType">Tipo de modulo</param>
		/// <param name="propertyData">Propiedades del módulo como una cadena</param>
		/// <returns>"properties" Instancia creada</returns>
		public static iProperty GetProperty(String propType, String propertyData)
		{
			// Stays null when propType matches no case, so an unknown name returns null instead of
			// throwing.
			iProperty properties = null;
			// A switch on a string compares ordinally and is case-sensitive, so "move" matches
			// nothing. Each label is spelled like the PropertyType member of the same kind,
			// including "Assigment" and "Subrutine".
			switch (propType)
			{
				case "Start":
					// Every case hands the whole data string to the constructor of the concrete
					// class, which builds the object from it.
					properties = new PropStarts.PropStart(propertyData);
					break;
				case "Assigment":
					properties = new PropModules.PropAssignment(propertyData);
					break;
				case "AssignSensor":
					properties = new PropModules.PropAssignSensor(propertyData);
					break;
				case "AssignMoveInfo":
					properties = new PropModules.PropAssignMoveInfo(propertyData);
					break;
				case "Move":
					properties = new PropModules.PropMove(propertyData);
					break;
				case "Curve":
					properties = new PropModules.PropCurve(propertyData);
					break;
				case "Rotate":
					properties = new PropModules.PropRotate(propertyData);
					break;
				case "ResetMoveInfo":
					properties = new PropModules.PropResetMoveInfo(propertyData);
					break;
				case "Math":
					properties = new PropModules.PropMath(propertyData);
					break;
				case "Leds":
					properties = new PropModules.PropLeds(propertyData);
					break;
				case "Pause":
					properties = new PropModules.PropPause(propertyData);
					break;
				case "Subrutine":
					properties = new PropModules.PropSubrutine(propertyData);
					break;
				case "Comparative":
					properties = new PropConditionals.PropComparative(propertyData);
					break;
				case "CompSensor":
					properties = new PropConditionals.PropCompSensor(propertyData);
					break;
				case "CompMoveInfo":
					properties = new PropConditionals.PropCompMoveInfo(propertyData);
					break;
				case "Infrared":
					properties = new PropConditionals.PropInfrared(propertyData);
					break;
				case "Opto":
					properties = new PropConditionals.PropOpto(propertyData);
					break;
			}
			// The result is typed as iProperty, whose Type member tells which concrete class is
			// held, as the second GetPanel overload relies on.
			return properties;
		}
		/// <summary>
		/// Crea un panel de propiedades de acuerdo con el tipo de
		/// módulo
		/// </summary>
		/// <param name="type">Tipo del módumlo</param>
		/// <param name="variables">Variables que tenemos en el módulo de start</param>
		/// <param name="subrutines">Subrutinas del proyecto</param>
		/// <returns>Un Panel de propiedades</returns>
		internal static PropertiesPanel GetPanel(PropertyType type, ArrayList variables, ArrayList subrutines)
		{
			// Null until a case matches; a type with no case reaches the Location assignment below
			// with null and fails there with a NullReferenceException.
			PropertiesPanel newPanel = null;
			switch (type)
			{
				case PropertyType.Start:
					newPanel = new PropStarts.PropStartPanel(variables);
					break;
				case PropertyType.Assigment:
					newPanel = new PropModules.PropAssignmentPanel(variables);
					break;
				case PropertyType.AssignSensor:
					newPanel = new PropModules.PropAssignSensorPanel(variables);
					break;
				case PropertyType.AssignMoveInfo:
					newPanel = new PropModules.PropAssignMoveInfoPanel(variables);
					break;
				case PropertyType.Move:
					newPanel = new PropModules.PropMovePanel(variables);
					break;
				case PropertyType.Curve:
					newPanel = new PropModules.PropCurvePanel(variables);
					break;
				case PropertyType.Rotate:
					newPanel = new PropModules.PropRotatePanel(variables);
					break;
				case PropertyType.ResetMoveInfo:
					// Some panels take no list at all: ResetMoveInfo, Leds, Infrared and Opto are
					// built without the variables.
					newPanel = new PropModules.PropResetMoveInfoPanel();
					break;
				case PropertyType.Math:
					newPanel = new PropModules.PropMathPanel(variables);
					break;
				case PropertyType.Leds:
					newPanel = new PropModules.PropLedsPanel();
					break;
				case PropertyType.Pause:
					newPanel = new PropModules.PropPausePanel(variables);
					break;
				case PropertyType.Subrutine:
					// The subroutine panel is the only one given the subroutine list rather than
					// the variables.
					newPanel = new PropModules.PropSubrutinePanel(subrutines);
					break;
				case PropertyType.Comparative:
					// This constructor makes its own new PropComparative, so the edited object is
					// reached afterwards through the panel's Properties.
					newPanel = new PropConditionals.PropComparativePanel(variables);
					break;
				case PropertyType.CompSensor:
					newPanel = new PropConditionals.PropCompSensorPanel(variables);
					break;
				case PropertyType.CompMoveInfo:
					newPanel = new PropConditionals.PropCompMoveInfoPanel(variables);
					break;
				case PropertyType.Infrared:
					newPanel = new PropConditionals.PropInfraredPanel();
					break;
				case PropertyType.Opto:
					newPanel = new PropConditionals.PropOptoPanel();
					break;
			}
			// Every panel from either overload is placed at (15, 60) in its parent's coordinates.
			newPanel.Location = new System.Drawing.Point(15,60);
			return newPanel;
		}
		/// <summary>
		/// Crea un panel de propiedades de acuerdo con el tipo de
		/// módulo a partir de unas propiedades
		/// </summary>
		/// <param name="properties">Las propiedades del módulo</param>
		/// <param name="variables">Variables que hay en el módulo de start</param>
		/// <param name="subrutines">Subrutinas del proyecto</param>
		/// <returns>Un Panel de propiedades</returns>
		internal static PropertiesPanel GetPanel(iProperty properties, ArrayList variables, ArrayList subrutines)
		{
			PropertiesPanel newPanel = null;
			// The case is picked from the object's own Type, and each branch casts to the matching
			// concrete class. An object whose Type disagrees with its class throws
			// InvalidCastException, and a null properties throws here when Type is read.
			switch (properties.Type)
			{
				case PropertyType.Start:
					// Each branch passes the same list as the empty overload does for that kind,
					// plus the cast property.
					newPanel = new PropStarts.PropStartPanel((PropStarts.PropStart)properties, variables);
					break;
				case PropertyType.Assigment:
					newPanel = new PropModules.PropAssignmentPanel((PropModules.PropAssignment)properties, variables);
					break;
				case PropertyType.AssignSensor:
					newPanel = new PropModules.PropAssignSensorPanel((PropModules.PropAssignSensor)properties, variables);
					break;
				case PropertyType.AssignMoveInfo:
					newPanel = new PropModules.PropAssignMoveInfoPanel((PropModules.PropAssignMoveInfo)properties, variables);
					break;
				case PropertyType.Move:
					newPanel = new PropModules.PropMovePanel((PropModules.PropMove)properties, variables);
					break;
				case PropertyType.Curve:
					newPanel = new PropModules.PropCurvePanel((PropModules.PropCurve)properties, variables);
					break;
				case PropertyType.Rotate:
					newPanel = new PropModules.PropRotatePanel((PropModules.PropRotate)properties, variables);
					break;
				case PropertyType.ResetMoveInfo:
					newPanel = new PropModules.PropResetMoveInfoPanel((PropModules.PropResetMoveInfo)properties);
					break;
				case PropertyType.Math:
					newPanel = new PropModules.PropMathPanel((PropModules.PropMath)properties, variables);
					break;
				case PropertyType.Leds:
					newPanel = new PropModules.PropLedsPanel((PropModules.PropLeds)properties);
					break;
				case PropertyType.Pause:
					newPanel = new PropModules.PropPausePanel((PropModules.PropPause)properties, variables);
					break;
				case PropertyType.Subrutine:
					newPanel = new PropModules.PropSubrutinePanel((PropModules.PropSubrutine)properties, subrutines);
					break;
				case PropertyType.Comparative:
					// The panel keeps this very instance, so its UpdateProperties writes the
					// edited values into the object passed in here.
					newPanel = new PropConditionals.PropComparativePanel((PropConditionals.PropComparative)properties, variables);
					break;
				case PropertyType.CompSensor:
					newPanel = new PropConditionals.PropCompSensorPanel((PropConditionals.PropCompSensor)properties, variables);
					break;
				case PropertyType.CompMoveInfo:
					newPanel = new PropConditionals.PropCompMoveInfoPanel((PropConditionals.PropCompMoveInfo)properties, variables);
					break;
				case PropertyType.Infrared:
					newPanel = new PropConditionals.PropInfraredPanel((PropConditionals.PropInfrared)properties);
					break;
				case PropertyType.Opto:
					newPanel = new PropConditionals.PropOptoPanel((PropConditionals.PropOpto)properties);
					break;
			}
			// Same placement as the other overload, so a panel sits at the same spot whether it is
			// built empty or from existing properties.
			newPanel.Location = new System.Drawing.Point(15,60);
			return newPanel;
		}
	}
}
