/*
 * Writes an XmlDocument as a string, to a file or to a stream. The file path goes through
 * WriteToWithNoBom, so the file and the stream get the same BOM-less UTF-8 bytes.
 */
using System.IO;
using System.Text;
using System.Xml;

namespace RemoteSignature.Extensions
{
    internal static class XmlDocumentExtensions
    {
        public static string ToXml(this XmlDocument document)
        {
            return document.OuterXml;
        }

        /// <summary>
        /// force が false のとき、既存のファイルは上書きせず IOException になります
        /// </summary>
        public static void WriteTo(this XmlDocument document, string path, bool force)
        {
            using (var stream = new FileStream(path, force ? FileMode.Create : FileMode.CreateNew))
            {
                document.WriteToWithNoBom(stream);
            }
        }

        /// <summary>
        /// BOM なしの UTF-8 で書きます。インデントを加えないので署名済みの内容は変わりません
        /// </summary>
        public static void WriteToWithNoBom(this XmlDocument document, Stream stream)
        {
            // CloseOutput is left false, so disposing the writer flushes it but keeps the caller's
            // stream open for reading back.
            using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                document.Save(writer);
            }
        }
    }
}
