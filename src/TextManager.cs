using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The texts of one language, read from TextDefinition.xml:
///   &lt;Sys&gt; and &lt;Menu&gt; hold &lt;Text Key="..."&gt; entries, read through SysTextManager and
///   MenuTextManager;
///   each &lt;Table Type="n"&gt; holds rows with Id, Name, Explain... nodes. Asset tables are numbered
///   by AssetType and follow the order of their definition file; other tables by TextType or
///   their own number.
/// getValue with an int reads the row at that position, with a string the row whose Id it is.
/// Until the downloaded table is read, the copy bundled as Resources/Xml/TextDefinition is used.
/// </summary>
public class TextManager
{
    public const string SECTION_SYS = "Sys";
    public const string SECTION_MENU = "Menu";

    public static TextManager instance_ = null;

    public static TextManager Instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new TextManager();
            }
            return instance_;
        }
    }

    private Dictionary<string, Dictionary<string, string>> keyTexts_ = new Dictionary<string, Dictionary<string, string>>();
    private Dictionary<int, List<XMLElement>> tables_ = new Dictionary<int, List<XMLElement>>();
    private bool isLoaded_ = false;
    private bool triedLocal_ = false;

    /// <summary>
    /// From the bundled copy (Resources/Xml/TextDefinition).
    /// </summary>
    public void Initialize()
    {
        triedLocal_ = true;
        TextAsset asset = (TextAsset)Resources.Load("Xml/TextDefinition");
        if (asset == null)
        {
            Debug.LogWarning("[TextManager] no bundled Xml/TextDefinition");
            return;
        }
        XMLElement root = new XMLElement();
        root.parseFromReader(new StringReader(asset.text));
        Load(root);
    }

    public void InitializeMemory(MemoryStream ms)
    {
        XMLElement root = new XMLElement();
        root.parseFromStream(ms);
        Load(root);
    }

    private void Load(XMLElement root)
    {
        keyTexts_.Clear();
        tables_.Clear();
        foreach (XMLElement section in root.getChildren())
        {
            if (section.getName() == "Table")
            {
                tables_[section.getIntAttribute("Type")] = section.getChildren();
                continue;
            }
            Dictionary<string, string> texts = new Dictionary<string, string>();
            foreach (XMLElement text in section.getChildren())
            {
                texts[text.getStringAttribute("Key")] = text.getContent();
            }
            keyTexts_[section.getName()] = texts;
        }
        isLoaded_ = true;
    }

    /// <summary>
    /// The text of key in a section (Sys or Menu); the key itself when it has no text.
    /// </summary>
    public string GetText(string section, string key)
    {
        if (!isLoaded_ && !triedLocal_)
        {
            Initialize();
        }
        Dictionary<string, string> texts;
        string text;
        if (keyTexts_.TryGetValue(section, out texts) && texts.TryGetValue(key, out text))
        {
            return text;
        }
        Debug.LogWarning("[TextManager] no text for " + section + "/" + key);
        return key;
    }

    /// <summary>
    /// Node of the row at position index of a table, or string.Empty.
    /// </summary>
    public string getValue(int table, int index, string node)
    {
        List<XMLElement> rows;
        if (!tables_.TryGetValue(table, out rows) || index < 0 || index >= rows.Count)
        {
            return string.Empty;
        }
        return rows[index].getNodeValue(node);
    }

    /// <summary>
    /// Node of the row of a table whose Id is id, or string.Empty.
    /// </summary>
    public string getValue(int table, string id, string node)
    {
        List<XMLElement> rows;
        if (tables_.TryGetValue(table, out rows))
        {
            foreach (XMLElement row in rows)
            {
                if (row.getNodeValue("Id") == id)
                {
                    return row.getNodeValue(node);
                }
            }
        }
        return string.Empty;
    }

    public string getValue(string table, int index, string node)
    {
        return getValue(int.Parse(table), index, node);
    }

    public string getValue(string table, string id, string node)
    {
        return getValue(int.Parse(table), id, node);
    }
}
