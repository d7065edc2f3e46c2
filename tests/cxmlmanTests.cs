/*
 * Checks cxmlman against small XML strings written to temporary files: attribute gathering, node
 * lookup and deletion in files, and the header a new writer produces. Results are read back
 * through XmlDocument or as raw text or bytes.
 */
using System.IO;
using System.Text;
using System.Xml;
using dorledor;
using Xunit;

public class cxmlmanTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own randomly named folder
    /// under the temp path.
    /// </summary>
    readonly string sFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    string File_Write(string sXml)
    {
        string sFileName = Path.Combine(sFolder, Path.GetRandomFileName() + ".xml");
        File.WriteAllText(sFileName, sXml);
        return sFileName;
    }

    /// <summary>
    /// Reloading and taking OuterXml drops the original formatting, so comparisons use a compact
    /// form where an empty element prints as &lt;b /&gt;.
    /// </summary>
    static string File_Read(string sFileName)
    {
        XmlDocument xd = new XmlDocument();
        xd.Load(sFileName);
        return xd.OuterXml;
    }

    [Fact]
    public void AttributesOfAllMatchedNodes_AreGathered()
    {
        XmlDocument xd = new XmlDocument();
        xd.LoadXml("<r><a x='1' y='2'/><a x='3'/><b x='4'/></r>");
        var nvc = cxmlman.AttributeNamesValues_OfNodeByXPathInXMLDocument_Get("//a", xd);
        // Both a elements contribute x, giving 1 and 3 in document order; b's x is left out
        // because //a does not match b.
        Assert.Equal(new[] { "1", "3" }, nvc.GetValues("x"));
        Assert.Equal("2", nvc["y"]);
    }

    [Fact]
    public void Attributes_NullDocumentOrBadXPath_GiveEmpty()
    {
        XmlDocument xd = new XmlDocument();
        xd.LoadXml("<r><a x='1'/></r>");
        Assert.Empty(cxmlman.AttributeNamesValues_OfNodeByXPathInXMLDocument_Get("//a", null));
        // The unclosed predicate makes the XPath invalid, and an empty collection is expected
        // rather than an exception.
        Assert.Empty(cxmlman.AttributeNamesValues_OfNodeByXPathInXMLDocument_Get("//a[", xd));
    }

    [Fact]
    public void NodesInFile_AreListed()
    {
        XmlNodeList nl = cxmlman.XmlNodeList_NodesByXPathInFile("/r/a", File_Write("<r><a n='1'/><b/><a n='2'/></r>"));
        Assert.Equal(2, nl.Count);
        Assert.Equal("2", nl[1].Attributes["n"].Value);
    }

    [Fact]
    public void NodesInMissingOrMalformedFile_AreNull()
    {
        Assert.Null(cxmlman.XmlNodeList_NodesByXPathInFile("//a", Path.Combine(sFolder, "missing.xml")));
        // The inner a is never closed, so loading fails and null is expected, as for the missing
        // file.
        Assert.Null(cxmlman.XmlNodeList_NodesByXPathInFile("//a", File_Write("<r><a></r>")));
    }

    [Fact]
    public void NodesInFile_AreDeletedAndSaved_NestedMatchesLeaveOuterRemoval()
    {
        // The inner a goes away with the outer one, so only b remains.
        string sFileName = File_Write("<r><a><a/></a><b/><a/></r>");
        cxmlman.XML_NodesByXPathInFile_Delete("//a", sFileName);
        Assert.Equal("<r><b /></r>", File_Read(sFileName));
    }

    [Fact]
    public void Delete_MissingFile_CreatesNothing()
    {
        string sMissing = Path.Combine(sFolder, "missing.xml");
        cxmlman.XML_NodesByXPathInFile_Delete("//a", sMissing);
        Assert.False(File.Exists(sMissing));
    }

    [Fact]
    public void Writer_StartsFile()
    {
        string sFileName = Path.Combine(sFolder, "new.xml");
        // With false as the last argument the writer is expected to stay open, so the test closes
        // it, which ends the root element; carriage returns are stripped so line endings don't
        // matter.
        XmlTextWriter xw = cxmlman.XmlTextWriter_Create(sFileName, Encoding.ASCII, true, "root", false);
        Assert.NotEqual(WriteState.Closed, xw.WriteState);
        xw.Close();
        Assert.Equal("<?xml version=\"1.0\" encoding=\"us-ascii\"?>\n<root>\n</root>", File.ReadAllText(sFileName).Replace("\r", ""));
    }

    [Fact]
    public void Writer_EncodingNameAndClose_Branches()
    {
        string sFileName = Path.Combine(sFolder, "utf8.xml");
        XmlTextWriter xw = cxmlman.XmlTextWriter_Create(sFileName, null, true, " ", true);
        Assert.Equal(WriteState.Closed, xw.WriteState);
        byte[] ab = File.ReadAllBytes(sFileName);
        Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, new[] { ab[0], ab[1], ab[2] });
        Assert.Equal("<?xml version=\"1.0\" encoding=\"utf-8\"?>", Encoding.UTF8.GetString(ab, 3, ab.Length - 3));

        Assert.Equal(WriteState.Closed, cxmlman.XmlTextWriter_Create(Path.Combine(sFolder, "null.xml"), null, false, null, false).WriteState);
    }
}
