// Stand-in for Chilkat.Xml, the element-tree builder of the commercial Chilkat library, which is
// not available here. Written from its callers in src/frmCreateFile.cs: Tag, AddAttribute,
// NewChild, SaveXml and LastErrorText. The text is written by hand, not through a System.Xml
// writer, so a namespace declared on the root holds for every child and no child gets xmlns="".
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Chilkat
{
    public class Xml
    {
        private readonly List<KeyValuePair<string, string>> attributes = new List<KeyValuePair<string, string>>();
        private readonly List<Xml> children = new List<Xml>();
        private string content = "";

        public string Tag { get; set; } = "unnamed";

        public string LastErrorText { get; private set; } = "";

        /// <summary>Adds an attribute after those already added, keeping the order given.</summary>
        public bool AddAttribute(string name, string value)
        {
            attributes.Add(new KeyValuePair<string, string>(name, value ?? ""));
            return true;
        }

        /// <summary>Appends a child element holding the given text and returns it.</summary>
        public Xml NewChild(string tag, string content)
        {
            var child = new Xml { Tag = tag, content = content ?? "" };
            children.Add(child);
            return child;
        }

        /// <summary>Writes the tree, with an XML declaration, to path as UTF-8. On failure returns
        /// false and leaves the reason in LastErrorText.</summary>
        public bool SaveXml(string path)
        {
            try
            {
                var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n");
                Write(sb, 0);
                File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
                LastErrorText = "";
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = "SaveXml: could not write \"" + path + "\": " + ex.Message;
                return false;
            }
        }

        private void Write(StringBuilder sb, int depth)
        {
            string indent = new string(' ', depth * 4);
            sb.Append(indent).Append('<').Append(Tag);
            foreach (var a in attributes)
                sb.Append(' ').Append(a.Key).Append("=\"").Append(Escape(a.Value)).Append('"');
            sb.Append('>').Append(Escape(content));
            if (children.Count > 0)
            {
                sb.Append("\r\n");
                foreach (var c in children) c.Write(sb, depth + 1);
                sb.Append(indent);
            }
            sb.Append("</").Append(Tag).Append(">\r\n");
        }

        // Escapes markup characters and drops control characters that XML 1.0 does not allow.
        private static string Escape(string s)
        {
            var sb = new StringBuilder(s.Length);
            foreach (char ch in s)
            {
                switch (ch)
                {
                    case '&': sb.Append("&amp;"); break;
                    case '<': sb.Append("&lt;"); break;
                    case '>': sb.Append("&gt;"); break;
                    case '"': sb.Append("&quot;"); break;
                    default: if (ch >= ' ' || ch == '\t' || ch == '\n' || ch == '\r') sb.Append(ch); break;
                }
            }
            return sb.ToString();
        }
    }
}
