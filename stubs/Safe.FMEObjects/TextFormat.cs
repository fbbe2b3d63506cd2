// STAND-IN for the outside FME Objects engine (see Api.cs): reader and writer of FEATTEXT, the stand-in's own
// plain text dataset format. A dataset is a UTF-8 text file of blocks; blank lines and lines starting with # are skipped.
//   SCHEMA <feature type>            one block per feature type: attribute names and their types
//   ATTR <name> <type>
//   END
//   FEATURE <feature type>           one block per feature
//   COORDSYS <name>                  optional: no line, no coordinate system
//   ATTR <name> <value>              the value is the rest of the line
//   GEOM <geometry>                  optional, in the text form of Geometry.cs: no line, no geometry
//   END
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;

namespace Safe.FMEObjects
{
	internal class FeatTextReader : IFMEOReader
	{
		private string[] m_lines;
		private List<Feature> m_schemas;
		private List<int> m_features;	// line index of each FEATURE block
		private int m_nextSchema, m_nextFeature;

		public void Open(string dataset, StringCollection parameters)
		{
			try
			{
				m_lines = File.ReadAllLines(dataset);
			}
			catch (Exception e)
			{
				throw new FMEOException("Cannot read dataset '" + dataset + "': " + e.Message, 10);
			}
		}

		/// <summary>Yields one schema feature per feature type of the dataset, in order of first appearance. Repeated
		/// SCHEMA blocks of one type add up; a type with FEATURE blocks but no SCHEMA block gets an empty schema.</summary>
		public bool ReadSchema(IFMEOFeature feature)
		{
			Scan();
			if (m_nextSchema >= m_schemas.Count)
				return false;
			m_schemas[m_nextSchema++].Clone(feature);
			return true;
		}

		/// <summary>Fills the feature from the next FEATURE block; a mistake in it throws FMEOException.</summary>
		public bool Read(IFMEOFeature feature)
		{
			Scan();
			if (m_nextFeature >= m_features.Count)
				return false;
			Feature f = (Feature)feature;
			int i = m_features[m_nextFeature++];
			f.FeatureType = Rest(m_lines[i]).Trim();
			f.CoordinateSystem = "";
			f.Geometry = null;
			f.Attributes.Clear();
			for (i++; Key(m_lines[i]) != "END"; i++)
			{
				string key = Key(m_lines[i]), rest = Rest(m_lines[i]);
				if (key == "COORDSYS")
					f.CoordinateSystem = rest.Trim();
				else if (key == "ATTR")
					f.Attributes[Key(rest)] = Rest(rest);
				else if (key == "GEOM")
				{
					try
					{
						f.Geometry = GeomParser.Parse(rest);
					}
					catch (FormatException e)
					{
						throw Error(i, "GEOM: " + e.Message);
					}
				}
			}
			return true;
		}

		/// <summary>Finds the blocks, checks their lines and builds the schema features; once per dataset.</summary>
		private void Scan()
		{
			if (m_schemas != null)
				return;
			if (m_lines == null)
				throw new FMEOException("The reader is not open.", 11);
			List<Feature> schemas = new List<Feature>();
			m_features = new List<int>();
			for (int i = 0; i < m_lines.Length; i++)
			{
				string key = Key(m_lines[i]), type = Rest(m_lines[i]).Trim();
				if (key == "" || key.StartsWith("#"))
					continue;
				if (key != "SCHEMA" && key != "FEATURE")
					throw Error(i, "expected SCHEMA or FEATURE, found '" + key + "'");
				if (type == "")
					throw Error(i, key + " without a feature type");
				Feature schema = schemas.Find(s => s.FeatureType == type);
				if (schema == null)
					schemas.Add(schema = new Feature { FeatureType = type });
				if (key == "FEATURE")
					m_features.Add(i);
				int start = i;
				for (i++; i < m_lines.Length && Key(m_lines[i]) != "END"; i++)
				{
					string inner = Key(m_lines[i]), name = Key(Rest(m_lines[i]));
					if (inner == "" || inner.StartsWith("#"))
						continue;
					if (inner != "ATTR" && (key == "SCHEMA" || inner != "COORDSYS" && inner != "GEOM"))
						throw Error(i, "'" + inner + "' does not belong in a " + key + " block");
					if (inner == "ATTR" && name == "")
						throw Error(i, "ATTR without a name");
					if (key == "SCHEMA")
						schema.Attributes[name] = Rest(Rest(m_lines[i])).Trim();
				}
				if (i == m_lines.Length)
					throw Error(start, key + " block without END");
			}
			m_schemas = schemas;
		}

		private static readonly char[] s_blanks = { ' ', '\t' };

		/// <summary>The first word of a line.</summary>
		private static string Key(string line)
		{
			string t = line.TrimStart();
			int space = t.IndexOfAny(s_blanks);
			return space < 0 ? t.TrimEnd() : t.Substring(0, space);
		}

		/// <summary>What follows the first word and one blank or tab.</summary>
		private static string Rest(string line)
		{
			string t = line.TrimStart();
			int space = t.IndexOfAny(s_blanks);
			return space < 0 ? "" : t.Substring(space + 1);
		}

		private static FMEOException Error(int line, string what)
		{
			return new FMEOException("FEATTEXT line " + (line + 1) + ": " + what, 12);
		}

		public void Close() { m_lines = null; }
		public void Dispose() { }
	}

	internal class FeatTextWriter : IFMEOWriter
	{
		private StreamWriter m_out;

		public void Open(string dataset, StringCollection parameters)
		{
			Do(() => m_out = new StreamWriter(dataset, false, new UTF8Encoding(false)));
			Do(() => m_out.Write("# FEATTEXT dataset written by the Safe.FMEObjects stand-in\n\n"));
		}

		public void AddSchema(IFMEOFeature feature) { Do(() => m_out.Write(Block("SCHEMA", (Feature)feature))); }
		public void Write(IFMEOFeature feature) { Do(() => m_out.Write(Block("FEATURE", (Feature)feature))); }

		public void Close()
		{
			if (m_out != null)
				Do(() => m_out.Close());
			m_out = null;
		}

		public void Dispose() { Close(); }

		/// <summary>A feature as a SCHEMA or FEATURE block.</summary>
		internal static string Block(string kind, Feature f)
		{
			StringBuilder sb = new StringBuilder(kind + " " + f.FeatureType + "\n");
			if (kind == "FEATURE" && f.CoordinateSystem != "")
				sb.Append("COORDSYS " + f.CoordinateSystem + "\n");
			foreach (System.Collections.DictionaryEntry e in f.Attributes)
				sb.Append("ATTR " + e.Key + " " + e.Value + "\n");
			if (kind == "FEATURE" && f.Geometry != null)
				sb.Append("GEOM " + f.Geometry + "\n");
			return sb.Append("END\n\n").ToString();
		}

		private static void Do(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
			{
				throw new FMEOException("Cannot write dataset: " + e.Message, 20);
			}
		}
	}
}
