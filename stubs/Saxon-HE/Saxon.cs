// Stand-in for Saxon-HE: only the s9api and java/javax/org.xml.sax members this project calls, transforming with
// System.Xml.Xsl (XSLT 1.0).
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;

namespace java.io
{
    public abstract class Reader
    {
        internal abstract TextReader TextReader { get; }
    }

    public class StringReader(string text) : Reader
    {
        internal override TextReader TextReader { get; } = new System.IO.StringReader(text);
    }
}

namespace org.xml.sax
{
    public class InputSource(java.io.Reader reader)
    {
        internal java.io.Reader Reader { get; } = reader;
    }

    public interface XMLReader
    {
        XmlReader Parse(InputSource input);
    }
}

namespace javax.xml.transform
{
    public interface Source
    {
        XmlReader CreateReader();
    }
}

namespace javax.xml.transform.stream
{
    public class StreamSource(java.io.Reader reader) : Source
    {
        public XmlReader CreateReader() => XmlReader.Create(reader.TextReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
    }
}

namespace javax.xml.transform.sax
{
    public class SAXSource(org.xml.sax.XMLReader xmlReader, org.xml.sax.InputSource inputSource) : Source
    {
        public XmlReader CreateReader() => xmlReader.Parse(inputSource);
    }
}

namespace javax.xml.parsers
{
    public class SAXParserFactory
    {
        private readonly XmlReaderSettings _Settings = new() { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };

        public static SAXParserFactory newInstance() => new();

        /// <summary>System.Xml always reads namespaces.</summary>
        public void setNamespaceAware(bool awareness)
        {
        }

        /// <summary>External entities and DTDs are never loaded: the reader has no resolver, whatever the feature says.</summary>
        public void setFeature(string name, bool value)
        {
        }

        public SAXParser newSAXParser() => new(_Settings.Clone());
    }

    public class SAXParser(XmlReaderSettings settings)
    {
        public org.xml.sax.XMLReader getXMLReader() => new Reader(settings);

        private sealed class Reader(XmlReaderSettings settings) : org.xml.sax.XMLReader
        {
            public XmlReader Parse(org.xml.sax.InputSource input) => XmlReader.Create(input.Reader.TextReader, settings);
        }
    }
}

namespace net.sf.saxon.s9api
{
    public class Processor(bool licensedEdition)
    {
        public XsltCompiler newXsltCompiler() => new();
    }

    public class QName(string localName)
    {
        public string LocalName { get; } = localName;
    }

    public class XdmValue
    {
        internal object Value { get; init; }
    }

    public class XdmAtomicValue : XdmValue
    {
        public XdmAtomicValue(string value) => Value = value;
    }

    public class XsltCompiler
    {
        private readonly XsltArgumentList _Parameters = new();

        public void setParameter(QName name, XdmValue value) => _Parameters.AddParam(name.LocalName, string.Empty, value.Value);

        public XsltExecutable compile(javax.xml.transform.Source source)
        {
            var transform = new XslCompiledTransform();
            using var reader = source.CreateReader();
            // The stylesheet is compiled as XSLT 1.0 by System.Xml.Xsl, so stylesheets that use
            // XSLT 2.0 or 3.0 features fail here, unlike Saxon-HE, which compiles XSLT 3.0.
            transform.Load(reader, XsltSettings.Default, null);
            return new XsltExecutable(transform, _Parameters);
        }
    }

    public class XsltExecutable(XslCompiledTransform transform, XsltArgumentList parameters)
    {
        public Xslt30Transformer load30() => new(transform, parameters);
    }

    public class Xslt30Transformer(XslCompiledTransform stylesheet, XsltArgumentList parameters)
    {
        public void transform(javax.xml.transform.Source source, XdmDestination destination)
        {
            var result = new XDocument();
            using (var reader = source.CreateReader())
            using (var writer = result.CreateWriter())
            {
                stylesheet.Transform(reader, parameters, writer);
            }
            destination.Node = new XdmNode(result);
        }
    }

    public class XdmDestination
    {
        internal XdmNode Node { get; set; }

        public XdmNode getXdmNode() => Node;
    }

    public class XdmNode(XDocument document)
    {
        /// <summary>The node serialized as XML.</summary>
        public override string ToString() => document.ToString();
    }
}
