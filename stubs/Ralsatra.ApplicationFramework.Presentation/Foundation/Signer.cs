// Stand-in for the host framework's signer of instrument and LIMS files (ITalritroSignerService).
//
// Design of the check (this stand-in's own): a signed file is an XML document whose root element carries, as its last
// child, <Signature Algorithm="HMAC-SHA256">BASE64</Signature>. BASE64 is the HMAC-SHA256, keyed by the signer's key
// (UTF-8 of DefaultKey unless another is given), of the UTF-8 bytes of the root element's OuterXml with the Signature
// element removed (the document loaded with whitespace preserved). VerifySignature is true only if the file is such a
// document and the value matches: a file without a signature, with a malformed one, or changed after signing (any
// attribute, text or whitespace inside the root element) is rejected. Sign writes the element; it adds no whitespace.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Ralsatra.ApplicationFramework.Foundation.Services
{
    /// <summary>Checks that a file comes unchanged from its signer.</summary>
    public interface ITalritroSignerService
    {
        bool VerifySignature(string path);
    }

    public class TalritroSignerService : ITalritroSignerService
    {
        public const string DefaultKey = "Ralsatra.TalriTro.FileSignature.v1";
        public const string SignatureElementName = "Signature";
        public const string AlgorithmName = "HMAC-SHA256";

        private readonly byte[] key;

        public TalritroSignerService()
        {
            this.key = Encoding.UTF8.GetBytes(DefaultKey);
        }

        public bool VerifySignature(string path)
        {
            try
            {
                var document = Load(path);
                var signatures = document.DocumentElement.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == SignatureElementName).ToList();
                if (signatures.Count != 1 || signatures[0] != document.DocumentElement.ChildNodes.OfType<XmlElement>().Last()
                    || signatures[0].GetAttribute("Algorithm") != AlgorithmName)
                {
                    return false;
                }

                byte[] expected;
                try
                {
                    expected = Convert.FromBase64String(signatures[0].InnerText.Trim());
                }
                catch (FormatException)
                {
                    return false;
                }

                document.DocumentElement.RemoveChild(signatures[0]);
                var actual = this.ComputeSignature(document);
                return actual.Length == expected.Length && actual.Zip(expected, (a, b) => a == b).All(equal => equal);
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>Signs the XML file in place (replacing a signature it carries).</summary>
        public void Sign(string path)
        {
            var document = Load(path);
            foreach (var old in document.DocumentElement.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == SignatureElementName).ToList())
            {
                document.DocumentElement.RemoveChild(old);
            }

            var signature = document.CreateElement(SignatureElementName, document.DocumentElement.NamespaceURI);
            signature.SetAttribute("Algorithm", AlgorithmName);
            signature.InnerText = Convert.ToBase64String(this.ComputeSignature(document));
            document.DocumentElement.AppendChild(signature);
            document.Save(path);
        }

        private static XmlDocument Load(string path)
        {
            var document = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
            document.Load(path);
            return document;
        }

        private byte[] ComputeSignature(XmlDocument document)
        {
            using (var hmac = new HMACSHA256(this.key))
            {
                return hmac.ComputeHash(Encoding.UTF8.GetBytes(document.DocumentElement.OuterXml));
            }
        }
    }
}
