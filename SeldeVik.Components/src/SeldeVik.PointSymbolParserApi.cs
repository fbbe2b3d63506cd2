using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SeldeVik.Components
{
	/// <summary>
	/// This class provides a wrapper around the SeldeVik.PointSymbolParser dll.
	/// The parser dll is called to read a .psf (P(oint) S(ymbol) F(ile)) or a .lsf (L(ine) S(ymbol) F(ile)) and
	/// create managed structures with it's contents. The symbol file structure looks something like this:
	/// 
	///		_SymbolDefinitionType
	///		  |_GlyphType[]
	///		_SymbolDefinitionType
	///		  |_GlyphType[]
	///		.
	///		.
	///		.
	///	
	/// </summary>
	public class PointSymbolParserApi
	{
		/// <summary>
		/// Reads a symbol library through the native parser and copies every symbol into managed
		/// objects. It returns null when the library holds no symbols, and it throws
		/// SymbolParseException when the dll cannot be loaded or reports an error.
		/// </summary>
		public static SymbolDefinition[] GetSymbolsFromFile ( String fileName, String parserPath )
		{
			_SymbolFileType oSymbolLibrary = new _SymbolFileType();
			IntPtr pSymbolLibrary = new IntPtr();
			StringBuilder error = new StringBuilder (512);

			// The parser folder is appended to PATH so that dlls the parser depends on can be
			// found. The check looks for the folder followed by ";", which keeps repeated calls
			// from appending it again.
			if ( parserPath != null )
			{
				StringBuilder builder = new StringBuilder();
				builder.Append( System.Environment.GetEnvironmentVariable("PATH"));

				if ( !builder.ToString().ToUpper().Contains ( parserPath.ToUpper() + ";" ) )
				{
					builder.Append(";").Append(parserPath).Append(";");
					Environment.SetEnvironmentVariable("PATH", builder.ToString() );
				}
			}

			// The dll is loaded and its two exports are bound only once per process, and every
			// later call reuses the cached delegates. Because of this, a different parserPath
			// passed on a later call has no effect on which dll is used.
			if ( s_GetSymbolsFromFile == null )
			{
				string dllpath = null;
				IntPtr moduleHandle = IntPtr.Zero;

				// parserPath is joined to the file name without a separator, so it must end with a
				// path separator. A null parserPath leaves just the bare file name.
				dllpath = parserPath + "SeldeVik.PointSymbolParser.dll";
				
				// Flag 8 asks Windows to search the dependencies of the dll in the dll's own
				// folder.
				moduleHandle = LoadLibraryEx(dllpath,new System.UIntPtr(),8);

				if (moduleHandle == IntPtr.Zero)
				{	
					throw new SymbolParseException("Unable to load symbol parser: " + dllpath);
				}

				s_GetSymbolsFromFile = (GetSymbolsFromFileDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)(long)(ulong)GetProcAddress(moduleHandle, "GetSymbolsFromFile"), typeof(GetSymbolsFromFileDelegate));

				if (s_GetSymbolsFromFile == null)
				{
					throw new SymbolParseException("Unable to get pointer to function: GetSymbolsFromFile");
				}

				s_FreeSymbols = (FreeSymbolsDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)(long)(ulong)GetProcAddress(moduleHandle, "FreeSymbols"), typeof(FreeSymbolsDelegate));
				if (s_FreeSymbols == null)
				{
					throw new SymbolParseException("Unable to get pointer to function: FreeSymbols");
				}
			}

			// This call will return a pointer to the symbol library
			if ( s_GetSymbolsFromFile( fileName, ref pSymbolLibrary, error ) < 0 )
			{
				// dll returns an error object that needs to be marshalled into the exception 
				throw new SymbolParseException( error.ToString() );
			}

			// This call will marshal the first part of the data struct that lives in the PointSymbolParser dll into managed code
			Marshal.PtrToStructure(pSymbolLibrary,oSymbolLibrary);
			if ( oSymbolLibrary.numSymbols == 0 )
			{
				s_FreeSymbols (pSymbolLibrary);
				return null;
			}

			SymbolDefinition[] outputArray = new SymbolDefinition[oSymbolLibrary.numSymbols];

			// Now marshal the symbols (that are pointed to in the first part of the struct) into managed code
			_SymbolDefinitionType oTempSymbolDef = new _SymbolDefinitionType();

			// symbolDefinitions is an array of pointers, so entry i is read at an offset of i
			// times the pointer size. On a 64-bit process entry 2 sits at byte 16.
			try
			{
				for(int i = 0; i < oSymbolLibrary.numSymbols; i++)
				{
					Marshal.PtrToStructure(Marshal.ReadIntPtr(oSymbolLibrary.symbolDefinitions,i * Marshal.SizeOf(typeof(IntPtr))),oTempSymbolDef);
					outputArray[i] = new SymbolDefinition(oTempSymbolDef);
				}
			}
			finally
			{
				// Dispose of the native code structures
				s_FreeSymbols (pSymbolLibrary);
			}

			return outputArray;
		}

		/// <summary>
		/// The values must match the numbering used by the native parser.
		/// </summary>
		public enum MTTypeOfSymbol
		{
			MTTrueType = 0,
			MTGeometric,
			MTFsm
		}
	
		public enum SymbolLibraryType
		{
			LsfLibrary = 0,
			PsfLibrary
		}

		public enum ColorModelType
		{
			UNDEFINEDCOLORMODEL = 0,
			RGB = 1,
			CMYK,
			MIXED = 6 /* for DGN line colors, and DGN level colors, respectively;
				     values 1 thru 5 are used for more specific rendering matches */
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct RGBColorType
		{

			public byte r;
			public byte g;
			public byte b;

		}

		[StructLayout(LayoutKind.Sequential)]
		public struct CMYKColorType 
		{
			public float c;
			public float m;
			public float y;
			public float k;
		}

		/// <summary>
		/// Both views start at offset 0, so which one holds valid data depends on colormodel.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		public class GenericColorType
		{
			[FieldOffset(0)]		public  RGBColorType rgbcolor;
			[FieldOffset(0)]		public  CMYKColorType cmykcolor;
		};

		[StructLayout(LayoutKind.Sequential)]
		public class ColorType
		{
			public ColorModelType colormodel;
			public  GenericColorType color;
		}

		[StructLayout(LayoutKind.Sequential)]
		public class GlyphType 
		{
			public String trueTypeFilename;
			public byte character;
			public byte anchorPoint;
			public float xOffset;
			public float yOffset;
			public ColorType color;

		}
		
		/// <summary>
		/// Field order and marshalling types must match the native struct exactly, because any
		/// change shifts every field that follows it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class _SymbolDefinitionType 
		{
			[MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]  public string trueTypeFilename;
			[MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]  public string bitmapFilename;
			[MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]  public MTTypeOfSymbol typeOfSymbol;
			public SymbolLibraryType typeOfLibrary;
			[MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]  public string fileName;
			[MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]  public string symbolName;
			[MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]  public bool maintainAspectRatio;
			[MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]  public string fsmFileName;
			[MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]  public string fsmSymbolName;
			public float fsmWidth;
			public float fsmHeight;
			public int numGlyphs;
			internal  IntPtr _glyphs;
			public float llx;
			public float lly;
			public float urx;
			public float ury;
		}

		public class SymbolDefinition : _SymbolDefinitionType
		{

			public GlyphType[] glyphs;

			/// <summary>
			/// Copies the native fields and reads the glyphs out of native memory, so this must run
			/// before FreeSymbols is called.
			/// </summary>
			public SymbolDefinition(_SymbolDefinitionType sdt)
			{
				this.bitmapFilename = sdt.bitmapFilename;
				this.fileName = sdt.fileName;
				this.llx = sdt.llx;
				this.lly = sdt.lly;
				this.maintainAspectRatio = sdt.maintainAspectRatio;
				this.fsmFileName = sdt.fsmFileName;
				this.fsmSymbolName = sdt.fsmSymbolName;
				this.fsmHeight = sdt.fsmHeight;
				this.fsmWidth = sdt.fsmWidth;
				this.numGlyphs = sdt.numGlyphs;
				this.symbolName = sdt.symbolName;
				this.trueTypeFilename = sdt.trueTypeFilename;
				this.typeOfLibrary = sdt.typeOfLibrary;
				this.typeOfSymbol = sdt.typeOfSymbol;
				this.urx = sdt.urx;
				this.ury = sdt.ury;
				this._glyphs = sdt._glyphs;

				if ( this.numGlyphs > 0 )
				{
					this.glyphs = new GlyphType[numGlyphs];
					for ( int i=0;i < this.numGlyphs; i++ )
					{
						// Glyphs are stored contiguously, not through pointers.
						IntPtr glyphPtr = (IntPtr)(((long)this._glyphs) + ( i * Marshal.SizeOf(typeof(GlyphType))));
						this.glyphs[i] = new GlyphType();
						Marshal.PtrToStructure(glyphPtr,this.glyphs[i]);
					}
				}
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		class _SymbolFileType 
		{
			[MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]  public string fileName;
			public byte versionNum;
			SymbolLibraryType libraryType;
			public int numSymbols;
			public IntPtr symbolDefinitions;
		}

		#region unmanaged code dll info and structures
		[DllImport("kernel32.dll")]
		public extern static IntPtr LoadLibraryEx(string dllToLoad, System.UIntPtr hFile, uint dwFlags);

		[DllImport("kernel32.dll")]
		public extern static System.UIntPtr GetProcAddress(IntPtr hModule, string procName);
		#endregion unmanaged code dll

		// Signatures for Functions exported with extern "C" so that no name mangling takes place.
		// The functions signature must match exactly with the function signature in the native dll
		[UnmanagedFunctionPointer(CallingConvention.Winapi)]
		public delegate int GetSymbolsFromFileDelegate([MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] String fileName, ref IntPtr symbols, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder error);
		[UnmanagedFunctionPointer(CallingConvention.Winapi)]
		public delegate int FreeSymbolsDelegate(IntPtr symbols);

		private static GetSymbolsFromFileDelegate s_GetSymbolsFromFile = null;
		private static FreeSymbolsDelegate s_FreeSymbols = null;
	}
}
