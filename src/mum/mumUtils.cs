using System;
using System.Text;
using System.Xml.Linq;

namespace mum
{
    public static class mumUtils
    {
        /// <summary>
        /// A package's long text, stored as XML with one child element per paragraph, as an HTML
        /// page headed by objPos; empty text gives a page with an empty body.
        /// </summary>
        public static String Convert_TextLongXML2HTML(String xml, String objPos)
        {
            StringBuilder body = new StringBuilder();
            if (!String.IsNullOrEmpty(xml))
            {
                body.Append("<h4>").Append(Encode(objPos)).Append("</h4>");
                foreach (XElement paragraph in XElement.Parse(xml).Elements())
                    body.Append("<p>").Append(Encode(paragraph.Value)).Append("</p>");
            }
            return "<html><head><meta charset=\"utf-8\"></head><body>" + body + "</body></html>";
        }

        private static String Encode(String text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }
    }
}
