/*
 * ASN.1 parser interfaces. Each converts to an Asn1Object through IAsn1Convertible, while
 * sequence, set and application-specific parsers read their elements one at a time.
 */
using System.IO;

namespace BestHTTP.Org.BouncyCastle.Asn1
{
    public interface Asn1OctetStringParser : IAsn1Convertible
    {
        Stream GetOctetStream();
    }

    public interface Asn1SequenceParser : IAsn1Convertible
    {
        IAsn1Convertible ReadObject();
    }

    public interface Asn1SetParser : IAsn1Convertible
    {
        IAsn1Convertible ReadObject();
    }

    public interface Asn1TaggedObjectParser : IAsn1Convertible
    {
        int TagNo { get; }
        /// <summary>
        /// Takes the tag number and whether the tagging is explicit, and returns a parser for the
        /// inner object.
        /// </summary>
        IAsn1Convertible GetObjectParser(int tag, bool isExplicit);
    }

    public interface IAsn1ApplicationSpecificParser : IAsn1Convertible
    {
        IAsn1Convertible ReadObject();
    }

    public interface IAsn1Convertible
    {
        Asn1Object ToAsn1Object();
    }

    public interface IAsn1String
    {
        string GetString();
    }
}
