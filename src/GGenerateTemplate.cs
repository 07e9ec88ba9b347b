/*
 * Loads and saves a publishing template kept as an XML file whose root template holds six
 * elements: pubadr, eol, begin, loop, end and params. Each element's text is the Base64 form of a
 * UTF-8 string, and the class keeps the decoded strings in its public fields. LoadFile decodes
 * into the fields, and SaveToFile encodes the fields back into the same layout, so a saved file
 * loads back to the same values. Empty values are stored as empty elements rather than encoded.
 */
using System;
using System.Text;
using System.Xml;

namespace Telvovio.WsDms.PubTool
{
    public class GGenerateTemplate
    {
        public string PubAddress = "";
        public string tEOL = "";
        public string tBegin = "";
        public string tLoop = "";
        public string tEnd = "";
        public string tParams = "";

        public void LoadFile(string filename)
        { 
            try
            {
                XmlDocument xd = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the file are not
                // fetched during Load.
                xd.XmlResolver = null;
                xd.Load(filename);
                XmlNode xndressadr = xd.SelectSingleNode("/template/pubadr");
                XmlNode xneol = xd.SelectSingleNode("/template/eol");
                XmlNode xnbegin = xd.SelectSingleNode("/template/begin");
                XmlNode xnloop = xd.SelectSingleNode("/template/loop");
                XmlNode xnend = xd.SelectSingleNode("/template/end");
                XmlNode xnparams = xd.SelectSingleNode("/template/params");
                // Only pubadr may be absent; a missing required element throws here and is handled
                // by the catch below like any other load failure.
                if ((xneol == null) || (xnbegin == null) || (xnloop == null) || (xnend == null) || (xnparams == null))
                {
                    throw new System.Exception("Zdrojový soubor má špatný formát");
                }
                this.PubAddress = (xndressadr == null? "" : xndressadr.InnerText);
                this.tEOL = xneol.InnerText;
                this.tBegin = xnbegin.InnerText;
                this.tLoop = xnloop.InnerText;
                this.tEnd = xnend.InnerText;
                this.tParams = xnparams.InnerText;

                // Each field is decoded only when non-empty, so an empty element stays an empty
                // string; for example, the text SGk= becomes Hi.
                if (this.PubAddress.Length > 0)
                {
                    this.PubAddress = Encoding.UTF8.GetString(Convert.FromBase64String(this.PubAddress));
                }
                if (this.tEOL.Length > 0)
                {
                    this.tEOL = Encoding.UTF8.GetString(Convert.FromBase64String(this.tEOL));
                }
                if (this.tBegin.Length > 0)
                {
                    this.tBegin = Encoding.UTF8.GetString(Convert.FromBase64String(this.tBegin));
                }
                if (this.tLoop.Length > 0)
                {
                    this.tLoop = Encoding.UTF8.GetString(Convert.FromBase64String(this.tLoop));
                }
                if (this.tEnd.Length > 0)
                {
                    this.tEnd = Encoding.UTF8.GetString(Convert.FromBase64String(this.tEnd));
                }
                if (this.tParams.Length > 0)
                {
                    this.tParams = Encoding.UTF8.GetString(Convert.FromBase64String(this.tParams));
                }
            }
            catch
            {
                // Any failure clears all six fields to empty strings, so no exception leaves this
                // method. This covers a missing file, bad XML, a missing required element or
                // invalid Base64, and no field keeps a half-loaded value.
                this.PubAddress = "";
                this.tEOL = "";
                this.tBegin = "";
                this.tLoop = "";
                this.tEnd = "";
                this.tParams = "";
            }
        }

        public void SaveToFile(string filename)
        {
            XmlDocument xd = new XmlDocument();
            // A null field is written as an empty element rather than failing.
            string spubadr = (this.PubAddress == null ? "" : this.PubAddress);
            string seol = (this.tEOL == null? "" : this.tEOL);
            string sbegin = (this.tBegin == null ? "" : this.tBegin);
            string sloop = (this.tLoop == null ? "" : this.tLoop);
            string send = (this.tEnd == null ? "" : this.tEnd);
            string sparams = (this.tParams == null ? "" : this.tParams);
            // Base64 output uses only letters, digits, plus, slash and equals signs. So the
            // encoded values can be concatenated straight into the XML text below without
            // escaping; for example, Hi is written as SGk=.
            if (spubadr.Length > 0)
            {
                spubadr = Convert.ToBase64String(Encoding.UTF8.GetBytes(spubadr));
            }
            if (seol.Length > 0)
            {
                seol = Convert.ToBase64String(Encoding.UTF8.GetBytes(seol));
            }
            if (sbegin.Length > 0)
            {
                sbegin = Convert.ToBase64String(Encoding.UTF8.GetBytes(sbegin));
            }
            if (sloop.Length > 0)
            {
                sloop = Convert.ToBase64String(Encoding.UTF8.GetBytes(sloop));
            }
            if (send.Length > 0)
            {
                send = Convert.ToBase64String(Encoding.UTF8.GetBytes(send));
            }
            if (sparams.Length > 0)
            {
                sparams = Convert.ToBase64String(Encoding.UTF8.GetBytes(sparams));
            }
            // The pubadr element is always written, even when empty, so LoadFile reads it back as
            // an empty address.
            string xmldata = "<?xml version=\"1.0\"?>\n" +
                "<template>\n" +
                "<pubadr>" + spubadr + "</pubadr>\n" +
                "<eol>" + seol + "</eol>\n" +
                "<begin>" + sbegin + "</begin>\n" +
                "<loop>" + sloop + "</loop>\n" +
                "<end>" + send + "</end>\n" +
                "<params>" + sparams + "</params>\n" +
                "</template>\n";
            // The string is parsed before saving, so malformed markup throws here before the file
            // is written.
            xd.LoadXml(xmldata);

            xd.Save(filename);

        }

    }
}
