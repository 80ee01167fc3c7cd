using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// One element of a parsed XML document (over System.Xml): its name, text, attributes and child
/// elements. getNodeValue reads the text of a named child, as the definition tables are written.
/// </summary>
public class XMLElement
{
    private XmlElement elem_;

    public XMLElement()
    {
    }

    public XMLElement(XmlElement elem)
    {
        elem_ = elem;
    }

    /// <summary>
    /// Parses a whole document; this element becomes its root.
    /// </summary>
    public void parseFromReader(TextReader reader)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(reader);
        elem_ = doc.DocumentElement;
    }

    public void parseFromStream(Stream stream)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(stream);
        elem_ = doc.DocumentElement;
    }

    public string getName()
    {
        return elem_ == null ? string.Empty : elem_.Name;
    }

    /// <summary>
    /// The element's text as written (spaces kept).
    /// </summary>
    public string getContent()
    {
        return elem_ == null ? string.Empty : elem_.InnerText;
    }

    /// <summary>
    /// The child elements in document order (comments and text are skipped).
    /// </summary>
    public List<XMLElement> getChildren()
    {
        List<XMLElement> children = new List<XMLElement>();
        if (elem_ == null)
        {
            return children;
        }
        foreach (XmlNode node in elem_.ChildNodes)
        {
            XmlElement child = node as XmlElement;
            if (child != null)
            {
                children.Add(new XMLElement(child));
            }
        }
        return children;
    }

    /// <summary>
    /// Text of the first child element with this name, or string.Empty if there is none.
    /// </summary>
    public string getNodeValue(string name)
    {
        if (elem_ == null)
        {
            return string.Empty;
        }
        XmlElement child = elem_[name];
        return child == null ? string.Empty : child.InnerText.Trim();
    }

    /// <summary>
    /// The attribute's value, or null if the element has no such attribute.
    /// </summary>
    public object getAttribute(string name)
    {
        if (elem_ == null || !elem_.HasAttribute(name))
        {
            return null;
        }
        return elem_.GetAttribute(name);
    }

    public string getStringAttribute(string name)
    {
        object value = getAttribute(name);
        return value == null ? string.Empty : (string)value;
    }

    /// <summary>
    /// 0 when the attribute is missing or not a number.
    /// </summary>
    public int getIntAttribute(string name)
    {
        int value;
        return int.TryParse(getStringAttribute(name), out value) ? value : 0;
    }
}

namespace XMLPackage
{
}
