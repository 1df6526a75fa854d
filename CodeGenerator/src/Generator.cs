#region Using directives

using System;
using System.Collections;
using Diagrams;
using Diagrams.Elements;
using Properties;
using Properties.PropModules;

#endregion

namespace CodeGenerator
{
	/// <summary>
	/// Summary description for Generator.
	/// </summary>
	public class Generator : iCodeGenerator
	{
		private int labelCounter;

		public Generator()
		{
		}

		//Función que revisa el diagrama solicitado, en busca de basura
		//regresa un ArrayList con todos los errores, en forma de objetos DiagramError
		public ArrayList CheckDiagram(Diagram diagram, bool subrutine)
		{
			// Each check adds its own entry, so one element can produce several; a module with
			// neither a predecessor nor a next element yields two identical 401 errors.
			ArrayList errors = new ArrayList();
			bool endFound = false;

			//Se recorren todos los elementos
			foreach(Element element in diagram.Elements)
			{
				switch(element.Type)
				{
					//Inicio
					case ElementType.Start:
						//¿diagramas, y sobre todo, programa principal vacío?
						if(GetNextElement(element) == null)
							errors.Add(new DiagramError(ErrorType.Error, 
								"400 El elemento de inicio no está conectado con otro elemento",
								diagram.Name, element.GridLocation));
						// Reached only when a block follows. GetNextElement skips arrow elements,
						// so a start followed only by arrows and then End still counts as
						// empty.
						if(GetNextElement(element) != null && GetNextElement(element).Type == ElementType.End)
							//Subrutina vacia
							errors.Add(new DiagramError(ErrorType.Warning, 
								"101 La rutina " + diagram.Name + " está vacía",
								diagram.Name, element.GridLocation));
						break;
					
					//Módulo
					case ElementType.Module:
						if(element.NumberOfPrev == 0)
							errors.Add(new DiagramError(ErrorType.Error, 
								"401 El módulo no está conectado correctamente",
								diagram.Name, element.GridLocation));
						if(GetNextElement(element) == null)
							errors.Add(new DiagramError(ErrorType.Error, 
								"401 El módulo no está conectado correctamente",
								diagram.Name, element.GridLocation));
						if(!element.PropertiesDefined)
							errors.Add(new DiagramError(ErrorType.Error, 
								"404 El módulo no está configurada",
								diagram.Name, element.GridLocation));
						// Only a module calling its own diagram by name is flagged. The
						// property-type test guards the cast to PropSubrutine.
						if(element.PropertiesDefined && ((Module)element).Properties.Type == PropertyType.Subrutine)
							if(diagram.Name == ((PropSubrutine)((Module)element).Properties).Subrutine)
								errors.Add(new DiagramError(ErrorType.Warning, 
									"407 El módulo hace una llamada recursiva",
									diagram.Name, element.GridLocation));
						break;
					
					//Condicional
					case ElementType.Conditional:
						if(element.NumberOfPrev == 0)
							errors.Add(new DiagramError(ErrorType.Error, 
								"402 La condicional no está conectada correctamente",
								diagram.Name, element.GridLocation));
						if(((Conditional)element).NextTrue == null)
							errors.Add(new DiagramError(ErrorType.Error, 
								"402 La condicional no está conectada correctamente",
								diagram.Name, element.GridLocation));
						if(((Conditional)element).NextFalse == null)
							errors.Add(new DiagramError(ErrorType.Error, 
								"402 La condicional no está conectada correctamente",
								diagram.Name, element.GridLocation));
						if(!element.PropertiesDefined)
							errors.Add(new DiagramError(ErrorType.Error, 
								"405 La condicional no está configurada",
								diagram.Name, element.GridLocation));
						break;

					//Fin
					case ElementType.End:
						// Any End counts, connected or not; a disconnected one still gets its own
						// 403, so 406 only reports its absence.
						endFound = true;
						if(element.NumberOfPrev == 0)
							errors.Add(new DiagramError(ErrorType.Error, 
								"403 El elemento final no está conectado correctamente",
								diagram.Name, element.GridLocation));
						break;

					default:
						break;
				}
			}
			//¿Subrutinas sin elemento Fin?
			if(subrutine && !endFound)
				errors.Add(new DiagramError(ErrorType.Error, 
					"406 La subrutina debe contener un elemento de fin",
					diagram.Name, diagram.Start.GridLocation));
			return errors;
		}

