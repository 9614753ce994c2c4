/*
 * Base class for command parameter payloads, converting them to and from XML strings with
 * XmlSerializer. Reading the XML property serializes the current object afresh through
 * SaveToXmlString on every access. LoadFromXmlString builds an object of whatever type T the
 * caller names from UTF-8 text. Both methods rethrow any failure as a plain Exception whose
 * message carries the cause and whose inner exception is the original.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Bradavio.StockManager.Protocol.CmdParameters
{
    [Serializable]
 [XmlRoot("CmdParameter")]
 public abstract class Parameter
 {
        #region "Property"
 [XmlIgnore]
 public string XML
 {
  // Nothing is cached, so each read reflects the field values at that moment.
  get{return SaveToXmlString(this);}
 }
        #endregion
        #region "static method"
        //load from xml string
        public static T LoadFromXmlString<T>(string xmlStr)
  {
            try
   {
                byte[] xmlBytes = Encoding.UTF8.GetBytes(xmlStr);
    MemoryStream ms = new MemoryStream(xmlBytes);
    XmlSerializer xs = new XmlSerializer(typeof(T));
    StreamReader sr = new StreamReader(ms, Encoding.UTF8);
                T ret= (T)xs.Deserialize(sr);
                sr.Close(); ms.Close();
                return ret;
   }
   catch(Exception ec)
   {
                throw new Exception("不能通过Xml凡序列化产生对象：" + ec.Message,ec);
   }
  }
        //save to xml string
        public static string SaveToXmlString(Parameter p)
        {
            try
            {
                // Serializing by p.GetType() rather than Parameter writes the subclass's own
                // fields and root element.
                XmlSerializer xs = new XmlSerializer(p.GetType());
                MemoryStream ms = new MemoryStream();
                System.Xml.XmlWriter xw= System.Xml.XmlWriter.Create(ms);
                xs.Serialize(xw, p);
                
                // Skips the first 41 bytes of the written stream and decodes only the remaining
                // bytes as UTF-8 for the returned string.
                int len = (int)ms.Length - 41;
                byte[] strBytes = new byte[len];
                ms.Seek(41, SeekOrigin.Begin);
                ms.Read(strBytes, 0, len);
                string ret= Encoding.UTF8.GetString(strBytes);
                xw.Close(); ms.Close();
                return ret;
            }
            catch (Exception ec)
            {
                throw new Exception("不能保存到Xml字符串：" + ec.Message,ec);
            }
        } 
        #endregion
 }
}
