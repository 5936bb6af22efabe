// Replaces the XMLParser/XMLNode pair (an XML text read into a Hashtable tree), parsing with System.Xml.
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

// One element: each child element name maps to an ArrayList of XMLNodes, and "_text" holds the element's own text.
public class XMLNode : Hashtable
{
    // path: element names and list indexes separated by '>', ending in "_text", e.g. "dress>0>item12>0>category>0>_text".
    // A path that leads nowhere gives "".
    public string GetValue(string path)
    {
        object current = this;
        foreach (string part in path.Split('>'))
        {
            XMLNode node = current as XMLNode;
            ArrayList list = current as ArrayList;
            int index;
            if (node != null)
                current = node[part];
            else if (list != null && int.TryParse(part, out index) && index >= 0 && index < list.Count)
                current = list[index];
            else
                return "";
        }
        return current as string ?? "";
    }
}

public class XMLParser
{
    // The text may hold several top-level elements; they all become children of the returned root node.
    public XMLNode Parse(string content)
    {
        XMLNode root = new XMLNode();
        XmlReaderSettings settings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment, IgnoreComments = true, IgnoreProcessingInstructions = true };
        using (XmlReader reader = XmlReader.Create(new StringReader(content), settings))
        {
            reader.MoveToContent();
            while (!reader.EOF)
            {
                if (reader.NodeType == XmlNodeType.Element)
                    Add(root, reader.Name, ReadElement(reader.ReadSubtree()));
                reader.Read();
            }
        }
        return root;
    }

    static XMLNode ReadElement(XmlReader reader)
    {
        XMLNode node = new XMLNode();
        StringBuilder text = new StringBuilder();
        using (reader)
        {
            reader.Read();
            if (!reader.IsEmptyElement)
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                        Add(node, reader.Name, ReadElement(reader.ReadSubtree()));
                    else if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.CDATA)
                        text.Append(reader.Value);
                }
            }
        }
        node["_text"] = text.ToString().Trim();
        return node;
    }

    static void Add(XMLNode parent, string name, XMLNode child)
    {
        ArrayList list = parent[name] as ArrayList;
        if (list == null)
            parent[name] = list = new ArrayList();
        list.Add(child);
    }
}
