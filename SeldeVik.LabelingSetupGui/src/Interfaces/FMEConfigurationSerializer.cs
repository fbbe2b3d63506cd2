using System;
using System.Xml;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
  //This class adds, on top of the configuration serializer, constraints for serializing FME symbol files
  class FMEConfigurationSerializer : ConfigurationSerializer
  {
    private string m_fmeHomeAbsolutePath;
    private string m_fmeHomeToken = "$(FME_HOME)";


    public FMEConfigurationSerializer(string fmeHomeAbsolutePath)
    {
      // The trailing backslash makes the prefix test in GetRelativePath stop at a folder boundary:
      // "C:\FME" becomes "C:\FME\".
      m_fmeHomeAbsolutePath = fmeHomeAbsolutePath;
      //if the path doesn't contain a trailing slash, then add it.
      if (m_fmeHomeAbsolutePath.LastIndexOf("\\") != m_fmeHomeAbsolutePath.Length - 1)
      {
        m_fmeHomeAbsolutePath += "\\";
      }
    }

    protected override XmlElement AddSymbolFileElement(XmlElement parent, string elementName, string elementContent)
    {
      // An empty result means the file lies outside the home folder, so the absolute path is kept.
      string relativePath = GetRelativePath(elementContent, m_fmeHomeAbsolutePath, m_fmeHomeToken);
      if (relativePath != "")
      {
        //if the path is in FME_HOME, then store the relative path with the FME_HOME token instead of the
        //the absolute path.
        return AddElement(parent, elementName, relativePath);
      }
      else
      {
        return AddElement(parent, elementName, elementContent);
      }
    }

    protected override string GetSymbolFileElement(XmlNode parent, string elementName)
    {
      string relativePath = GetElement(parent, elementName);
      return GetAbsolutePath(relativePath, m_fmeHomeAbsolutePath, m_fmeHomeToken);
    }

    //relative path, where the path contains the FME_HOME token in the relative path.
    //e.g., relativePath = $(FME_HOME)\foo.sym
    private string GetAbsolutePath(string relativePath, string absolutePathToFMEHome, string fmeHomeToken)
    {
      // Compared lower-cased, so token and path match regardless of case.
      int tokenIndex = relativePath.ToLower().IndexOf(fmeHomeToken.ToLower());
      //see if the token shows up at the beginning.
      if (tokenIndex == 0) //if so, then replace it with the absolute path
      {
        // +1 skips the separator after the token: "$(FME_HOME)\foo.sym" yields "foo.sym", appended
        // to the home path.
        int indexSymbolName = tokenIndex + fmeHomeToken.Length + 1;
        if (indexSymbolName < relativePath.Length)
        {
          string symbolName = relativePath.Substring(indexSymbolName);
          return absolutePathToFMEHome + symbolName;
        }
      }
      return relativePath;
    }

    private string GetRelativePath(string absolutePathToFile, string absolutePathToFMEHome, string fmeHomeToken)
    {
      if (absolutePathToFile.ToLower().IndexOf(absolutePathToFMEHome.ToLower()) == 0)
      {
        // A file at the home folder itself leaves an empty name and is stored absolute.
        string symbolName = absolutePathToFile.Substring(absolutePathToFMEHome.Length);
        if (symbolName != "")
        {
          return fmeHomeToken + "\\" + symbolName;
        }
      }
      return "";
    }
  }
}
