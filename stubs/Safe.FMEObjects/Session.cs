// STAND-IN for the outside FME Objects engine (see Api.cs): session, features, vectors, rectangles, log and dialog.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;

namespace Safe.FMEObjects
{
	internal class Session : IFMEOSession, IFMEOGeometryTools, IFMEOCoordSysManager
	{
		internal const string FormatName = "FEATTEXT";

		// Coordinate systems the stand-in knows: name, then name/value pairs.
		private static readonly string[][] s_coordSys =
		{
			new[] { "LL84", "DESC_NAME", "Longitude / latitude, WGS 84", "DT_NAME", "WGS84", "EL_NAME", "WGS84",
				"PROJ", "LL", "UNIT", "DEGREE", "EPSG", "4326" },
			new[] { "LV95", "DESC_NAME", "Swiss CH1903+ / LV95", "DT_NAME", "CH1903+", "EL_NAME", "BESSEL",
				"PROJ", "SWISS (oblique Mercator)", "UNIT", "METER", "EPSG", "2056",
				"FALSE_EASTING", "2600000", "FALSE_NORTHING", "1200000" },
			new[] { "LV03", "DESC_NAME", "Swiss CH1903 / LV03", "DT_NAME", "CH1903", "EL_NAME", "BESSEL",
				"PROJ", "SWISS (oblique Mercator)", "UNIT", "METER", "EPSG", "21781",
				"FALSE_EASTING", "600000", "FALSE_NORTHING", "200000" },
		};

		// The only setting DataInspector passes, FME_USE_RICH_GEOMETRY, changes nothing here: the stand-in has one geometry model.
		public void Init(StringCollection nameValuePairs) { }

		public IFMEOLogFile LogFile() { return new LogFile(); }
		public IFMEODialog CreateDialogBox() { return new Dialog(); }

		public IFMEOReader CreateReader(string format, bool reserved, StringCollection directives)
		{
			CheckFormat(format);
			return new FeatTextReader();
		}

		public IFMEOWriter CreateWriter(string format, StringCollection directives)
		{
			CheckFormat(format);
			return new FeatTextWriter();
		}

		private static void CheckFormat(string format)
		{
			if (format != FormatName)
				throw new FMEOException("Format '" + format + "' is not known to the stand-in.", 2);
		}

		public IFMEOFeature CreateFeature() { return new Feature(); }

		// Every feature stays in memory: the stand-in has no spill file.
		public IFMEOFeatureVectorOnDisk CreateFeatureVectorOnDisk(int maxInMemory) { return new FeatureVector(); }

		public IFMEORectangle CreateRectangle(double minX, double maxX, double minY, double maxY)
		{
			return new Rect { MinX = minX, MaxX = maxX, MinY = minY, MaxY = maxY };
		}

		public IFMEOGeometryTools GeometryTools() { return this; }
		public IFMEOPoint CreatePoint() { return new PointGeom(0, 0); }

		public IFMEOCoordSysManager CoordinateSystemManager() { return this; }

		public void GetCoordinateSystem(string name, StringCollection properties)
		{
			properties.Clear();
			properties.Add("NAME");
			properties.Add(name);
			foreach (string[] cs in s_coordSys)
				if (cs[0] == name)
					for (int i = 1; i < cs.Length; i++)
						properties.Add(cs[i]);
		}

		/// <summary>Answers "fme_session_prop_format_info": the seeded FORMAT_NAME pair is replaced by the
		/// name/value pairs describing that format.</summary>
		public void GetProperties(string category, StringCollection properties)
		{
			if (category != "fme_session_prop_format_info")
				throw new FMEOException("Unknown property category '" + category + "'.", 3);
			int at = properties.IndexOf("FORMAT_NAME");
			string format = at >= 0 && at + 1 < properties.Count ? properties[at + 1] : "";
			properties.Clear();
			properties.Add("FORMAT_NAME");
			properties.Add(format);
			if (format != FormatName)
				return;
			properties.AddRange(new[] { "FORMAT_LONG_NAME", "Feature text (stand-in format)", "DIRECTION", "BOTH",
				"FILE_EXTENSIONS", "*.ftx", "DATASET_TYPE", "FILE", "COORDSYS_AWARE", "YES", "SCHEMA", "YES",
				"GEOMETRY", "NULL POINT TEXT LINE ARC ELLIPSE PATH POLYGON DONUT MULTIPOINT MULTICURVE MULTIAREA MULTITEXT AGGREGATE",
				"CHARSET", "UTF-8" });
		}

		public void Dispose() { }
	}

	internal class Feature : IFMEOFeature
	{
		private string m_type = "";
		private string m_coordSys = "";
		internal Geom Geometry;
		internal readonly OrderedDictionary Attributes = new OrderedDictionary();

		public string FeatureType { get { return m_type; } set { m_type = value ?? ""; } }
		public string CoordinateSystem { get { return m_coordSys; } set { m_coordSys = value ?? ""; } }