		/// <summary>
		/// Builds the listing in a fixed order: header, variables, reset vector and INIT, setup
		/// calls, main, subroutines, END. Every main path ends in a goto or the loopEnd loop, so
		/// control does not run on into subroutine code.
		/// </summary>
		public ArrayList GenerateCode(ArrayList variables, Diagram mainDiagram, ArrayList subrutines)
		{
			ArrayList code = new ArrayList();

			// Reset once per listing, not per diagram, so label0, label1, ... keep counting
			// through every diagram and stay unique in the file.
			this.RestoreLabelCounter();
			code.AddRange(GeneralCodes.GetHead());
			code.AddRange(GeneralCodes.GetDefines());
			// The variables block is left out entirely when there are none.
			if(variables.Count > 0)
				code.AddRange(GeneralCodes.GetVariables(variables));
			code.AddRange(GeneralCodes.GetVectors());
			code.AddRange(GeneralCodes.GetConfiguration());

			//Generar código del programa principal
			code.AddRange(this.GenerateDiagramCode(mainDiagram, false));

			//Generar código de sub rutinas, cada llamada a esta función, regresa
			//otra lista
			foreach(Diagram diagram in subrutines)
				code.AddRange(this.GenerateDiagramCode(diagram, true));
			
			code.AddRange(GeneralCodes.GetEndDirective());

			return code;
		}

		//Restaura el contador de etiquetas, útil para las sub rutinas
		private void RestoreLabelCounter()
		{
			labelCounter=0;
		}
		//Regresa una nueva etiqueta en forma de una cadena
		private string GenerateLabel()
		{
			// The first call after a reset gives "label0", the next "label1".
			string label = "label" + this.labelCounter;
			this.labelCounter++;
			return label;
		}
			
		//Regresa el siguiente elemento, todo el código que corresponde a functions se "salta"
		private Element GetNextElement(Element element)
		{
            // With no next element, or an arrow chain that stops before a block, this gives null.
            Element next = element.Next;
			while(next != null && next.Type == ElementType.Arrow)
				next = next.Next;
			return next;
		}

		//Regresa el siguiente elemento de una condición, se pregunta si el buscado
		//es el verdadero (true) o el falso (false)
		private Element GetNextElement(Conditional element, bool trueFalse)
		{
			Element nextElement;
			if(trueFalse) //true
				nextElement = element.NextTrue; 
			else
				nextElement = element.NextFalse;

			while(nextElement.Type == ElementType.Arrow)
				nextElement = nextElement.Next;
			return nextElement;
		}

