/*
 * Creates the named file when it is missing, lists what the XPath matches in it and prints the
 * matched nodes' attributes. It then deletes the matches and prints the rewritten file, and
 * deleting comes last so that the earlier reads see the original content.
 */
using System;
using System.IO;
using System.Xml;
using dorledor;

class Program
{
    static void Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.WriteLine("usage: example FILE XPATH");
            return;
        }
        string sFileName = args[0], sXPath = args[1];
        if (!File.Exists(sFileName))
        {
            XmlTextWriter xw = cxmlman.XmlTextWriter_Create(sFileName, null, true, "root", true);
            Console.WriteLine("XmlTextWriter_Create: " + sFileName + " started, writer " + xw.WriteState);
        }

        XmlNodeList nl = cxmlman.XmlNodeList_NodesByXPathInFile(sXPath, sFileName);
        Console.WriteLine("XmlNodeList_NodesByXPathInFile: " + (nl == null ? "null" : nl.Count + " node(s)"));

        // With no match or an unreadable file this stays null; the tests expect an empty
        // collection back for a null document, so nothing is listed below.
        XmlDocument xd = nl != null && nl.Count > 0 ? nl[0].OwnerDocument : null;
        var nvc = cxmlman.AttributeNamesValues_OfNodeByXPathInXMLDocument_Get(sXPath, xd);
        Console.WriteLine("AttributeNamesValues_OfNodeByXPathInXMLDocument_Get: " + nvc.Count + " name(s)");
        foreach (string sName in nvc)
            Console.WriteLine("  " + sName + " = " + nvc[sName]);

        cxmlman.XML_NodesByXPathInFile_Delete(sXPath, sFileName);
        Console.WriteLine("XML_NodesByXPathInFile_Delete: the file now reads");
        Console.WriteLine(File.ReadAllText(sFileName));
    }
}