		/// <summary>The geometry, or null when the feature has none.</summary>
		public IFMEOGeometry GetGeometry() { return Geometry; }

		public void Clone(IFMEOFeature target)
		{
			Feature t = (Feature)target;
			t.FeatureType = m_type;
			t.CoordinateSystem = m_coordSys;
			t.Geometry = Geometry;	// geometries are never changed after reading, so they can be shared
			t.Attributes.Clear();
			foreach (System.Collections.DictionaryEntry e in Attributes)
				t.Attributes[e.Key] = e.Value;
		}

		public void GetAllAttributeNames(StringCollection names)
		{
			foreach (string name in Attributes.Keys)
				names.Add(name);
		}

		public string GetStringAttribute(string name) { return (string)Attributes[name]; }
		public bool AttributeExists(string name) { return Attributes.Contains(name); }
		public void Dispose() { }
	}

	internal class FeatureVector : IFMEOFeatureVectorOnDisk
	{
		private readonly List<Feature> m_items = new List<Feature>();

		public int Count { get { lock (m_items) return m_items.Count; } }

		/// <summary>Hands out a copy; the vector keeps its own.</summary>
		public IFMEOFeature GetAt(int index)
		{
			Feature copy = new Feature();
			lock (m_items)
				m_items[index].Clone(copy);
			return copy;
		}

		/// <summary>Takes the feature itself.</summary>
		public void Append(IFMEOFeature feature) { lock (m_items) m_items.Add((Feature)feature); }
		public void Clear() { lock (m_items) m_items.Clear(); }
		public void Dispose() { }
	}

	internal class Rect : IFMEORectangle
	{
		public double MinX { get; set; }
		public double MaxX { get; set; }
		public double MinY { get; set; }
		public double MaxY { get; set; }

		/// <summary>Grows this box to hold the other. A box still at its inverted "empty" start
		/// (min = MaxValue, max = MinValue) leaves the other side unchanged.</summary>
		public void Union(IFMEORectangle other)
		{
			MinX = Math.Min(MinX, other.MinX);
			MaxX = Math.Max(MaxX, other.MaxX);
			MinY = Math.Min(MinY, other.MinY);
			MaxY = Math.Max(MaxY, other.MaxY);
		}

		public void Dispose() { }
	}

	internal class LogFile : IFMEOLogFile
	{
		private string m_path;

		public void SetFileName(string fileName, bool append)
		{
			lock (this)
			{
				m_path = fileName;
				if (!append)
					File.WriteAllText(m_path, "");
			}
		}

		public void LogMessageString(string message, FMEOMessageLevel level)
		{
			Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + (level == FMEOMessageLevel.FME_ERROR ? "ERROR" : "WARN") + ": " + message + "\n");
		}

		public void LogFeature(IFMEOFeature feature)
		{
			Append(FeatTextWriter.Block("FEATURE", (Feature)feature));
		}

		private void Append(string text)
		{
			lock (this)
			{
				if (m_path != null)
					File.AppendAllText(m_path, text);
			}
		}

		public void Dispose() { }
	}

	/// <summary>Plain file dialogs. FMEO_STANDIN_SOURCE / FMEO_STANDIN_DEST, when set, answer the source or
	/// destination prompt with that path without showing a dialog, so a run without a person can open and save.</summary>
	internal class Dialog : IFMEODialog
	{
		private IWin32Window m_owner;

		public void SetParentWindow(IntPtr window) { m_owner = Control.FromHandle(window); }

		public bool SourcePrompt(string format, string dataset, FMEOFormatInfo info, StringCollection directives)
		{
			return Prompt("FMEO_STANDIN_SOURCE", new OpenFileDialog(), info, directives);
		}

		public bool DestinationPrompt(string format, string dataset, FMEOFormatInfo info, StringCollection directives)
		{
			return Prompt("FMEO_STANDIN_DEST", new SaveFileDialog(), info, directives);
		}

		private bool Prompt(string variable, FileDialog dialog, FMEOFormatInfo info, StringCollection directives)
		{
			string path = Environment.GetEnvironmentVariable(variable);
			if (string.IsNullOrEmpty(path))
			{
				using (dialog)
				{
					dialog.Filter = "Feature text (*.ftx)|*.ftx|All files (*.*)|*.*";
					if (dialog.ShowDialog(m_owner) != DialogResult.OK)
						return false;
					path = dialog.FileName;
				}
			}
			info.Format = Session.FormatName;
			info.Dataset = path;
			directives.Clear();	// the format takes no directives
			return true;
		}

		public void About(string applicationName)
		{
			MessageBox.Show(m_owner, applicationName + "\n\nRuns on the Safe.FMEObjects stand-in (format " + Session.FormatName + ").", "About " + applicationName);
		}

		public void Dispose() { }
	}
}
