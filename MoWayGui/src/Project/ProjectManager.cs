/*
 * Keeps one project in memory: a main diagram, up to six subroutine diagrams, which of them is
 * selected, and whether anything changed since the last load or save. Each diagram the manager
 * holds has its DiagramModified event hooked to one handler that sets the modified flag, so reset,
 * load, create and delete unhook old diagrams and hook new ones. On disk a project is a
 * colon-keyed text file plus a folder of the same name, which each diagram saves into. Selection
 * uses a combined index where 0 is the main routine and k is subroutine k-1, and changes are
 * announced through RutineSelectedChanged. Failures surface as ProjectManagerException with a
 * numeric code at the start of the message.
 */
namespace MoWayGui.Project {
	using System;
    using System.Windows.Forms;
    using System.Collections;
    using System.Drawing;
    using System.IO;
    using MoWayGui;
    using Diagrams;

    public class ProjectManager {
        /// <summary>
        /// nameSaved is the name last written or loaded under projectPath, or empty when nothing is
        /// stored there; an empty projectPath means the project was never saved or loaded.
        /// </summary>
        private string name = "Proyecto1",nameSaved = "", projectPath = "";
        private Diagram mainRutine = new Diagram("Principal",new Size(DEFAULT_COLUMNS,DEFAULT_ROWS));
        private ArrayList subrutines = new ArrayList();
        /// <summary>
        /// Subroutines removed since the last save; their files are deleted from the previously
        /// saved folder when the project is next written.
        /// </summary>
        private ArrayList deletedRutines = new ArrayList();
        /// <summary>
        /// Combined index: 0 is mainRutine and k from 1 to subrutines.Count is subrutines[k-1].
        /// </summary>
        private int selectedIndex = 0;
        private const int MAX_SUBRUTINES = 6;
        private const int DEFAULT_COLUMNS = 10, DEFAULT_ROWS = 15;
        private bool modified = false;
        
