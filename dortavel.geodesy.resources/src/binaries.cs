/*
 * Opens streams for resources embedded in the assembly holding this class, and reads text one line
 * at a time, treating LF, CR or CR LF as a line end.
 */
using System;
namespace dortavel.geodesy.resources
{
 	public class binaries {
 		
 		public binaries() {
 		}
 		
		public static System.Reflection.Assembly Assembly {
			get {
				return ClassType.Assembly;
			}
		}
		
		public static Type ClassType {
			get {
				return typeof(binaries);
			}
		}
		
		public static System.IO.Stream getEmbeddedResource(string resName) {
			System.Reflection.Assembly thisAssembly = Assembly;
			// The name gets the assembly's simple name as a prefix, so "x.txt" becomes
			// "AssemblyName.x.txt"; an unmatched name yields null.
			resName = thisAssembly.GetName().Name + "." + resName;  // assume resource in main namespace
			return thisAssembly.GetManifestResourceStream(resName);
		}
		
		public static string readLine(ref System.IO.StreamReader sr) {
			int c;
			string line = "";
			while (sr.Peek() >= 0) {
				c = sr.Read();
				if (c == 10) { // LF
					return line;
				}
				if (c == 13) { // CR
					// Taking the LF here makes CR LF one line end, so the next call doesn't return
					// an empty line.
					if (sr.Peek() == 10) { // dos, cr/lf
						c = sr.Read();
					}
					return line;
				}
				line += (char) c;
			}
			return line;
		}
		
	}  // end class
}
