/*
 * Holds a signed-document envelope: a root Document with a FHIRDocument element that carries the
 * Base64 JSON text, plus a FHIRDocumentSign sibling once signed. SignatureDocumentFacade sets the
 * data, takes the SHA-256 digest of #FHIRDocument, then attaches the server's signed XML. The sign
 * sits outside FHIRDocument, so adding it leaves the digested element unchanged. The public
 * constructor loads existing XML for reading DocumentData or writing out.
 */
using NLog;
using RemoteSignature.Extensions;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using RemoteSignatureXml;

namespace RemoteSignature
{
    public class DocumentXml
    {
        private const string DocumentId = "FHIRDocument";

        public SignStatus SignStatus { get; internal set; }
        private XmlDocument _doc;
        private readonly XNamespace _xsi = "http://www.w3.org/2001/XMLSchema-instance";

        internal DocumentXml()
        {
            _doc = CreateXDocument();
        }

        public DocumentXml(string xml)
        {
            _doc = new XmlDocument();
            _doc.PreserveWhitespace = true;
            _doc.LoadXml(xml);
        }


        private XmlDocument CreateXDocument()
        {
            // Unlike the prescription and dispensing forms, the root has no id or schema
            // attributes. The empty string content keeps FHIRDocument written with a start and an
            // end tag.
            XDocument xDocument = new XDocument(
                new XElement("Document",
                    new XElement(DocumentId,
                        new XAttribute("id", DocumentId),
                        "")
                )
            );

            var document = new XmlDocument();
            document.PreserveWhitespace = true;
            // Reloading the unformatted string keeps indentation text nodes out of the tree that
            // gets digested.
            document.LoadXml(xDocument.ToString(SaveOptions.DisableFormatting));

            return document;
        }

        internal void SetDocumentData(string documentData)
        {
            // The path must exist; otherwise XmlSchemaException is thrown rather than the data
            // being dropped.
            XmlNode documentDocument = _doc.SelectSingleNode("/Document/FHIRDocument");

            if (documentDocument == null)
            {
                throw new XmlSchemaException("ベースとなるXMLが不正です。");
            }

            // Replaces any existing text, so a second call overwrites the earlier data.
            documentDocument.InnerText = documentData;
        }

        public string DocumentData
        {
            get
            {
                // Null when FHIRDocument is missing; otherwise the stored Base64 is decoded back
                // to text.
                string strData = _doc.SelectSingleNode("/Document/FHIRDocument")?.InnerText;

                if (strData == null)
                {
                    return null;
                }

                return Base64StringConvert.Base64ToUtf(strData);
            }
        }

        internal string GetDocumentDigestValue()
        {
            var reference = new RSReference(_doc, $"#{DocumentId}");
            // The URI names SHA-256, and the digest of the FHIRDocument element is returned as
            // Base64.
            return reference.GetDigestValueAsBase64("http://www.w3.org/2001/04/xmlenc#sha256");
        }

        internal void SetDocumentSign(string signedXml)
        {
            var document = _doc.SelectSingleNode("/Document");

            // A previous FHIRDocumentSign is removed, so re-signing leaves only one.
            XmlNode sign = document.SelectSingleNode("FHIRDocumentSign");

            if (sign != null)
            {
                sign.ParentNode.RemoveChild(sign);
            }

            var signDocument = new XmlDocument();
            signDocument.PreserveWhitespace = true;
            signDocument.LoadXml(signedXml);

            sign = _doc.CreateElement("FHIRDocumentSign");
            document.AppendChild(sign);

            sign.AppendChild(_doc.ImportNode(signDocument.DocumentElement, true));
        }

        public string ToXml()
        {
            return _doc.ToXml();
        }

        public void WriteTo(string path, bool force = false)
        {
            _doc.WriteTo(path, force);
        }
        public void WriteTo(Stream stream)
        {
            _doc.WriteToWithNoBom(stream);
        }


    }
}
