/*
 * Holds a dispensing record as an XmlDocument under a root Document. Its Dispensing element wraps
 * an optional ReferencePrescription and the Base64 DispensingDocument text.
 * SignatureDispensingFacade builds it through the internal constructor and setters in this order:
 * prescription reference, then data, then the digest of the whole #Dispensing element, then the
 * returned signature as a DispensingSign child of the root. DispensingSign lies outside
 * Dispensing, so attaching it leaves the digested element unchanged, while a later change to the
 * reference or data would no longer match the signed digest. The public constructor loads existing
 * XML for reading or writing out.
 */
using NLog;
using RemoteSignature.Extensions;
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using RemoteSignatureXml;

namespace RemoteSignature
{
    public class DispensingXml
    {
        private const string DispensingId = "Dispensing";
        private const string DispensingDocumentId = "DispensingDocumentId";

        /// <summary>
        /// Set by the facade from the server response; it is never set on documents loaded through
        /// the public constructor.
        /// </summary>
        public SignStatus SignStatus { get; internal set; }
        private XmlDocument _doc;
        private readonly XNamespace _xsi = "http://www.w3.org/2001/XMLSchema-instance";

        internal DispensingXml()
        {
            _doc = CreateXDocument();
        }

        public DispensingXml(string xml)
        {
            _doc = new XmlDocument();
            // Whitespace is kept as loaded, so the text nodes match the input.
            _doc.PreserveWhitespace = true;
            _doc.LoadXml(xml);
        }

        private XmlDocument CreateXDocument()
        {
            // Built with LINQ to XML and then reloaded below. The empty string content makes
            // DispensingDocument serialize with a start and an end tag instead of self-closing.
            XDocument xDocument = new XDocument(
                new XElement("Document",
                    new XAttribute("id", "Document"),
                    new XAttribute(XNamespace.Xmlns + "xsi", _xsi),
                    new XAttribute(_xsi + "noNamespaceSchemaLocation", "ED.xsd"),
                    new XElement("DispensingManagement",
                           new XAttribute("id", "DispensingManagement"),
                           new XElement("Version",
                               new XAttribute("Value", "EPD1.0")
                               )
                           ),
                    new XElement(DispensingId,
                        new XAttribute("id", DispensingId),
                        new XElement("DispensingDocument",
                            new XAttribute("id", "DispensingDocument"),
                            ""
                        )
                    )
                )
            );

            var dispensing = new XmlDocument();
            dispensing.PreserveWhitespace = true;
            // Serializing with DisableFormatting and reloading gives a tree with no indentation
            // text nodes, so the digest input holds only the elements built above.
            dispensing.LoadXml(xDocument.ToString(SaveOptions.DisableFormatting));

            return dispensing;
        }

        internal void SetDispensingData(string dispensingData)
        {
            // The path must exist. A document without it gets XmlSchemaException instead of the
            // data being silently dropped.
            XmlNode dispensingDocument = _doc.SelectSingleNode("/Document/Dispensing/DispensingDocument");

            if (dispensingDocument == null)
            {
                throw new XmlSchemaException("ベースとなるXMLが不正です。");
            }

            // InnerText replaces any existing content, so a second call overwrites the earlier
            // data.
            dispensingDocument.InnerText = dispensingData;
        }

        public string DispensingData
        {
            get
            {
                // Null when the element is missing; otherwise the stored Base64 text is decoded
                // back to a string.
                string strData = _doc.SelectSingleNode("/Document/Dispensing/DispensingDocument")?.InnerText;

                if (strData == null)
                {
                    return null;
                }

                return Base64StringConvert.Base64ToUtf(strData);
            }
        }

        internal void SetReferencePrescription(string prescriptionXml)
        {
            // A null or empty string leaves the document without ReferencePrescription, which is
            // the path the two-argument Sign takes.
            if (string.IsNullOrEmpty(prescriptionXml))
            {
                return;
            }
            var prescription = new XmlDocument();
            // Whitespace is dropped here, so indentation in the source prescription does not
            // become text nodes inside ReferencePrescription.
            prescription.PreserveWhitespace = false;
            prescription.LoadXml(prescriptionXml);
            PutPrescritionElement(prescription);
        }

        private void PutPrescritionElement(XmlDocument prescritionDocument)
        {
            var dispnsingElement = _doc.SelectSingleNode("//Dispensing[@id=\"Dispensing\"]");

            // Any earlier ReferencePrescription is removed first, so repeated calls leave a single
            // copy.
            XmlNode reference = dispnsingElement.SelectSingleNode("ReferencePrescription");
            if (reference != null)
            {
                reference.ParentNode.RemoveChild(reference);
            }

            // Only the first Prescription element in document order is used. For a facade-built
            // prescription, its children are the management block, the document and the sign, and
            // each is deep-imported into this document.
            XmlNodeList prescritionElements = prescritionDocument.GetElementsByTagName("Prescription");
            if ((prescritionElements == null) || (prescritionElements.Count == 0))
            {
                throw new ArgumentException("prescriptionXml is not prescription data.");
            }

            reference = _doc.CreateElement("ReferencePrescription");
            // PrependChild places ReferencePrescription ahead of DispensingDocument inside
            // Dispensing, so the #Dispensing digest covers it.
            dispnsingElement.PrependChild(reference);

            foreach (var child in prescritionElements[0].ChildNodes)
            {
                reference.AppendChild(_doc.ImportNode((XmlNode)child, true));
            }
        }

        internal void SetDispensingSign(string signedXml)
        {
            // An existing sign is looked up as a sibling of Dispensing and removed, so only one
            // DispensingSign remains.
            XmlNode sign = _doc.SelectSingleNode("/Document/Dispensing")
                .SelectSingleNode("../DispensingSign");

            if (sign != null)
            {
                sign.ParentNode.RemoveChild(sign);
            }

            var signDocument = new XmlDocument();
            signDocument.PreserveWhitespace = true;
            signDocument.LoadXml(signedXml);

            sign = _doc.CreateElement("DispensingSign");
            // Appended to the root after Dispensing, so the signature sits outside the digested
            // element.
            _doc.DocumentElement.AppendChild(sign);

            sign.AppendChild(_doc.ImportNode(signDocument.DocumentElement, true));
        }

        internal string GetDispensingDigestValue()
        {
            // Targets the element whose id is Dispensing. The URI names SHA-256, and the digest
            // comes back Base64 encoded.
            var reference = new RSReference(_doc, $"#{DispensingId}");
            return reference.GetDigestValueAsBase64("http://www.w3.org/2001/04/xmlenc#sha256");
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
