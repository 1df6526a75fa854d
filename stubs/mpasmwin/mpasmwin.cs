// Stand-in for the PIC assembler mpasmwin.exe, which cannot be had: it hands the listing to gpasm
// (gputils) and leaves <name>.hex beside it. gpasm rejects a label after column 1 (an indented
// name followed by a colon, EQU or SET, as in "  AUX_00  EQU 0x20"), which the original accepts,
// so such a label is moved to column 1 in a copy. The firmware include files sit beside this exe.
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

class Mpasmwin
{
	static void Main(string[] args)
	{
		string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		string copy = Path.Combine(dir, "listing.asm");
		Directory.CreateDirectory(dir);
		File.WriteAllLines(copy, Array.ConvertAll(File.ReadAllLines(args[0]),
			line => Regex.Replace(line, @"^\s+(?=\w+(:|\s+(equ|set)\s))", "", RegexOptions.IgnoreCase)));
		// The program starts "<folder>\mpasmwin.exe", so the backslash is turned round for gpasm.
		string folder = Path.GetDirectoryName(typeof(Mpasmwin).Assembly.Location.Replace('\\', '/'));
		ProcessStartInfo info = new ProcessStartInfo("gpasm", "-I \"" + folder + "\" \"" + copy + "\"");
		info.UseShellExecute = false;
		Process.Start(info).WaitForExit();
		if (File.Exists(Path.ChangeExtension(copy, ".hex")))
			File.Copy(Path.ChangeExtension(copy, ".hex"), Path.ChangeExtension(args[0], ".hex"), true);
		Directory.Delete(dir, true);
	}
}
