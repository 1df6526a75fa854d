/*
 * Holds a grid-based flowchart of Element objects, tracks unsaved changes, and reads and writes
 * the diagram as a line-based ".mwd" text file. Each element's ElementModified event is forwarded
 * through element_ElementModified, which sets the modified flag and raises the diagram's own
 * DiagramModified event. A saved file holds Version, Name and GridSize lines, then one line per
 * element, then Link lines. The loader rebuilds the elements first and only then resolves the Link
 * lines into Next/NextTrue/NextFalse references by grid coordinates. Static helpers convert
 * between size modes and cell sizes and check name formats.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Drawing;
using System.IO;
using Diagrams.Elements;

namespace Diagrams {
	public class Diagram {
		/// <summary>
		/// Per-mode cell sizes in pixels; GetSize indexes these by the integer value of a SizeMode,
		/// and GetSizeMode reads index 1 as Normal and index 2 as Big.
		/// </summary>
		private static readonly int[] width = new int[] { 40, 80, 120 };
		private static readonly int[] height = new int[] { 30, 60, 90 };
		/// <summary>
		/// Number of grid cells across and down, not pixels; SurfaceSize multiplies it by the cell
		/// size of the current mode.
		/// </summary>
		private Size gridSize;
		private Diagram.DiagramModifiedEvent diagramModified;

		public ArrayList Elements {
			get {
				return elements;
			}
		}

		public string Name {
			get {
				return name;
			}
			set {
				name = value;
				modified = true;
				if (diagramModified != null)
					diagramModified(this);
			}
		}

		public Start Start {
			get {
				return startElement;
			}
		}

		public Size GridSize {
			get {
				return gridSize;
			}
		}

		/// <summary>
		/// Smallest grid that still holds every element: the largest X and Y plus one, never below
		/// 1x1. Elements at (4,0) and (2,7) give 5x8.
		/// </summary>
		public Size MinGridSize {
			get {
				Size size = new Size(1, 1);

				foreach (Element element in elements) {
					if (element.GridLocation.X + 1 > size.Width)
						size.Width = element.GridLocation.X + 1;

					if (element.GridLocation.Y + 1 > size.Height)
						size.Height = element.GridLocation.Y + 1;
				}

				return size;
			}
		}

		public SizeMode SizeMode {
			get {
				return sizeMode;
			}
		}

		/// <summary>
		/// Cell size times cell count plus a 20-pixel allowance; with 80x60 cells and a 10x8 grid
		/// this is 820x500.
		/// </summary>
		public Size SurfaceSize {
			get {
				Size size = Diagram.GetSize(sizeMode);
				return new Size(20 + (size.Width * this.gridSize.Width), 20 + (size.Height * this.gridSize.Height));
			}
		}

		public Point ScrollPoints {
			get {
				return scrollPoints;
			}
		}

		public bool Modified {
			get {
				return modified;
			}
		}

		/// <summary>
		/// Adding and removing handlers lock on the diagram so concurrent subscriptions do not
		/// overwrite each other.
		/// </summary>
		public event DiagramModifiedEvent DiagramModified {
			add {
				lock (this) {
					diagramModified += value;
				}
			}

			remove {
				lock (this) {
					diagramModified -= value;
				}
			}
		}

		private Start startElement = null;
		private ArrayList elements = new ArrayList();
		private SizeMode sizeMode = SizeMode.Normal;
		private string name = "";
		private string nameSaved = "";
		private Point scrollPoints = new Point(0, 0);
		/// <summary>
		/// Starts true so a diagram built in memory counts as unsaved until SaveDiagram runs.
		/// </summary>
		private bool modified = true;

		public delegate void DiagramModifiedEvent(object sender);

		/// <summary>
		/// The start element begins at cell (4,0) and is subscribed before it is added, so later
		/// edits to it mark the diagram modified.
		/// </summary>
		public Diagram(string name, Size gridSize) {
			this.name = name;
			this.gridSize = gridSize;
			this.startElement = new Start(new Point(4, 0));
			this.startElement.ElementModified += new Element.ElementModifiedEvent(element_ElementModified);
			this.elements.Add(this.startElement);
		}

		/// <summary>
		/// Reads &lt;filePath&gt;\&lt;name&gt;.mwd. The Name line must equal the requested name and
		/// pass CheckDiagramName. When saved is true, the name is also remembered as the file on
		/// disk, so a later rename deletes it.
		/// </summary>
		public Diagram(string filePath, string name, bool saved) {
			if (!File.Exists(filePath + "\\" + name + ".mwd"))
				throw new DiagramException("402 Diagram file no exists");

			StreamReader sr = null;
			try {
				sr = new StreamReader(filePath + "\\" + name + ".mwd");
				string parameters = sr.ReadLine();
				string[] data = parameters.Split(':');

				// Only a first line of exactly "Version:1.0" is accepted.
				if (data[0] == "Version") {
					if (data[1] != "1.0")
						throw new DiagramException("404 The version is incompatible");
				} else
					throw new DiagramException("403 Diagram file format incorrect");

				parameters = sr.ReadLine();
				data = parameters.Split(':');

				if (data[0] == "Name") {
					if (data[1] == name && Diagram.CheckDiagramName(data[1])) {
						this.name = data[1];
						if (saved)
							this.nameSaved = this.name;
					} else
						throw new DiagramException("405 File name is incorrect");
				} else
					throw new DiagramException("403 Diagram file format incorrect");

				parameters = sr.ReadLine();
				data = parameters.Split(':');

				if (data[0] == "GridSize") {
					string[] gridSizeData = data[1].Split(',');
					gridSize = new Size(Convert.ToInt32(gridSizeData[0]), Convert.ToInt32(gridSizeData[1]));
				} else
					throw new DiagramException("403 Diagram file format incorrect");

				// Element lines have the form Type:x,y, followed by a third field for Start,
				// Module and Conditional. They are read until the first Link line or the end of
				// the file.
				parameters = sr.ReadLine();
				data = parameters.Split(':');

				while (data[0] != "Link") {
					string[] gridLocation = data[1].Split(',');

					switch (data[0]) {
						case "Start":
							Start start = new Start(new Point(Convert.ToInt32(gridLocation[0]), Convert.ToInt32(gridLocation[1])), data[2]);

							// A second Start line is rejected. A file with no Start line leaves
							// startElement null.
							if (startElement == null)
								startElement = start;
							else
								throw new DiagramException("406 Can't be more than one start element");

							elements.Add(start);
							break;
						case "Module":
							Module module = new Module(new Point(Convert.ToInt32(gridLocation[0]), Convert.ToInt32(gridLocation[1])), data[2]);
							elements.Add(module);
							break;
						case "Conditional":
							Conditional conditional = new Conditional(new Point(Convert.ToInt32(gridLocation[0]), Convert.ToInt32(gridLocation[1])), data[2]);
							elements.Add(conditional);
							break;
						case "Arrow":
							Arrow arrow = new Arrow(new Point(Convert.ToInt32(gridLocation[0]), Convert.ToInt32(gridLocation[1])));
							elements.Add(arrow);
							break;
						case "End":
							End end = new End(new Point(Convert.ToInt32(gridLocation[0]), Convert.ToInt32(gridLocation[1])));
							elements.Add(end);
							break;
						default:
							throw new DiagramException("403 Diagram file format incorrect");
					}

					// At end of file, data still holds the last element line, so the Link section
					// below is skipped.
					if (!sr.EndOfStream) {
						parameters = sr.ReadLine();
						data = parameters.Split(':');
					} else
						break;
				}

				// Links are resolved only now, because GetElement can find only elements already
				// in the list. "Link:x,y:nx,ny" sets Next and registers the source on the target
				// through AddPrev. For a Conditional, "Link:x,y:true:false" sets both branches,
				// with "null" leaving a branch empty. A link from an End or an empty cell, or any
				// non-Link line after the first Link, throws.
				if (data[0] == "Link") {
					while (true) {
						if (data[0] == "Link") {
							string[] gridLocation = data[1].Split(',');
							Element element = GetElement(Convert.ToInt32(gridLocation[0]), Convert.ToInt32(gridLocation[1]));

							if (element != null && element.Type != ElementType.End) {
								if (element.Type != ElementType.Conditional) {
									string[] gridLocationNext = data[2].Split(',');
									Element elementNext = GetElement(Convert.ToInt32(gridLocationNext[0]), Convert.ToInt32(gridLocationNext[1]));

									if (elementNext != null) {
										element.Next = elementNext;
										elementNext.AddPrev(element);
									} else
										throw new DiagramException("403 Diagram file format incorrect");
								} else {
									if (data[2] != "null") {
										string[] gridLocationNext = data[2].Split(',');
										Element elementNext = GetElement(Convert.ToInt32(gridLocationNext[0]), Convert.ToInt32(gridLocationNext[1]));

										if (elementNext != null) {
											((Conditional)element).NextTrue = elementNext;
											elementNext.AddPrev(element);
										} else
											throw new DiagramException("403 Diagram file format incorrect");
									}

									if (data[3] != "null") {
										string[] gridLocationNext = data[3].Split(',');
										Element elementNext = GetElement(Convert.ToInt32(gridLocationNext[0]), Convert.ToInt32(gridLocationNext[1]));

										if (elementNext != null) {
											((Conditional)element).NextFalse = elementNext;
											elementNext.AddPrev(element);
										} else
											throw new DiagramException("403 Diagram file format incorrect");
									}
								}
							} else
								throw new DiagramException("403 Diagram file format incorrect");
						} else
							throw new DiagramException("403 Diagram file format incorrect");

						if (!sr.EndOfStream) {
							parameters = sr.ReadLine();
							data = parameters.Split(':');
						} else
							break;
					}
				}

				sr.Close();

				// A file loaded as saved starts unmodified; otherwise it counts as having unsaved
				// changes.
				modified = !saved;

				// Every loaded element, the start included, is subscribed here, after the whole
				// file has been read.
				foreach (Element element in elements) {
					element.ElementModified += new Element.ElementModifiedEvent(element_ElementModified);
				}
			} catch {
				// Any exception in the try block, including the numbered ones thrown above,
				// reaches the caller as this single 403 error, with the file closed.
				if (sr != null)
					sr.Close();
				throw new DiagramException("403 Diagram file format error");
			}
		}

		/// <summary>
		/// Shared handler for all elements; any element change marks the whole diagram modified and
		/// notifies listeners.
		/// </summary>
		private void element_ElementModified(object sender) {
			this.modified = true;
			if (diagramModified != null)
				diagramModified(this);
		}

		/// <summary>
		/// Neither this nor ChangeSizeMode sets the modified flag or raises DiagramModified.
		/// </summary>
		public void ChangeGridSize(Size size) {
			this.gridSize = size;
		}

		public void ChangeSizeMode(SizeMode sizeMode) {
			this.sizeMode = sizeMode;
		}

		/// <summary>
		/// The scroll position is only held in memory; SaveDiagram does not write it.
		/// </summary>
		public void UpdateScroll(int x, int y) {
			this.scrollPoints.X = x;
			this.scrollPoints.Y = y;
		}

		public void UpdateScrollHorizontal(int x) {
			this.scrollPoints.X = x;
		}

		public void UpdateScrollVertical(int y) {
			this.scrollPoints.Y = y;
		}

		/// <summary>
		/// Each added element is subscribed, and DiagramModified fires once per element; an empty
		/// list changes nothing.
		/// </summary>
		public void AddElements(ArrayList elements) {
			if (elements.Count != 0) {
				foreach (Element element in elements) {
					element.ElementModified += new Element.ElementModifiedEvent(element_ElementModified);
					this.elements.Add(element);
					this.modified = true;
					if (diagramModified != null)
						diagramModified(this);
				}
			}
		}

		/// <summary>
		/// Unsubscribing with a new delegate works because delegates compare equal by target and
		/// method. The event fires once, after all removals.
		/// </summary>
		public void RemoveElements(ArrayList elements) {
			if (elements.Count != 0) {
				foreach (Element element in elements) {
					element.ElementModified -= new Element.ElementModifiedEvent(element_ElementModified);
					this.elements.Remove(element);
				}

				this.modified = true;
				if (diagramModified != null)
					diagramModified(this);
			}
		}

		/// <summary>
		/// Arrow and End elements are not asked. The loop stops at the first element that reports
		/// using any of the variables.
		/// </summary>
		public bool VariablesUsed(ArrayList variables) {
			foreach (Element element in elements) {
				if (element.Type != ElementType.Arrow && element.Type != ElementType.End) {
					if (element.VariablesUsed(variables))
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Only Module elements are checked for calls to the subroutine.
		/// </summary>
		public bool SubrutineUsed(string subrutine) {
			foreach (Element element in elements) {
				if (element.Type == ElementType.Module) {
					if (((Module)element).SubrutineUsed(subrutine))
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// If the diagram was renamed since it was last saved or loaded as saved, the old file is
		/// deleted first. The file is then rewritten in the layout the loading constructor expects.
		/// </summary>
		public void SaveDiagram(string path) {
			if (nameSaved != "" && nameSaved != name)
				File.Delete(path + "\\" + nameSaved + ".mwd");

			StreamWriter sw = new StreamWriter(path + "\\" + name + ".mwd", false); // Overwrite option
			sw.WriteLine("Version:1.0");
			sw.WriteLine("Name:" + name);
			sw.WriteLine("GridSize:" + gridSize.Width + "," + gridSize.Height);

			// Element lines come from each element's ElementData in list order, so the loader
			// rebuilds every element before any link refers to it.
			foreach (Element element in elements) {
				sw.WriteLine(element.ElementData);
			}

			// End elements get no Link line. Conditionals get one when either branch is set, with
			// "null" written for the missing branch.
			foreach (Element element in elements) {
				switch (element.Type) {
					case ElementType.Start:
					case ElementType.Module:
					case ElementType.Arrow:
						if (element.Next != null)
							sw.WriteLine("Link:" + element.GridLocationData + ":" + element.Next.GridLocationData);
						break;
					case ElementType.Conditional:
						if (((Conditional)element).NextTrue != null || ((Conditional)element).NextFalse != null) {
							string nextConditional = "Link:" + element.GridLocationData + ":";

							if (((Conditional)element).NextTrue != null)
								nextConditional += ((Conditional)element).NextTrue.GridLocationData + ":";
							else
								nextConditional += "null:";

							if (((Conditional)element).NextFalse != null)
								nextConditional += ((Conditional)element).NextFalse.GridLocationData;
							else
								nextConditional += "null";

							sw.WriteLine(nextConditional);
						}
						break;
				}
			}

			sw.Close();

			// Records the written file name for later renames; no DiagramModified event is raised
			// here.
			this.nameSaved = this.name;
			this.modified = false;
		}

		/// <summary>
		/// A diagram that was never saved or loaded as saved has no file, so nothing is deleted.
		/// </summary>
		public void DeleteDiagram(string path) {
			if (nameSaved != "")
				File.Delete(path + "\\" + nameSaved + ".mwd");
		}

		/// <summary>
		/// Linear scan that returns the first element at the cell, or null when the cell is empty.
		/// </summary>
		private Element GetElement(int x, int y) {
			foreach (Element element in elements) {
				if (element.GridLocation.X == x && element.GridLocation.Y == y)
					return element;
			}

			return null;
		}

		public static Size GetSize(SizeMode sizeMode) {
			return new Size(Diagram.width[(int)sizeMode], Diagram.height[(int)sizeMode]);
		}

		/// <summary>
		/// Only the width is compared; any width other than width[1] or width[2], such as 100, maps
		/// to Small.
		/// </summary>
		public static SizeMode GetSizeMode(Size size) {
			SizeMode sizeMode = SizeMode.Small;

			if (size.Width == width[1])
				sizeMode = SizeMode.Normal;
			else if (size.Width == width[2])
				sizeMode = SizeMode.Big;

			return sizeMode;
		}

		/// <summary>
		/// Diagram names are also file names: 5 to 11 ASCII letters, digits or underscores, so
		/// "flow_1" passes and "abc" fails.
		/// </summary>
		public static bool CheckDiagramName(string name) {
			return Regex.IsMatch(name, "^[a-zA-Z0-9_]{5,11}$");
		}

		/// <summary>
		/// Variable names allow 4 to 15 of the same characters.
		/// </summary>
		public static bool CheckVariableName(string name) {
			return Regex.IsMatch(name, "^[a-zA-Z0-9_]{4,15}$");
		}
	}
}