		//Función que genera el código para una lista de elmentos dada
		private ArrayList GenerateDiagramCode(Diagram diagram, bool subrutine)
		{
			// Walks true branches first. Each false target gets a label and is queued; when a path
			// ends at End or at an already emitted element, the next queued target is resumed.
			// Example: if a conditional's false branch is X, X gets label2, the true side is
			// generated, and X is emitted later under "label2:".
			Queue dependent = new Queue(); //Elementos de los que depende este camino
			Hashtable labeled = new Hashtable(); //Elementos etiquetados
            ArrayList visited = new ArrayList(); //Elemntos visitados
			ArrayList diagramCode = new ArrayList(); //Código del diagrama

			Element element = diagram.Start;
			string auxString;
			bool mainEnd = false;

			if(!subrutine)
			{
				//Si es el programa principal, el primer elemento siempre es diferente
				if(element.PropertiesDefined)
				{
					// Main's start code gets no label; control reaches it by falling through from
					// INIT and the setup calls.
					diagramCode.AddRange(((Start)element).GetCode());
					visited.Add(element);
				}

				element = GetNextElement(element);
			}
			else
			{
				//Si es una subrutina, el elemento de inicio se puede ignorar
				if(element.PropertiesDefined)
				{
					diagramCode.AddRange(GeneralCodes.GetLabel(diagram.Name));
					diagramCode.AddRange(((Start)element).GetCode());
					visited.Add(element);
					element = GetNextElement(element);
				}
				else
				{
					element = GetNextElement(element);
					// With no start code, the subroutine's name is attached to its first element,
					// which then emits it as the entry label.
					labeled.Add(element, diagram.Name);
				}
			}

            //Para todos los demás elementos
			while(element != null)
			{
				//Si el camino ya se siguió, no hay que pasar al siguiente elemento
				if(visited.Contains(element))
				{
					//Saltar al lugar
					diagramCode.AddRange(GeneralCodes.GetUnconditionalJump((string)labeled[element]));
					//Sacar un elemento de la cola pendiente
					if(dependent.Count != 0)
						element = (Element)dependent.Dequeue();
					else
						element = null;
					// The element's code already exists, so the goto replaces it and no label or
					// code is emitted again.
					continue; //Recomenzar el While
				}


				//Si no es el fin del programa, colocar etiqueta; un fin solo lleva la de una condicional
				if(element.Type != ElementType.End || labeled.ContainsKey(element))
				{
					//Si la etiqueta ya existe
					if(labeled.ContainsKey(element))
						diagramCode.AddRange(GeneralCodes.GetLabel((string)labeled[element]));
					else
						if(element.MoreThan1Prev())
						{
							// A new label is made only for elements entered from more than one
							// place. End is labelled only as a conditional's false target; each
							// path reaching it emits its own ending.
							auxString = this.GenerateLabel();
							labeled.Add(element, auxString);
							diagramCode.AddRange(GeneralCodes.GetLabel(auxString));
						}
				}


				//Dependiendo del tipo de elemento, generar código
				switch(element.Type)
				{
					case ElementType.Module:
						//Generar código del módulo
						diagramCode.AddRange(((Module)element).GetCode());
						visited.Add(element);
						//Obtener el siguiente elemento
						element = GetNextElement(element);
						break;
					case ElementType.Conditional:
						//Generar código de la condicional
						Element nextElement = GetNextElement((Conditional)element, false);
					
						//Revisar si la etiqueta del siguiente ya fue creada
						if(labeled.ContainsKey(nextElement))
							auxString = (string)labeled[nextElement];
						else //Si no fue creada
						{
							auxString = this.GenerateLabel();
							labeled.Add(nextElement, auxString);
							// Queued only when newly labelled, so a target shared by several
							// conditionals is emitted once.
							dependent.Enqueue(nextElement);
						}

						// Given the false target's label; the true branch is generated right
						// after, so it is the fall-through path.
						diagramCode.AddRange(((Conditional)element).GetCode(auxString));
						//Marcarlo como ya visitado
						visited.Add(element);
						//Obtener el siguiente elemento
						element = GetNextElement((Conditional)element, true);
						break;
					case ElementType.End:
						// Its label is placed once; a later path to it emits its own ending.
						labeled.Remove(element);
						//Generar código particular para programas o subrutinas
						if(subrutine)
							diagramCode.AddRange(GeneralCodes.GetSubrutineEnd());
						else
						{
							// Only the first End in main emits the loopEnd loop; later ones jump
							// to it, so the label is defined once.
							if(!mainEnd)//¿Ya se había creado el fin del programa?
							{
								diagramCode.AddRange(GeneralCodes.GetMainEnd());
								mainEnd = true;
							}
							else
								diagramCode.AddRange(GeneralCodes.GetUnconditionalJump("loopEnd"));
						}
						//Sacar un elemento de la cola pendiente
						if(dependent.Count != 0)
							element = (Element)dependent.Dequeue();
						else
							element = null;
						break;
					default:
						break;
				}
			}
			return diagramCode;
		}
	}
}
