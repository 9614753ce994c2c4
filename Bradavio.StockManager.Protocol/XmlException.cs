/*
 * Protocol exception subtype that adds nothing beyond the message constructor.
 */
namespace Bradavio.StockManager.Protocol
{
    public class XmlException : ProtocolException
    {
        public XmlException(string msg) : base(msg) {}
    }
}
