/*
 * Converts a LabelingSetup's layers and placement rules into an XML tree, then into UTF-16 bytes,
 * then gzip, then Base64. It also reverses that chain to fill a LabelingSetup from such a string.
 * Serialize builds the tree through the Serialize helpers, which all append into the single m_xml
 * document, so m_xml must be set before any AddElement call. Deserialize creates a fresh document,
 * decompresses and parses the text, then walks it with the Deserialize helpers and GetElement.
 * Each value is written as element text through ToString and read back with Convert, Enum.Parse or
 * as plain text, so the writer and reader of a field must agree on its element name and text form.
 * Failures come out as ConfigurationSerializerException, whose code names the failing stage.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
    /// <summary>
    /// Holds no state between calls other than m_xml, which each Serialize or Deserialize call
    /// replaces with a new document; two calls running at the same time on one instance would share
    /// that field.
    /// </summary>
    class ConfigurationSerializer
    {
        /// <summary>
        /// Carries only the wrapped exception's message plus a stage code; each wrapper in this
        /// class passes exc.Message alone, so the inner exception and its stack trace are not kept.
        /// </summary>
        public class ConfigurationSerializerException : Exception
        {
            /// <summary>
            /// Codes set in this class: Serialization from the layer and rule writers, Compression
            /// from any other failure in Serialize, Deserialization from the layer and rule
            /// readers, and Decompression from any other failure in Deserialize, including Base64,
            /// gzip or XML parse errors.
            /// </summary>
            public enum ErrorCode
            {
                ErrorCode_Serialization,
                ErrorCode_Deserialization,
                ErrorCode_Compression,
                ErrorCode_Decompression
            };

            /// <summary>
            /// Set only by the two-argument constructor and read through GetErrorCode.
            /// </summary>
            ErrorCode m_errorCode;

            /// <summary>
            /// Leaves m_errorCode at its default, the first member ErrorCode_Serialization, because
            /// an enum field starts at value 0.
            /// </summary>
            public ConfigurationSerializerException() { }

            public ConfigurationSerializerException(string message, ErrorCode errorCode) : base(message)
            {
                m_errorCode = errorCode;
            }

            public ErrorCode GetErrorCode()
            {
                return m_errorCode;
            }
        }

        // Private in-memory XML document used to create XML hierarchies of label definitions
        XmlDocument m_xml;

        public ConfigurationSerializer() { }

        //   Private helper function that allocates a new node with the given name and attaches it
        //   to the indicated parent node.
        private XmlElement AddElement(XmlElement parent, string elementName)
        {
            // CreateElement on m_xml ties the node to the current document, and AppendChild
            // rejects a node created by another document, so parent must belong to m_xml.
            XmlElement child = m_xml.CreateElement(elementName);
            parent.AppendChild(child);

            return child;
        }

        //   Private helper function that allocates a node with the given name, attaches it to the
        //   indicated parent node, and initializes it to the given content.
        protected XmlElement AddElement(XmlElement parent, string elementName, string elementContent)
        {
            XmlElement child = m_xml.CreateElement(elementName);
            parent.AppendChild(child);

            // A null content leaves the element empty, and GetElement then reads it back as an
            // empty string rather than null; a null Description, for example, comes back as "".
            if (elementContent != null)
                child.InnerText = elementContent;

            return child;
        }

        //  Allows specialized symbol file serialization.  This base class implement
        //  does not do any special encoding of the symbol file name.
        protected virtual XmlElement AddSymbolFileElement(XmlElement parent, string elementName,
            string elementContent)
        {
            // Each symbol file name passes through this hook on write and through
            // GetSymbolFileElement on read, so an override here needs a matching override there
            // for names to come back unchanged.
            return AddElement(parent, elementName, elementContent);
        }

        private void SerializeLabelClass(XmlElement xmlLabelClass, ILabelClass labelClass)
        {
            // The name is written here, but on read DeserializeFeatureClass takes it and passes it
            // to LabelClasses.Add; DeserializeLabelClass does not set it.
            AddElement(xmlLabelClass, "Name", labelClass.Name);
            // Enum values go out as their names through ToString and are read back with
            // Enum.Parse. A missing element makes Enum.Parse throw, while a missing numeric or
            // boolean element reads as 0 or false through Convert.
            AddElement(xmlLabelClass, "FeatureType", labelClass.FeatureType.ToString());
            AddElement(xmlLabelClass, "PlacementRuleName", labelClass.LabelingRuleName);
            AddElement(xmlLabelClass, "TextStringExpression", labelClass.LabelStyle.TextExpression);
            // Boolean ToString yields "True" or "False", which Convert.ToBoolean parses without
            // regard to case.
            AddElement(xmlLabelClass, "ShouldLabel", labelClass.ShouldLabel.ToString());
            AddElement(xmlLabelClass, "Priority", labelClass.Priority.ToString());
            AddElement(xmlLabelClass, "FontName", labelClass.LabelStyle.FontDef.Name);
            // Doubles are formatted here and parsed on read with the current culture, so 10.5
            // comes back as written only when both sides use the same decimal separator.
            AddElement(xmlLabelClass, "FontSize", labelClass.LabelStyle.FontDef.Size.ToString());
            // FontColor is read back through Convert.ToInt32, so its text here must be a plain
            // integer string.
            AddElement(xmlLabelClass, "FontColor", labelClass.LabelStyle.FontDef.Color.ToString());

            // The style is stored as its integer value rather than its name, and the reader casts
            // it straight back from Convert.ToInt32; the reader also accepts a label class with no
            // FontStyle element.
            int intFontStyle = ((int)labelClass.LabelStyle.FontDef.Style);
            AddElement(xmlLabelClass, "FontStyle", intFontStyle.ToString());

            // The Halo element is written only when UseHalo is set and HaloSize is above 0. The
            // reader sets UseHalo to true just because Halo is present, so a halo that is off or
            // of size 0 reads back with UseHalo unchanged.
            if (labelClass.LabelStyle.UseHalo && labelClass.LabelStyle.HaloSize > 0)
            {
                // HaloSize and HaloColor are nested under Halo, so the reader looks them up
                // relative to that element.
                XmlElement xmlHalo = AddElement(xmlLabelClass, "Halo");
                AddElement(xmlHalo, "HaloSize", labelClass.LabelStyle.HaloSize.ToString());
                AddElement(xmlHalo, "HaloColor", labelClass.LabelStyle.HaloColor.ToString());
            }

            // At most one of FixedSymbol or SymbolChoices is written, because the Fixed and
            // ByExpression branches exclude each other. When UseSymbology is off, the symbology is
            // null, the fixed definition is null, or there are no expression entries, nothing
            // about symbology is written. In that case the reader leaves the style's symbology
            // settings as they were.
            if (labelClass.LabelStyle.UseSymbology)
            {
                ISymbology symbology = labelClass.LabelStyle.Symbology;

                if (symbology != null)
                {
                    if (symbology.Type == SymbologyType.Fixed)
                    {
                        ISymbol fixedSymbol = symbology.FixedDefinition;

                        if (fixedSymbol != null)
                        {
                            // Sizing and Size come from the symbology object, while the file and
                            // number come from its fixed definition.
                            XmlElement xmlSymbology = AddElement(xmlLabelClass, "FixedSymbol");

                            // Note that we use enumerated string names here rather than enum int values as
                            // what is serialized (in case these should change or parsing "2" to "bold" is
                            // just more resilient than parsing "2" to SeldeVik.SymbologySizing::"2")
                            AddElement(xmlSymbology, "SizeType", symbology.Sizing.ToString());
                            AddElement(xmlSymbology, "Size", symbology.Size.ToString());
                            // Unlike the other fields, this one goes through the virtual hook so a
                            // subclass can encode the file name.
                            AddSymbolFileElement(xmlSymbology, "SymbolFile", fixedSymbol.FileName);
                            AddElement(xmlSymbology, "SymbolNumber", fixedSymbol.SymbolNumber.ToString());
                        }
                    }
                    else if (symbology.Type == SymbologyType.ByExpression) // mapping by expression
                    {
                        ISymbolsByExpression symbols = symbology.SymbolsByExpression;
                        // An empty expression list writes no SymbolChoices element at all, so an
                        // empty ByExpression symbology reads back without its Type being set.
                        if (symbols != null && symbols.Count > 0)
                        {
                            XmlElement xmlSymbolMappings = AddElement(xmlLabelClass, "SymbolChoices");

                            // Entries are written in index order, and the reader adds them back
                            // with SymbolsByExpression.Add in the same order.
                            for (int i = 0; i < symbols.Count; i++)
                            {
                                ISymbolByExpression symbolByExpression = symbols.GetByIndex(i);

                                // Each choice keeps its expression, symbol and text color
                                // together, so the three stay matched when read back.
                                XmlElement xmlSymbolMapping = AddElement(xmlSymbolMappings, "SymbolChoice");
                                AddElement(xmlSymbolMapping, "Expression", symbolByExpression.Expression);
                                AddSymbolFileElement(xmlSymbolMapping, "SymbolFile", symbolByExpression.Symbol.FileName);
                                AddElement(xmlSymbolMapping, "SymbolNumber", symbolByExpression.Symbol.SymbolNumber.ToString());
                                AddElement(xmlSymbolMapping, "FontColor", symbolByExpression.TextColor.ToString());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one feature class and its label classes. It is used both for a layer's
        /// DefaultFeatureClass element and for each FeatureClass entry, so both share one layout.
        /// </summary>
        private void SerializeFeatureClass(XmlElement xmlFeatureClass, IFeatureClass featureClass)
        {
            AddElement(xmlFeatureClass, "Name", featureClass.Name);
            AddElement(xmlFeatureClass, "DefaultFeatureType", featureClass.DefaultFeatureType.ToString());
            AddElement(xmlFeatureClass, "IsObstacle", featureClass.IsObstacle.ToString());

            // LabelClasses is written even with zero entries; the reader then finds the element
            // with no LabelClass children and adds nothing.
            XmlElement xmlLabelClasses = AddElement(xmlFeatureClass, "LabelClasses");
            for (int j = 0; j < featureClass.LabelClasses.Count; j++)
            {
                ILabelClass labelClass = featureClass.LabelClasses.GetByIndex(j);

                XmlElement xmlLabelClass = AddElement(xmlLabelClasses, "LabelClass");

                SerializeLabelClass(xmlLabelClass, labelClass);
            }
        }

        private void SerializeLayers(XmlElement xmlRootElement, ILayers layers)
        {
            // Any failure while building the layer tree is reported with the Serialization code,
            // and Serialize rethrows it unchanged.
            try
            {
                XmlElement xmlLayers = AddElement(xmlRootElement, "LayerDefinitions");

                // Layers are written in index order and re-added in document order on read, so
                // their order survives a round trip.
                for (int i = 0; i < layers.Count; i++)
                {
                    ILayer layer = layers.GetByIndex(i);

                    XmlElement xmlLayerDefinition = AddElement(xmlLayers, "LayerDefinition");

                    AddElement(xmlLayerDefinition, "Name", layer.Name);

                    // Fields is written only when the collection exists. A null field name becomes
                    // an empty Field element.
                    if (layer.Fields != null)
                    {
                        XmlElement xmlFields = AddElement(xmlLayerDefinition, "Fields");

                        for (int j = 0; j < layer.Fields.Count; j++)
                        {
                            IField field = layer.Fields.GetByIndex(j);
                            AddElement(xmlFields, "Field", field.Name);
                        }
                    }

                    AddElement(xmlLayerDefinition, "DefaultFeatureType", layer.DefaultFeatureType.ToString());
                    AddElement(xmlLayerDefinition, "MixedFeatureType", layer.MixedFeatureType.ToString());

                    // DefaultFeatureClass is written for every layer, whereas FeatureClasses below
                    // is written only when the layer has at least one entry.
                    XmlElement xmlDefaultFeatureClass = AddElement(xmlLayerDefinition, "DefaultFeatureClass");
                    SerializeFeatureClass(xmlDefaultFeatureClass, layer.DefaultFeatureClass);

                    if (layer.FeatureClasses.Count > 0)
                    {
                        XmlElement xmlFeatureClasses = AddElement(xmlLayerDefinition, "FeatureClasses");

                        for (int j = 0; j < layer.FeatureClasses.Count; j++)
                        {
                            IFeatureClass featureClass = layer.FeatureClasses.GetByIndex(j);

                            XmlElement xmlFeatureClass = AddElement(xmlFeatureClasses, "FeatureClass");

                            SerializeFeatureClass(xmlFeatureClass, featureClass);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new ConfigurationSerializerException(exc.Message, ConfigurationSerializerException.ErrorCode.ErrorCode_Serialization);
            }
        }

        /// <summary>
        /// Writes the fields common to every rule type into a rule element. The type-specific
        /// writers call it first and then append their own fields to the same element.
        /// </summary>
        private void SerializePlacementRule(XmlElement xmlPlacementRule, IPlacementRule placementRule)
        {
            // Name and FeatureType are read back by the per-type loops, which need them to create
            // the rule through PlacementRules.Add; DeserializePlacementRule does not read them.
            AddElement(xmlPlacementRule, "Name", placementRule.Name);
            AddElement(xmlPlacementRule, "FeatureType", placementRule.FeatureType.ToString());
            AddElement(xmlPlacementRule, "LeaderLabel", placementRule.LeaderLabel.ToString());
            AddElement(xmlPlacementRule, "ForceLabel", placementRule.ForceLabel.ToString());
            AddElement(xmlPlacementRule, "LeaderWidth", placementRule.LeaderWidth.ToString());
            AddElement(xmlPlacementRule, "ArrowStyle", placementRule.ArrowStyle.ToString());
            AddElement(xmlPlacementRule, "NumFontReductions", placementRule.NumberOfFontReductions.ToString());
            AddElement(xmlPlacementRule, "NumStackLines", placementRule.NumberOfStackedLines.ToString());
            AddElement(xmlPlacementRule, "OverlineAllowed", placementRule.OverlineAllowed.ToString());

            // Overline feature classes are written only when OverlineAllowed is true and the list
            // is non-empty. The reader likewise looks for them only when OverlineAllowed reads
            // back true.
            if (placementRule.OverlineAllowed && placementRule.OverlineFeatureClasses.Count > 0)
            {
                XmlElement xmlOverlineFeatureClasses = AddElement(xmlPlacementRule, "OverlineFeatureClasses");

                for (int i = 0; i < placementRule.OverlineFeatureClasses.Count; i++)
                {
                    XmlElement xmlOverlineFeatureClass = AddElement(xmlOverlineFeatureClasses, "OverlineFeatureClass");

                    IFeatureClassIdentifier featureClassId = placementRule.OverlineFeatureClasses.GetByIndex(i);

                    string featureClassName = featureClassId.FeatureClassName;
                    string layerName = featureClassId.LayerName;

                    // Each entry stores the layer and feature class names as a pair, which the
                    // reader passes in the same order to OverlineFeatureClasses.Add.
                    AddElement(xmlOverlineFeatureClass, "LayerName", layerName);
                    AddElement(xmlOverlineFeatureClass, "FeatureClassName", featureClassName);
                }
            }

            AddElement(xmlPlacementRule, "MultilineJustification", placementRule.MultilineJustification.ToString());
            AddElement(xmlPlacementRule, "Description", placementRule.Description);
        }

        private void SerializePointPlacementRule(XmlElement xmlPlacementRules, IPointPlacementRule pointPlacementRule)
        {
            // The first point rule creates the PointRules group, and SelectSingleNode finds it
            // again for later ones. All point rules therefore end up under one group element,
            // wherever they sit in the rule list.
            XmlElement xmlPointRules = (XmlElement)xmlPlacementRules.SelectSingleNode("PointRules");

            if (xmlPointRules == null)
                xmlPointRules = AddElement(xmlPlacementRules, "PointRules");

            XmlElement xmlPointRule = AddElement(xmlPointRules, "PointRule");

            SerializePlacementRule(xmlPointRule, (IPlacementRule)pointPlacementRule);

            // Positions is a string and is written unchanged; a null value becomes an empty
            // element.
            AddElement(xmlPointRule, "Positions", pointPlacementRule.Positions);
            AddElement(xmlPointRule, "MinOffset", pointPlacementRule.MinOffset.ToString());
            AddElement(xmlPointRule, "MaxOffset", pointPlacementRule.MaxOffset.ToString());
            AddElement(xmlPointRule, "OffsetUnitHint", pointPlacementRule.OffsetUnitHint.ToString());
        }

        private void SerializeLinePlacementRule(XmlElement xmlPlacementRules, ILinePlacementRule linePlacementRule)
        {
            // Groups line rules under one LineRules element, created by the first line rule in the
            // same way as PointRules.
            XmlElement xmlLineRules = (XmlElement)xmlPlacementRules.SelectSingleNode("LineRules");

            if (xmlLineRules == null)
                xmlLineRules = AddElement(xmlPlacementRules, "LineRules");

            XmlElement xmlLineRule = AddElement(xmlLineRules, "LineRule");

            SerializePlacementRule(xmlLineRule, (IPlacementRule)linePlacementRule);

            AddElement(xmlLineRule, "DividedRoads", linePlacementRule.DividedRoads.ToString());
            AddElement(xmlLineRule, "JoinFeatures", linePlacementRule.JoinFeatures.ToString());
            AddElement(xmlLineRule, "OverhangAmount", linePlacementRule.OverhangAmount.ToString());
            AddElement(xmlLineRule, "PlaceAbove", linePlacementRule.PlaceAbove.ToString());
            AddElement(xmlLineRule, "PlaceBelow", linePlacementRule.PlaceBelow.ToString());
            AddElement(xmlLineRule, "PlaceMiddle", linePlacementRule.PlaceMiddle.ToString());
            AddElement(xmlLineRule, "PlaceVsplit", linePlacementRule.PlaceVerticalSplit.ToString());
            AddElement(xmlLineRule, "SpaceBetweenLabelInstances", linePlacementRule.SpaceBetweenLabelInstances.ToString());
            AddElement(xmlLineRule, "SpaceBetweenLabelInstancesUnitsHint", linePlacementRule.SpaceBetweenLabelInstancesUnitHint.ToString());
            AddElement(xmlLineRule, "SpaceBetweenWords", linePlacementRule.SpaceBetweenWords.ToString());
            AddElement(xmlLineRule, "SpaceBetweenWordsUnitsHint", linePlacementRule.SpaceBetweenWordsUnitHint.ToString());
            // The LabelAnchor property is stored under the element name LinePosition, which
            // DeserializeLinePlacementRule reads with Enum.Parse as a LineLabelAnchor name.
            AddElement(xmlLineRule, "LinePosition", linePlacementRule.LabelAnchor.ToString());
            AddElement(xmlLineRule, "MinOffset", linePlacementRule.MinOffset.ToString());
            AddElement(xmlLineRule, "MaxOffset", linePlacementRule.MaxOffset.ToString());
            AddElement(xmlLineRule, "OffsetUnitHint", linePlacementRule.OffsetUnitHint.ToString());
        }

        private void SerializeAreaPlacementRule(XmlElement xmlPlacementRules, IAreaPlacementRule areaPlacementRule)
        {
            // Groups area rules under one AreaRules element, created by the first area rule in the
            // same way as PointRules.
            XmlElement xmlAreaRules = (XmlElement)xmlPlacementRules.SelectSingleNode("AreaRules");

            if (xmlAreaRules == null)
                xmlAreaRules = AddElement(xmlPlacementRules, "AreaRules");

            XmlElement xmlAreaRule = AddElement(xmlAreaRules, "AreaRule");

            SerializePlacementRule(xmlAreaRule, (IPlacementRule)areaPlacementRule);

            AddElement(xmlAreaRule, "PlaceAlongBoundary", areaPlacementRule.PlaceAlongBoundary.ToString());
            AddElement(xmlAreaRule, "PlaceAtDominantAngle", areaPlacementRule.PlaceAtDominantAngle.ToString());
            AddElement(xmlAreaRule, "PlaceInside", areaPlacementRule.PlaceInside.ToString());
            AddElement(xmlAreaRule, "PlaceOutside", areaPlacementRule.PlaceOutside.ToString());
            AddElement(xmlAreaRule, "PlacePartiallyOutside", areaPlacementRule.PlacePartiallyOutside.ToString());
        }

        private void SerializePlacementRules(XmlElement xmlRootElement, IPlacementRules placementRules)
        {
            // A rule whose FeatureType is not Point, Line or Area is passed over without error.
            // Rules are grouped by type, so reading them back adds all point rules first, then
            // line rules, then area rules, whatever their original order. Example: rules Line A,
            // Point B, Line C come back as B, A, C.
            try
            {
                XmlElement xmlPlacementRules = AddElement(xmlRootElement, "PlacementRules");

                for (int i = 0; i < placementRules.Count; i++)
                {
                    IPlacementRule placementRule = placementRules.GetByIndex(i);

                    // Shared rules are left out of the output entirely, so Deserialize does not
                    // bring them back.
                    if (!placementRule.Shared)
                    {
                        // Each cast to a type-specific interface follows FeatureType. If a rule's
                        // actual type does not match its FeatureType, the cast throws, and the
                        // catch below reports it with the Serialization code.
                        if (placementRule.FeatureType == FeatureType.Point)
                            SerializePointPlacementRule(xmlPlacementRules, (IPointPlacementRule)placementRule);
                        else if (placementRule.FeatureType == FeatureType.Line)
                            SerializeLinePlacementRule(xmlPlacementRules, (ILinePlacementRule)placementRule);
                        else if (placementRule.FeatureType == FeatureType.Area)
                            SerializeAreaPlacementRule(xmlPlacementRules, (IAreaPlacementRule)placementRule);
                    }
                }
            }
            catch (Exception exc)
            {
                throw new ConfigurationSerializerException(exc.Message, ConfigurationSerializerException.ErrorCode.ErrorCode_Serialization);
            }
        }

        //   Main function to convert a LabelingSetup object into a compressed (ie. Base64 zipped)
        //   string suitable for streaming or saving to a file
        public string Serialize(LabelingSetup labelingSetup)
        {
            // Assigned only on the success path. Every failure leaves by a throw, so the method
            // never returns this initial null.
            string serializedConfiguration = null;

            try
            {
                // A fresh document per call keeps nodes from an earlier call out of the new tree,
                // and every AddElement call below depends on it being set.
                m_xml = new XmlDocument();

                // Create the XML declaration...
                XmlDeclaration xmldecl;
                xmldecl = m_xml.CreateXmlDeclaration("1.0", null, null);
                xmldecl.Encoding = "UTF-16";

                // Create the root element and add it to the document.
                XmlElement xmlRootElement = m_xml.CreateElement("LabelingConfiguration");
                // Layers are written before placement rules, but the reader looks up each section
                // by name, so their order does not matter to Deserialize.
                m_xml.AppendChild(xmlRootElement);

                SerializeLayers(xmlRootElement, labelingSetup.Layers);
                SerializePlacementRules(xmlRootElement, labelingSetup.PlacementRules);

                // StringWriter holds the XML as a .NET string, which CompressString then turns
                // into UTF-16 little-endian bytes.
                StringWriter sw = new StringWriter();
                m_xml.Save(sw);
                string serialization = sw.ToString();
                sw.Close();

                // Example: a 1,000-character XML string becomes 2,000 Unicode bytes and is then
                // gzipped. Base64 yields 4 characters for every 3 bytes of the gzip output, padded
                // to a multiple of 4.
                serializedConfiguration = Convert.ToBase64String(CompressString(serialization));
            }
            catch (ConfigurationSerializerException) // re-throw
            {
                // An exception from the layer or rule writers passes through with its
                // Serialization code. Anything else, such as a save or gzip failure, gets the
                // Compression code below.
                throw;
            }
            catch (Exception exc)
            {
                throw new ConfigurationSerializerException(exc.Message, ConfigurationSerializerException.ErrorCode.ErrorCode_Compression);
            }
            return serializedConfiguration;
        }

        //   Strips away the Base64 encoding from a compressed serialized configuration and unzips
        //   it back to a string.
        private string DecompressString(string serializedConfiguration)
        {
            // Undoes Serialize's last two steps: Base64 to bytes, gunzip, then decode as UTF-16
            // little-endian to match CompressString. Invalid Base64 throws FormatException and
            // corrupt gzip data throws from Read; Deserialize reports both with the Decompression
            // code.
            MemoryStream ms = null;

            GZipStream zipStream = new GZipStream(new MemoryStream(Convert.FromBase64String(serializedConfiguration)),
                CompressionMode.Decompress);

            byte[] dataBuffer = new byte[4096];

            ms = new MemoryStream();

            int bytesRead;

            // Only bytesRead bytes are copied on each pass, because Read can return fewer than
            // 4096, and a return of 0 marks the end of the data. For instance, 10,000 decompressed
            // bytes could arrive as 4096, 4096 and 1808.
            while ((bytesRead = zipStream.Read(dataBuffer, 0, 4096)) != 0)
            {
                ms.Write(dataBuffer, 0, bytesRead);
            }

            zipStream.Flush();
            zipStream.Close();

            return Encoding.Unicode.GetString(ms.ToArray());
        }

        //   Zips the Unicode bytes of the given string.  The Serialize function Base64-encodes
        //   the result.
        private byte[] CompressString(string str)
        {
            // UnicodeEncoding's defaults give little-endian UTF-16, and GetBytes adds no
            // byte-order mark, which is the form Encoding.Unicode.GetString expects in
            // DecompressString.
            UnicodeEncoding unicodeEncoding = new UnicodeEncoding();

            byte[] byteArrayToCompress = unicodeEncoding.GetBytes(str);

            MemoryStream ms = new MemoryStream();

            // Closing zipStream also closes ms, because the stream is built without a leaveOpen
            // argument.
            GZipStream zipStream = new GZipStream(ms, CompressionMode.Compress);

            zipStream.Write(byteArrayToCompress, 0, byteArrayToCompress.Length);
            zipStream.Flush();
            // Close is what writes the gzip trailer into ms, so it must come before ToArray;
            // MemoryStream.ToArray still works after the stream is closed.
            zipStream.Close();

            return ms.ToArray();
        }

        private void WriteToFile(string fileName, string serializedString)
        {
            // Writes the text with StreamWriter's default UTF-8 encoding, creating the file or
            // overwriting an existing one.
            StreamWriter outfile = new StreamWriter(fileName);
            outfile.Write(serializedString);
            outfile.Close();
        }

        //   Private helper function that retrieves the contents of the indicated element
        protected string GetElement(XmlNode parent, string elementName)
        {
            // SelectSingleNode with a bare name matches the first direct child of that name, so a
            // duplicate element is ignored. Null comes back only when no such child exists; an
            // empty element gives "".
            XmlNode child = parent.SelectSingleNode(elementName);

            if (child == null)
                return null;

            return child.InnerText;
        }

        //   Allows specialized symbol file deserialization.  This base class implement
        //   does not do any special encoding of the symbol file name.
        protected virtual string GetSymbolFileElement(XmlNode parent, string elementName)
        {
            // Called for every SymbolFile element, both under FixedSymbol and under each
            // SymbolChoice.
            return GetElement(parent, elementName);
        }

        private void DeserializeLabelClass(XmlNode xmlLabelClass, ILabelClass labelClass)
        {
            // Note: Label Class name (name) is passed in from the caller.

            // If these throw, we probably need to do checks to avoid this, though no harm in
            // letting them be thrown since at this stage, these enums (should!) have been serialized
            // from something that made it into the C# enums early on and thus, we know they exist.

            labelClass.FeatureType = (FeatureType)Enum.Parse(typeof(FeatureType),
                GetElement(xmlLabelClass, "FeatureType"));

            // Plain string fields are assigned as read, so an absent element sets null and an
            // empty one sets "".
            labelClass.LabelingRuleName = GetElement(xmlLabelClass, "PlacementRuleName");
            labelClass.LabelStyle.TextExpression = GetElement(xmlLabelClass, "TextStringExpression");
            labelClass.ShouldLabel = Convert.ToBoolean(GetElement(xmlLabelClass, "ShouldLabel"));
            // Convert.ToInt32 turns an absent element (null) into 0 but throws on an empty string
            // or non-numeric text. DeserializeLayers wraps that exception with the Deserialization
            // code.
            labelClass.Priority = Convert.ToInt32(GetElement(xmlLabelClass, "Priority"));

            labelClass.LabelStyle.FontDef.Name = GetElement(xmlLabelClass, "FontName");
            labelClass.LabelStyle.FontDef.Size = Convert.ToDouble(GetElement(xmlLabelClass, "FontSize"));
            labelClass.LabelStyle.FontDef.Color = Convert.ToInt32(GetElement(xmlLabelClass, "FontColor"));

            string fontStyle = GetElement(xmlLabelClass, "FontStyle");
            if (fontStyle != null)
            {
                // Casting an int to FontStyle does no range check, so any number read is accepted.
                labelClass.LabelStyle.FontDef.Style = (FontStyle)Convert.ToInt32(fontStyle);
            }

            // Start with halo

            XmlNode xmlHalo = xmlLabelClass.SelectSingleNode("Halo");

            // A Halo element turns the halo on. Without one, UseHalo, HaloSize and HaloColor keep
            // whatever the label class already holds.
            if (xmlHalo != null)
            {
                labelClass.LabelStyle.UseHalo = true;
                labelClass.LabelStyle.HaloSize = Convert.ToDouble(GetElement(xmlHalo, "HaloSize"));
                labelClass.LabelStyle.HaloColor = Convert.ToInt32(GetElement(xmlHalo, "HaloColor"));
            }

            // Now symbology...

            XmlNode xmlFixedSymbol = xmlLabelClass.SelectSingleNode("FixedSymbol");

            if (xmlFixedSymbol != null)
            {
                // The fixed symbol's values go into the existing Symbology and FixedDefinition
                // objects rather than into new ones.
                labelClass.LabelStyle.UseSymbology = true;
                labelClass.LabelStyle.Symbology.Type = SymbologyType.Fixed;
                // SizeType holds the SymbologySizing name written by SerializeLabelClass;
                // Enum.Parse also accepts a numeric string.
                labelClass.LabelStyle.Symbology.Sizing = (SymbologySizing)Enum.Parse(typeof(SymbologySizing),
                    GetElement(xmlFixedSymbol, "SizeType"));

                labelClass.LabelStyle.Symbology.Size = Convert.ToDouble(GetElement(xmlFixedSymbol, "Size"));
                labelClass.LabelStyle.Symbology.FixedDefinition.FileName = GetSymbolFileElement(xmlFixedSymbol, "SymbolFile");
                labelClass.LabelStyle.Symbology.FixedDefinition.SymbolNumber = Convert.ToInt32(GetElement(xmlFixedSymbol, "SymbolNumber"));
            }

            // Now multi-symbol choices...
            XmlNode xmlSymbolChoices = xmlLabelClass.SelectSingleNode("SymbolChoices");

            // If both FixedSymbol and SymbolChoices were present, this block runs second and
            // leaves Type as ByExpression, while the fixed values set above stay in
            // FixedDefinition.
            if (xmlSymbolChoices != null)
            {
                // Iterate over the SymbolChoice child nodes and add each to the ByExpression collection...
                XmlNodeList xmlSymbolChoiceList = xmlSymbolChoices.SelectNodes("SymbolChoice");
                // A SymbolChoices element with no SymbolChoice children is ignored and leaves
                // UseSymbology unchanged.
                if (xmlSymbolChoiceList != null && xmlSymbolChoiceList.Count > 0)
                {
                    labelClass.LabelStyle.UseSymbology = true;
                    labelClass.LabelStyle.Symbology.Type = SymbologyType.ByExpression;

                    for (int i = 0; i < xmlSymbolChoiceList.Count; i++)
                    {
                        XmlNode xmlSymbolChoice = xmlSymbolChoiceList.Item(i);

                        // Add takes no arguments and returns the new entry, whose fields are
                        // filled below. Entries are appended after any the collection already
                        // holds.
                        ISymbolByExpression symbolByExpression = labelClass.LabelStyle.Symbology.SymbolsByExpression.Add();

                        symbolByExpression.Expression = GetElement(xmlSymbolChoice, "Expression");

                        symbolByExpression.Symbol.FileName = GetSymbolFileElement(xmlSymbolChoice, "SymbolFile");
                        symbolByExpression.Symbol.SymbolNumber = Convert.ToInt32(GetElement(xmlSymbolChoice, "SymbolNumber"));
                        symbolByExpression.TextColor = Convert.ToInt32(GetElement(xmlSymbolChoice, "FontColor"));
                    }
                }
            }
        }

        private void DeserializeFeatureClass(XmlNode xmlFeatureClass, IFeatureClass featureClass)
        {
            // DefaultFeatureType is optional here: an absent element keeps the current value,
            // while an unknown name makes Enum.Parse throw.
            string defaultFeatureType = GetElement(xmlFeatureClass, "DefaultFeatureType");
            if (defaultFeatureType != null)
                featureClass.DefaultFeatureType = (FeatureType)Enum.Parse(typeof(FeatureType), defaultFeatureType);

            // IsObstacle reads as false when its element is missing, because Convert.ToBoolean
            // returns false for null.
            featureClass.IsObstacle = Convert.ToBoolean(GetElement(xmlFeatureClass, "IsObstacle"));

            XmlNode xmlLabelClasses = xmlFeatureClass.SelectSingleNode("LabelClasses");
            if (xmlLabelClasses != null)
            {
                XmlNodeList xmlLabelClassesList = xmlLabelClasses.SelectNodes("LabelClass");
                if (xmlLabelClassesList != null)
                {
                    for (int i = 0; i < xmlLabelClassesList.Count; i++)
                    {
                        XmlNode xmlLabelClass = xmlLabelClassesList.Item(i);

                        string labelClassName = GetElement(xmlLabelClass, "Name");

                        // Add creates the label class under its saved name before
                        // DeserializeLabelClass fills in the rest.
                        ILabelClass labelClass = featureClass.LabelClasses.Add(labelClassName);

                        DeserializeLabelClass(xmlLabelClass, labelClass);
                    }
                }
            }
        }

        private void DeserializeLayer(XmlNode xmlLayer, ILayer layer)
        {
            // Fills one layer that DeserializeLayers has already created, in this order: feature
            // type settings, fields, the default feature class, then the named feature classes.
            string defaultFeatureType = GetElement(xmlLayer, "DefaultFeatureType");
            if (defaultFeatureType != null)
                layer.DefaultFeatureType = (FeatureType)Enum.Parse(typeof(FeatureType), defaultFeatureType);

            string mixedFeatureType = GetElement(xmlLayer, "MixedFeatureType");
            if (mixedFeatureType != null)
                layer.MixedFeatureType = Convert.ToBoolean(mixedFeatureType);

            // Fields is optional; when it is absent, layer.Fields is left unchanged.
            XmlNode xmlFields = xmlLayer.SelectSingleNode("Fields");

            if (xmlFields != null)
            {
                XmlNodeList xmlFieldList = xmlFields.SelectNodes("Field");

                for (int i = 0; i < xmlFieldList.Count; i++)
                {
                    string fieldName = xmlFieldList.Item(i).InnerText;

                    // Empty names are dropped, so a layer saved with a null field name reads back
                    // with one field fewer.
                    if (fieldName != null && fieldName != "")
                        layer.Fields.Add(fieldName);
                }
            }

            XmlNode xmlDefaultFeatureClass = xmlLayer.SelectSingleNode("DefaultFeatureClass");
            if (xmlDefaultFeatureClass != null)
            {
                // The default feature class already exists on the layer, so its name is set
                // directly. The named feature classes below get their names through
                // FeatureClasses.Add instead.
                layer.DefaultFeatureClass.Name = GetElement(xmlDefaultFeatureClass, "Name");
                DeserializeFeatureClass(xmlDefaultFeatureClass, layer.DefaultFeatureClass);
            }

            XmlNode xmlFeatureClasses = xmlLayer.SelectSingleNode("FeatureClasses");
            if (xmlFeatureClasses != null)
            {
                XmlNodeList xmlFeatureClassList = xmlFeatureClasses.SelectNodes("FeatureClass");

                if (xmlFeatureClassList != null)
                {
                    for (int i = 0; i < xmlFeatureClassList.Count; i++)
                    {
                        XmlNode xmlFeatureClass = xmlFeatureClassList.Item(i);

                        string featureClassName = GetElement(xmlFeatureClass, "Name");

                        // Each feature class is created under the element's Name; an absent Name
                        // passes null to Add.
                        IFeatureClass featureClass = layer.FeatureClasses.Add(featureClassName);

                        DeserializeFeatureClass(xmlFeatureClass, featureClass);
                    }
                }
            }
        }

        private void DeserializeLayers(XmlNodeList xmlLayerDefinitions, ILayers layers)
        {
            // Each LayerDefinition creates a new layer through layers.Add, so layers are appended
            // to whatever labelingSetup already holds. The first failure, such as a missing enum
            // element, is wrapped with the Deserialization code and stops the loop, leaving the
            // earlier layers in place.
            try
            {
                for (int i = 0; i < xmlLayerDefinitions.Count; i++)
                {
                    XmlNode xmlLayerDefinition = xmlLayerDefinitions.Item(i);

                    string layerName = GetElement(xmlLayerDefinition, "Name");

                    ILayer layer = layers.Add(layerName);

                    DeserializeLayer(xmlLayerDefinition, layer);
                }
            }
            catch (Exception exc)
            {
                throw new ConfigurationSerializerException(exc.Message, ConfigurationSerializerException.ErrorCode.ErrorCode_Deserialization);
            }
        }

        private void DeserializePlacementRule(XmlNode xmlPlacementRule, IPlacementRule placementRule)
        {
            // These reads can go in any order, except that OverlineAllowed must be read before the
            // check below that uses it.
            placementRule.LeaderLabel = Convert.ToBoolean(GetElement(xmlPlacementRule, "LeaderLabel"));
            placementRule.ForceLabel = Convert.ToBoolean(GetElement(xmlPlacementRule, "ForceLabel"));
            placementRule.LeaderWidth = Convert.ToDouble(GetElement(xmlPlacementRule, "LeaderWidth"));
            placementRule.ArrowStyle = Convert.ToInt32(GetElement(xmlPlacementRule, "ArrowStyle"));
            placementRule.NumberOfFontReductions = Convert.ToInt32(GetElement(xmlPlacementRule, "NumFontReductions"));
            placementRule.NumberOfStackedLines = Convert.ToInt32(GetElement(xmlPlacementRule, "NumStackLines"));
            placementRule.OverlineAllowed = Convert.ToBoolean(GetElement(xmlPlacementRule, "OverlineAllowed"));

            if (placementRule.OverlineAllowed)
            {
                XmlNode xmlOverlineFeatureClasses = xmlPlacementRule.SelectSingleNode("OverlineFeatureClasses");

                if (xmlOverlineFeatureClasses != null)
                {
                    XmlNodeList xmlOverlineFeatureClassList = xmlOverlineFeatureClasses.SelectNodes("OverlineFeatureClass");

                    // Clear runs only when an OverlineFeatureClasses element is present, so a rule
                    // that allows overlines but has no saved list keeps any entries it already
                    // had.
                    placementRule.OverlineFeatureClasses.Clear();

                    for (int i = 0; i < xmlOverlineFeatureClassList.Count; i++)
                    {
                        XmlNode xmlOverlineFeatureClass = xmlOverlineFeatureClassList.Item(i);

                        string layerName = GetElement(xmlOverlineFeatureClass, "LayerName");
                        string featureClassName = GetElement(xmlOverlineFeatureClass, "FeatureClassName");

                        placementRule.OverlineFeatureClasses.Add(layerName, featureClassName);
                    }
                }
            }
            // An absent MultilineJustification element makes Enum.Parse throw, which stops reading
            // of the remaining placement rules.
            placementRule.MultilineJustification = (Justification)Enum.Parse(typeof(Justification),
                GetElement(xmlPlacementRule, "MultilineJustification"));
            placementRule.Description = GetElement(xmlPlacementRule, "Description");
        }

        private void DeserializePointPlacementRule(XmlNode xmlPointPlacementRule, IPointPlacementRule pointPlacementRule)
        {
            // Positions is copied as text, with no parsing.
            pointPlacementRule.Positions = GetElement(xmlPointPlacementRule, "Positions");
            pointPlacementRule.MinOffset = Convert.ToDouble(GetElement(xmlPointPlacementRule, "MinOffset"));
            pointPlacementRule.MaxOffset = Convert.ToDouble(GetElement(xmlPointPlacementRule, "MaxOffset"));
            pointPlacementRule.OffsetUnitHint = Convert.ToInt32(GetElement(xmlPointPlacementRule, "OffsetUnitHint"));
        }

        private void DeserializePointPlacementRules(XmlNodeList xmlPointRulesList, IPlacementRules placementRules)
        {
            // Reads the FeatureType stored in each rule element rather than assuming Point. It
            // then creates the rule through Add with false as the third argument. The cast below
            // requires Add to return an object that implements IPointPlacementRule.
            for (int i = 0; i < xmlPointRulesList.Count; i++)
            {
                XmlNode xmlPointPlacementRule = xmlPointRulesList.Item(i);

                string ruleName = GetElement(xmlPointPlacementRule, "Name");
                // FeatureType is parsed here because Add needs it to create the rule;
                // DeserializePlacementRule does not read it again.
                FeatureType featureType = (FeatureType)Enum.Parse(typeof(FeatureType),
                        GetElement(xmlPointPlacementRule, "FeatureType"));

                // New rules are added after any already in placementRules.
                // DeserializePlacementRule fills the common fields before the point-specific
                // reader fills the rest.
                IPlacementRule placementRule = placementRules.Add(ruleName, featureType, false);

                DeserializePlacementRule(xmlPointPlacementRule, placementRule);
                DeserializePointPlacementRule(xmlPointPlacementRule, (IPointPlacementRule)placementRule);
            }
        }

        private void DeserializeLinePlacementRule(XmlNode xmlLinePlacementRule, ILinePlacementRule linePlacementRule)
        {
            linePlacementRule.DividedRoads = Convert.ToBoolean(GetElement(xmlLinePlacementRule, "DividedRoads"));
            linePlacementRule.JoinFeatures = Convert.ToBoolean(GetElement(xmlLinePlacementRule, "JoinFeatures"));
            linePlacementRule.OverhangAmount = Convert.ToDouble(GetElement(xmlLinePlacementRule, "OverhangAmount"));
            linePlacementRule.PlaceAbove = Convert.ToBoolean(GetElement(xmlLinePlacementRule, "PlaceAbove"));
            linePlacementRule.PlaceBelow = Convert.ToBoolean(GetElement(xmlLinePlacementRule, "PlaceBelow"));
            linePlacementRule.PlaceMiddle = Convert.ToBoolean(GetElement(xmlLinePlacementRule, "PlaceMiddle"));
            linePlacementRule.PlaceVerticalSplit = Convert.ToBoolean(GetElement(xmlLinePlacementRule, "PlaceVsplit"));
            linePlacementRule.SpaceBetweenLabelInstances = Convert.ToDouble(GetElement(xmlLinePlacementRule, "SpaceBetweenLabelInstances"));
            linePlacementRule.SpaceBetweenLabelInstancesUnitHint = Convert.ToInt32(GetElement(xmlLinePlacementRule, "SpaceBetweenLabelInstancesUnitsHint"));
            linePlacementRule.SpaceBetweenWords = Convert.ToDouble(GetElement(xmlLinePlacementRule, "SpaceBetweenWords"));
            linePlacementRule.SpaceBetweenWordsUnitHint = Convert.ToInt32(GetElement(xmlLinePlacementRule, "SpaceBetweenWordsUnitsHint"));
            linePlacementRule.LabelAnchor = (LineLabelAnchor)Enum.Parse(typeof(LineLabelAnchor),
                GetElement(xmlLinePlacementRule, "LinePosition"));
            linePlacementRule.MinOffset = Convert.ToDouble(GetElement(xmlLinePlacementRule, "MinOffset"));
            linePlacementRule.MaxOffset = Convert.ToDouble(GetElement(xmlLinePlacementRule, "MaxOffset"));
            linePlacementRule.OffsetUnitHint = Convert.ToInt32(GetElement(xmlLinePlacementRule, "OffsetUnitHint"));
        }

        private void DeserializeLinePlacementRules(XmlNodeList xmlLineRulesList, IPlacementRules placementRules)
        {
            // Follows the same steps as the point rule loop: name and FeatureType from the
            // element, Add, then the common reader and the line-specific reader.
            for (int i = 0; i < xmlLineRulesList.Count; i++)
            {
                XmlNode xmlLinePlacementRule = xmlLineRulesList.Item(i);

                string ruleName = GetElement(xmlLinePlacementRule, "Name");

                FeatureType featureType = (FeatureType)Enum.Parse(typeof(FeatureType),
                    GetElement(xmlLinePlacementRule, "FeatureType"));

                IPlacementRule placementRule = placementRules.Add(ruleName, featureType, false);

                DeserializePlacementRule(xmlLinePlacementRule, placementRule);
                DeserializeLinePlacementRule(xmlLinePlacementRule, (ILinePlacementRule)placementRule);
            }
        }

        private void DeserializeAreaPlacementRule(XmlNode xmlAreaPlacementRule, IAreaPlacementRule areaPlacementRule)
        {
            areaPlacementRule.PlaceAlongBoundary = Convert.ToBoolean(GetElement(xmlAreaPlacementRule, "PlaceAlongBoundary"));
            areaPlacementRule.PlaceAtDominantAngle = Convert.ToBoolean(GetElement(xmlAreaPlacementRule, "PlaceAtDominantAngle"));
            areaPlacementRule.PlaceInside = Convert.ToBoolean(GetElement(xmlAreaPlacementRule, "PlaceInside"));
            areaPlacementRule.PlaceOutside = Convert.ToBoolean(GetElement(xmlAreaPlacementRule, "PlaceOutside"));
            areaPlacementRule.PlacePartiallyOutside = Convert.ToBoolean(GetElement(xmlAreaPlacementRule, "PlacePartiallyOutside"));
        }

        private void DeserializeAreaPlacementRules(XmlNodeList xmlAreaRulesList, IPlacementRules placementRules)
        {
            // Follows the same steps as the point rule loop, ending with the area-specific reader.
            for (int i = 0; i < xmlAreaRulesList.Count; i++)
            {
                XmlNode xmlAreaPlacementRule = xmlAreaRulesList.Item(i);

                string ruleName = GetElement(xmlAreaPlacementRule, "Name");
                FeatureType featureType = (FeatureType)Enum.Parse(typeof(FeatureType),
                        GetElement(xmlAreaPlacementRule, "FeatureType"));

                IPlacementRule placementRule = placementRules.Add(ruleName, featureType, false);

                DeserializePlacementRule(xmlAreaPlacementRule, placementRule);
                DeserializeAreaPlacementRule(xmlAreaPlacementRule, (IAreaPlacementRule)placementRule);
            }
        }

        private void DeserializePlacementRules(XmlNode xmlPlacementRules, IPlacementRules placementRules)
        {
            try
            {
                // The three groups are always read in the order point, line, area, and an absent
                // group is skipped. A failure in any rule stops the rest and is wrapped with the
                // Deserialization code.
                XmlNode xmlPointRules = xmlPlacementRules.SelectSingleNode("PointRules");
                if (xmlPointRules != null)
                {
                    XmlNodeList xmlPointRulesList = xmlPointRules.SelectNodes("PointRule");
                    if (xmlPointRulesList != null)
                    {
                        DeserializePointPlacementRules(xmlPointRulesList, placementRules);
                    }
                }

                XmlNode xmlLineRules = xmlPlacementRules.SelectSingleNode("LineRules");
                if (xmlLineRules != null)
                {
                    XmlNodeList xmlLineRulesList = xmlLineRules.SelectNodes("LineRule");
                    if (xmlLineRulesList != null)
                    {
                        DeserializeLinePlacementRules(xmlLineRulesList, placementRules);
                    }
                }

                XmlNode xmlAreaRules = xmlPlacementRules.SelectSingleNode("AreaRules");
                if (xmlAreaRules != null)
                {
                    XmlNodeList xmlAreaRulesList = xmlAreaRules.SelectNodes("AreaRule");
                    if (xmlAreaRulesList != null)
                    {
                        DeserializeAreaPlacementRules(xmlAreaRulesList, placementRules);
                    }
                }
            }
            catch (Exception exc)
            {
                throw new ConfigurationSerializerException(exc.Message, ConfigurationSerializerException.ErrorCode.ErrorCode_Deserialization);
            }
        }

        //   Main function to take a compressed (ie. Base64 zipped) serialized configuration string
        //   and parse it into a LabelingSetup object.
        public void Deserialize(string compressedSerializationString, LabelingSetup labelingSetup)
        {
            try
            {
                // A new document per call drops any tree left by an earlier Serialize or
                // Deserialize.
                m_xml = new XmlDocument();
                // With no resolver, the document does not fetch external resources, such as DTDs
                // or entities, that the loaded text refers to.
                m_xml.XmlResolver = null;

                string serializedConfiguration = DecompressString(compressedSerializationString);

                // LoadXml parses the decompressed string. Malformed XML throws XmlException, which
                // the outer catch reports with the Decompression code.
                m_xml.LoadXml(serializedConfiguration);

                XmlNode xmlRootElement = m_xml.SelectSingleNode("LabelingConfiguration");

                // A missing root element makes the call return without error and without touching
                // labelingSetup. An absent LayerDefinitions or PlacementRules section is likewise
                // skipped.
                if (xmlRootElement != null)
                {
                    XmlNode xmlLayerDefinitions = xmlRootElement.SelectSingleNode("LayerDefinitions");
                    if (xmlLayerDefinitions != null)
                    {
                        XmlNodeList xmlLayerDefinitionsList = xmlLayerDefinitions.SelectNodes("LayerDefinition");

                        if (xmlLayerDefinitionsList != null)
                        {
                            // Layers are read before placement rules. Nothing here clears
                            // labelingSetup first, so both sections add to its existing contents.
                            DeserializeLayers(xmlLayerDefinitionsList, labelingSetup.Layers);
                        }
                    }

                    XmlNode xmlPlacementRules = xmlRootElement.SelectSingleNode("PlacementRules");
                    if (xmlPlacementRules != null)
                    {
                        DeserializePlacementRules(xmlPlacementRules, labelingSetup.PlacementRules);
                    }
                }
            }
            catch (ConfigurationSerializerException) // rethrow
            {
                // Errors already wrapped by DeserializeLayers or DeserializePlacementRules keep
                // their Deserialization code.
                throw;
            }
            catch (Exception exc)
            {
                throw new ConfigurationSerializerException(exc.Message, ConfigurationSerializerException.ErrorCode.ErrorCode_Decompression);
            }
        }
    }
}