        /// <summary>
        /// With projectPath P and name Robot this gives P\Robot\Robot.asm, inside the folder
        /// SaveProjectInDisk creates.
        /// </summary>
        public string AsmPath {
            get {return projectPath+@"\"+name+@"\"+name+".asm";}
        }

        public string HexPath {
            get {return projectPath+@"\"+name+@"\"+name+".hex";}
        }

        public string ProjectName {
            get {return name;}
        }

        /// <summary>
        /// The main name comes first so that list positions match the combined index used by
        /// SelectedIndex and DeleteRutine.
        /// </summary>
        public ArrayList RutineNames {
            get {
                ArrayList list = new ArrayList();
                list.Add(mainRutine.Name);
                foreach (Diagram diagram in subrutines) {
                    list.Add(diagram.Name);
                }
                return list;
            }
        }

        /// <summary>
        /// The main routine is left out, so position k here is combined index k+1.
        /// </summary>
        public ArrayList SubrutineNames {
            get {
                ArrayList list = new ArrayList();
                foreach (Diagram diagram in subrutines) {
                    list.Add(diagram.Name);
                }
                return list;
            }
        }

        public Diagram MainRutine {
            get {return mainRutine;}
        }

        /// <summary>
        /// Returns the manager's own list, not a copy.
        /// </summary>
        public ArrayList Subrutines {
            get {return subrutines;}
        }

        public int SelectedIndex {
            get {return selectedIndex;}
        }

        public Diagram SelectedRutine {
            get {
                if (selectedIndex==0) {
                    return mainRutine;
                }else {
                    return (Diagram)subrutines[SelectedIndex-1];
                }
            }
        }

        /// <summary>
        /// Mirrors the MAX_SUBRUTINES limit that CreateRutine enforces.
        /// </summary>
        public bool AddRutineEnabled{
            get{
                if (subrutines.Count<MAX_SUBRUTINES) {
                    return true;
                } else {
                    return false;
                }
            }
        }

        /// <summary>
        /// Depends only on projectPath, which is set after a successful load or any save.
        /// </summary>
        public bool ProjectSaved {
            get {
                if (projectPath=="") {
                    return false;
                } else {
                    return true;
                }   
            }
        }

        public bool ProjectModified {
            get {
                return modified;
            }
            set {modified = value;}
        }

        public event MoWayGui.Boxes.WorkBox.RutineSelectedChangedEvent RutineSelectedChanged;

        /// <summary>
        /// The field initializer builds the first main diagram, so its handler has to be hooked
        /// here.
        /// </summary>
        public ProjectManager() {
            mainRutine.DiagramModified += new Diagram.DiagramModifiedEvent(rutine_DiagramModified);
        }

        private void rutine_DiagramModified(object sender) {
            modified = true;
        }

        public void NewProject() {
            name = "Proyecto";
            nameSaved = "";
            projectPath = "";
            // Removing with a new delegate works because delegates compare equal when target and
            // method match.
            mainRutine.DiagramModified -= new Diagram.DiagramModifiedEvent(rutine_DiagramModified);
            mainRutine = new Diagram("Principal",new Size(DEFAULT_COLUMNS,DEFAULT_ROWS));
            mainRutine.DiagramModified += new Diagram.DiagramModifiedEvent(rutine_DiagramModified);
            // Handlers are unhooked before the list is cleared so discarded diagrams can no longer
            // set the modified flag.
            foreach (Diagram diagram in subrutines) {
                diagram.DiagramModified -= new Diagram.DiagramModifiedEvent(rutine_DiagramModified);
            }
            subrutines.Clear();
            deletedRutines.Clear();
            selectedIndex = 0;
            if (RutineSelectedChanged!=null) {
                RutineSelectedChanged(this,selectedIndex);
            }
            // Cleared after the event so handlers of the selection change still see the previous
            // modified state.
            modified = false;
        }

        /// <summary>
        /// Expects five lines in this order: Version:1.0, Name:&lt;fileName&gt;, Variables,
        /// MainRutine, Subrutines, and returns the variable names for the caller to keep.
        /// </summary>
        public ArrayList LoadProject(String filePath,String fileName) {
            if (!File.Exists(filePath+@"\"+fileName+".mwp")) {throw new ProjectManagerException("401 Project file no exists");}
            StreamReader file = null;
            try {
                file = new StreamReader(filePath+@"\"+fileName+".mwp");
                // A line without a colon makes s[1] throw, and a missing line makes ReadLine
                // return null; both end in the generic catch below as 403.
                string[] s = file.ReadLine().Split(':');
                if (s[0] == "Version") {
                    if (s[1] != "1.0") {
                        throw new ProjectManagerException("402 Project version incompatible");
                    }
                } else {
                    throw new ProjectManagerException("403 Project file format incorrect");
                }

                s = file.ReadLine().Split(':');
                if (s[0] == "Name") {
                    // The name inside the file must equal the file name, otherwise 404.
                    if (s[1] == fileName) {
                        name = s[1];
                        nameSaved = fileName;
                    }else {
                        throw new ProjectManagerException("404 Project name is incorrect");
                    }
                } else {
                    throw new ProjectManagerException("403 Project file format incorrect");
                }

                s = file.ReadLine().Split(':');
                ArrayList strVariables = new ArrayList();
                if (s[0] == "Variables") {
                    // The literal null marks an empty list, matching what SaveProjectInDisk
                    // writes.
                    if (s[1]!="null") {

                        foreach (string variable in s[1].Split(',')){
                            strVariables.Add(variable);
                        }
                    }
                } else {
                    throw new ProjectManagerException("403 Project file format incorrect");
                }

                s = file.ReadLine().Split(':');
                if (s[0]=="MainRutine") {
                try {
                    mainRutine.DiagramModified -= new Diagram.DiagramModifiedEvent(rutine_DiagramModified);
                    // Fields assigned before a later step throws keep their new values;
                    // projectPath, deletedRutines, modified and the selection change only after
                    // all five lines are read.
                    mainRutine = new Diagram(filePath+@"\"+fileName,s[1],true);
                    mainRutine.DiagramModified += new Diagram.DiagramModifiedEvent(rutine_DiagramModified);
                } catch {
                    throw new ProjectManagerException("405 Error loading the main rutine");
                }
                } else {
                    throw new ProjectManagerException("403 Project file format incorrect");
                }

                s = file.ReadLine().Split(':');
                if (s[0]=="Subrutines") {
                    foreach (Diagram diagram in subrutines) {
                        diagram.DiagramModified -= new Diagram.DiagramModifiedEvent(rutine_DiagramModified);
                    }
                    subrutines.Clear();
                    if (s[1]!="null") {
                        // Each listed name is loaded from the folder filePath\fileName, and any
                        // failure becomes 406.
                        foreach (string rutine in s[1].Split(',')) {
                            try {
                                Diagram diagram = new Diagram(filePath+@"\"+fileName,rutine,true);
                                diagram.DiagramModified += new Diagram.DiagramModifiedEvent(rutine_DiagramModified);
                                subrutines.Add(diagram);
                            } catch {
                                throw new ProjectManagerException("406 Error loading a subrutine");
                            }
                        }
                    }
                } else {
                    throw new ProjectManagerException("403 Project file format incorrect");
                }
                file.Close();
                deletedRutines.Clear();
                modified = false;
                projectPath = filePath;
                selectedIndex = 0;
                if (RutineSelectedChanged!=null) {
                    RutineSelectedChanged(this,selectedIndex);
                }
                return strVariables;
            } catch (ProjectManagerException) {
                throw;
            } catch {
                throw new ProjectManagerException("403 Project file format incorrect");
            } finally {
                if (file!=null) {file.Close();}
            }
        }

        /// <summary>
        /// Only valid after a load or save-as has set projectPath, otherwise 407.
        /// </summary>
        public void SaveProject(ArrayList variables) {
            if (projectPath=="") {throw new ProjectManagerException("407 No saved previously");}
            SaveProjectInDisk(variables);
        }

        public void SaveProject(string projectPath,string name,ArrayList variables) {
            if (projectPath!=this.projectPath) {
                // In another folder the project saved before stays as it is.
                nameSaved = "";
                deletedRutines.Clear();
            }
            // In the same folder with a new name, nameSaved still holds the old name, so
            // SaveProjectInDisk removes the old .mwp file and folder.
            this.projectPath = projectPath;
            this.name = name;
            SaveProjectInDisk(variables);
        }

        /// <summary>
        /// Overwrites the .asm in the project folder, which must already exist from a previous
        /// save.
        /// </summary>
        public void SaveSourceCode(ArrayList code) {
            StreamWriter file = new StreamWriter(projectPath+@"\"+name+@"\"+name+".asm",false);
            foreach (string line in code) {
                file.WriteLine(line);
            }
            file.Close();
        }

        public Diagram CreateRutine(string rutineName) {
            // Names must be unique across the main routine and all subroutines; this check runs
            // before the count limit, so a duplicate gives 412 even when the list is full.
            if (ExistRutineName(rutineName)) {throw new ProjectManagerException("412 This rutine name just exits");}
            if (subrutines.Count < MAX_SUBRUTINES) {
                Diagram diagram = new Diagram(rutineName,new Size(DEFAULT_COLUMNS,DEFAULT_ROWS));
                diagram.DiagramModified += new Diagram.DiagramModifiedEvent(rutine_DiagramModified);
                subrutines.Add(diagram);
                modified = true;
                return diagram;
            }else {
                throw new ProjectManagerException("408 Can't create more rutines");
            }
        }

        /// <summary>
        /// Unlike CreateRutine, no MAX_SUBRUTINES check happens here, and a failure in loading is
        /// reported as 413.
        /// </summary>
        public Diagram LoadRutine(string rutinePath,string rutineName) {
            if (ExistRutineName(rutineName)) {
                throw new ProjectManagerException("412 This rutine name just exits");
            }
            try {
                Diagram diagram = new Diagram(rutinePath,rutineName,false);
                diagram.DiagramModified += new Diagram.DiagramModifiedEvent(rutine_DiagramModified);
                subrutines.Add(diagram);
                modified = true;
                return diagram;
            } catch {
                throw new ProjectManagerException("413 Error al carga el diagrama");
            }
        }
        
        /// <summary>
        /// index is combined, so 0 (the main routine) is refused and k removes subrutines[k-1].
        /// </summary>
        public void DeleteRutine(int index) {
            if (index==0) {throw new ProjectManagerException("409 Can't delete main rutine");}
            Diagram diagram = (Diagram)subrutines[index-1];
            diagram.DiagramModified -= new Diagram.DiagramModifiedEvent(rutine_DiagramModified);
            subrutines.Remove(diagram);
            // Kept so its stored files can be deleted at the next save.
            deletedRutines.Add(diagram);
            // With three subroutines, deleting index 2 keeps selectedIndex 2, now the former third
            // one; deleting index 3 gives 3 > 2, so selection moves to 2.
            if (index <= subrutines.Count) {
                selectedIndex = index;
            } else {
                selectedIndex = index-1;
            }
            // Raised even when the number is unchanged, because the diagram it refers to has
            // changed.
            if (RutineSelectedChanged!=null) {
                RutineSelectedChanged(this,selectedIndex);
            }
            modified = true;
        }

        /// <summary>
        /// No range check is done, and the event fires only when the index actually changes.
        /// </summary>
        public void SelectRutine(int index) {
            if (selectedIndex!=index) {
                selectedIndex = index;
                if (RutineSelectedChanged!=null) {
                    RutineSelectedChanged(this,selectedIndex);
                }
            }
        }

        /// <summary>
        /// Renames whichever diagram is selected without checking against the other names.
        /// </summary>
        public void ChangeRutineName(string rutineName) {
            if (selectedIndex==0){
                mainRutine.Name = rutineName;
            } else {
                ((Diagram)subrutines[selectedIndex-1]).Name = rutineName;
            }
        }

        /// <summary>
        /// Stops at the first diagram, main routine first, whose VariablesUsed returns true.
        /// </summary>
        public bool VariablesUsed(ArrayList variables) {
            if (mainRutine.VariablesUsed(variables)) {
                return true;
            }
            foreach (Diagram diagram in subrutines) {
                if (diagram.VariablesUsed(variables)) {return true;}
            }
            return false;
        }

        /// <summary>
        /// The variable list is held by the caller and passed to SaveProject; here only the
        /// modified flag changes.
        /// </summary>
        public void AddVariable(string variable) {
            modified = true;
        }

        public void RemoveVariable(string variable) {
            modified = true;
        }

        public bool SubrutineUsed(string subrutine) {
            if (mainRutine.SubrutineUsed(subrutine)) {
                return true;
            }
            foreach (Diagram diagram in subrutines) {
                // The named subroutine itself is skipped, so its own calls to itself do not count
                // as a use.
                if (diagram.Name!=subrutine){
                    if (diagram.SubrutineUsed(subrutine)) {return true;}
                }
            }
            return false;
        }

        private bool ExistRutineName(string name) {
            if (mainRutine.Name == name) {return true;}
            foreach (Diagram diagram in subrutines) {
                if (diagram.Name==name) {return true;}
            }
            return false;
        }

        /// <summary>
        /// Order matters: removed diagrams are deleted from the old folder, a renamed project's old
        /// file and folder are removed, then the .mwp is written, the folder created and every
        /// diagram saved.
        /// </summary>
        private void SaveProjectInDisk(ArrayList variables) {
            foreach (Diagram diagram in deletedRutines) {
                // Uses nameSaved because that is the folder they were last written to; a save-as
                // to another folder has already emptied this list.
                diagram.DeleteDiagram(projectPath+@"\"+nameSaved);
            }
            deletedRutines.Clear();
            // Renaming from A to B in one folder deletes A.mwp and the A folder before B.mwp and B
            // are written.
            if (nameSaved!=""&&nameSaved!=name) {
                File.Delete(projectPath+@"\"+nameSaved+".mwp");
                Directory.Delete(projectPath+@"\"+nameSaved,true);
            }
            StreamWriter file = new StreamWriter(projectPath+@"\"+name+".mwp",false);
            file.WriteLine("Version:1.0");
            file.WriteLine("Name:"+name);
            // Writes null for an empty list, which LoadProject reads back as no entries.
            if (variables.Count==0) {
                file.WriteLine("Variables:null");
            }else {
                string line = "Variables:"+(string)variables[0];
                for (int i=1;i<variables.Count;i++) {
                    line += ","+(string)variables[i];
                }
                file.WriteLine(line);
            }
            file.WriteLine("MainRutine:"+mainRutine.Name);
            if (subrutines.Count==0) {
                file.WriteLine("Subrutines:null");
            }else {
                string line = "Subrutines:"+((Diagram)subrutines[0]).Name;
                for (int i=1;i<subrutines.Count;i++) {
                    line += ","+((Diagram)subrutines[i]).Name;
                }
                file.WriteLine(line);
            }
            file.Close();
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(projectPath+@"\"+name);
            nameSaved = name;
            mainRutine.SaveDiagram(projectPath+@"\"+name);
            foreach (Diagram diagram in subrutines) {
                diagram.SaveDiagram(projectPath+@"\"+name);
            }
            modified = false;
        }
    }
    
    
       
    /// <summary>
    /// Messages begin with a three-digit code such as 403 or 412, followed by a short text.
    /// </summary>
    internal class ProjectManagerException : Exception {
        public ProjectManagerException(string message) : base(message) {}
    }
} 
