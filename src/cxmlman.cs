/*
 * Static helpers over System.Xml that read the attributes of XPath matches, load a file and select
 * nodes, delete the matching nodes from a file, and create an indented XmlTextWriter. No state is
 * shared: each file method loads its own XmlDocument. Every method swallows exceptions, so failure
 * shows only as an empty collection, a null result, an unchanged file or a closed writer.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace dorledor
{
    public class cxmlman
    {
        public cxmlman()
        {
        }

        /// <summary>
        /// Merges the attributes of every matched node into one collection. Because
        /// NameValueCollection.Add appends, the same attribute name on two nodes gives one key with
        /// both values, comma-joined by Get. A null document or an invalid XPath yields an empty
        /// collection.
        /// </summary>
        public static NameValueCollection  AttributeNamesValues_OfNodeByXPathInXMLDocument_Get(string sXPathToQueriedNode_WithQuery, System.Xml.XmlDocument xdXMLDocument)
        {
            System.Collections.Specialized.NameValueCollection nvcAttributesNamesValues
                = new System.Collections.Specialized.NameValueCollection();
            try
            {
                if (xdXMLDocument != null)
                {
                    System.Xml.XmlNodeList nlNodes = xdXMLDocument.SelectNodes(sXPathToQueriedNode_WithQuery);
                    for (int icounter = 0; icounter < nlNodes.Count; icounter++)
                    {
                        // Any exception ends the scan, and the attributes already added are still
                        // returned.
                        foreach (System.Xml.XmlAttribute xAtt in nlNodes[icounter].Attributes)
                        {
                            nvcAttributesNamesValues.Add(xAtt.Name, xAtt.Value);
                        }
                    }
                }
            }
            catch
            {
            }

            return nvcAttributesNamesValues;
        }

        /// <summary>
        /// Returns null when the file is missing or loading or selection fails. Otherwise it
        /// returns a list tied to a freshly loaded document, which may be empty.
        /// </summary>
        public static XmlNodeList  XmlNodeList_NodesByXPathInFile(string sXPathNodeDetails,string sFileName)
        {
            XmlDocument xdXMLDocument = null;
            XmlNodeList nlXmlNodeList = null;
            try
            {
                if (System.IO.File.Exists(sFileName))
                {
                    xdXMLDocument = new XmlDocument();
                    xdXMLDocument.Load(sFileName);
                    nlXmlNodeList = xdXMLDocument.SelectNodes(sXPathNodeDetails);
                }

            }
            catch 
            {

            }
            return nlXmlNodeList;

        }



        public static void   XML_NodesByXPathInFile_Delete(string sXPathNodeDetails,string sFileName)
        {
            
            try
            {
                if (System.IO.File.Exists(sFileName))
                {
                    XmlDocument xdXMLDocument = new XmlDocument();
                    xdXMLDocument.Load(sFileName);

                    XmlNodeList nlXmlNodeList = xdXMLDocument.SelectNodes(sXPathNodeDetails);
                    for (int i = 0; i < nlXmlNodeList.Count; i++)
                    {
                        // Each match is detached from its own parent, so matches under different
                        // parents are all removed.
                        nlXmlNodeList[i].ParentNode.RemoveChild(nlXmlNodeList[i]);
                    }
                    // Saving is reached only after every removal succeeds, so any exception leaves
                    // the file as it was.
                    xdXMLDocument.Save(sFileName);

                }

            }
            catch
            {

            }

        }

        /// <summary>
        /// Without an encoding the writer uses UTF-8. If bCloseTextWriter is true, the returned
        /// writer is already closed. On any exception it is also closed, so only a run that
        /// succeeds with bCloseTextWriter false returns a writer that can still be written to.
        /// </summary>
        public static XmlTextWriter  XmlTextWriter_Create(string sFileName,
                                    Encoding tEncoding,
                                    bool bWriteStartDocument,
                                    string sFirstNodeName,
                                    bool bCloseTextWriter)
        {
            System.Xml.XmlTextWriter xw = null;

            try
            {
                if (tEncoding == null)
                {
                    xw = new System.Xml.XmlTextWriter(sFileName, System.Text.Encoding.UTF8);
                }
                else
                {
                    xw = new System.Xml.XmlTextWriter(sFileName, tEncoding);
                }

                xw.Formatting = System.Xml.Formatting.Indented;
                if ( bWriteStartDocument ==true )
                    xw.WriteStartDocument();
                if (sFirstNodeName.Trim() != "")
                {
                    xw.WriteStartElement(sFirstNodeName);
                    // WriteFullEndElement produces an explicit closing tag, as in <root></root>,
                    // rather than <root/>.
                    xw.WriteFullEndElement();
                }
            }
            catch
            {
                if (xw != null)
                    xw.Close();
            }
            finally
            {
                if (bCloseTextWriter == true && xw != null)
                    xw.Close();
            }
            return xw;
   


        }


    }
}
