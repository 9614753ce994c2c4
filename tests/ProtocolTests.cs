/*
 * Checks the XML datagram format: a command, a sequence number and a parameter survive a round
 * trip, and malformed or unknown input raises the protocol's own exceptions.
 */
using System;
using Bradavio.StockManager.Protocol;
using Bradavio.StockManager.Protocol.CmdParameters;
using Bradavio.StockManager.Protocol.CmdParameters.V1;
using Bradavio.StockManager.Protocol.Commands;
using Xunit;

namespace Bradavio.StockManager.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void DatagramCarriesCommandAndParameter()
        {
            MessageParameter msg = new MessageParameter();
            msg.FromUserID = 1;
            msg.ToUserID = 2;
            // The text mixes XML-special characters with non-ASCII text, so the round trip shows
            // the parameter XML is escaped inside the datagram and restored on load.
            msg.Message = "你好 <b>&";
            // CreateCommand takes a command code and a version; 7 is the sequence number.
            Datagram sent = new Datagram(CommandFactory.CreateCommand(103000, 1), 7, msg.XML);

            Datagram got = Datagram.ExtractDatagram(sent.XML);

            Assert.Equal(103000, got.Command.Code);
            Assert.Equal(1, got.Command.Version);
            Assert.Equal(7, got.Sequence);
            MessageParameter back = Parameter.LoadFromXmlString<MessageParameter>(got.Data);
            Assert.Equal("你好 <b>&", back.Message);
            Assert.Equal(2, back.ToUserID);
        }

        [Fact]
        public void BadDatagramsRaiseProtocolExceptions()
        {
            // A missing Cmd element and truncated XML both raise XmlException. A well-formed
            // datagram with an unregistered code raises UnknowCommandException, which carries that
            // code.
            Assert.Throws<XmlException>(() => Datagram.ExtractDatagram("<Datagram><Version>1</Version><Seq>1</Seq></Datagram>"));
            UnknowCommandException unknown = Assert.Throws<UnknowCommandException>(
                () => Datagram.ExtractDatagram("<Datagram><Cmd>999999</Cmd><Version>1</Version><Seq>1</Seq></Datagram>"));
            Assert.Equal(999999, unknown.CmdCode);
            Assert.Throws<XmlException>(() => Datagram.ExtractDatagram("<Datagram><Cmd>101000"));
        }
    }
}
