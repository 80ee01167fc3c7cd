/*
 * A lazily created singleton that parses the "name" text resource as XML and maps each child
 * element's integer id to a name and url pair. Initialize fills the table once; GetName and GetUrl
 * then look ids up and return fallback strings for ids not present.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class NameTable
{
	// instance
	public static NameTable instance_ = null;
	public static NameTable Instance
	{
		// The first access creates the instance; instance_ is public, so it can also be replaced
		// directly.
		get
		{
			if( instance_ == null )
			{
				instance_ = new NameTable();
			}
			return instance_;
		}
	}
	
	//------------------------------------------------------------------------
	// public
	//------------------------------------------------------------------------
	//
	public struct NameAsset
	{
		public string name_;
		public string url_;
	}
	//
	//------------------------------------------------------------------------
	// private
	//------------------------------------------------------------------------
	//
    private bool isInitialized_ = false;
    public Dictionary<int, NameAsset> assets_ = new Dictionary<int, NameAsset>();
    //
    //------------------------------------------------------------------------
    // public
    //------------------------------------------------------------------------
    //
	// 初期化
    public void Initialize()
    {
        // Loading happens before the guard, so repeat calls still load the resource but return
        // before parsing.
        TextAsset names = (TextAsset)Resources.Load("name");
        if (isInitialized_)
        {
            return;
        }
        // When the resource is missing, the table stays empty yet is still marked initialized.
        if (names != null)
        {
			StringReader reader = new StringReader( names.text );
			if( reader != null )
			{
				XMLElement names_xml = new XMLElement();
				names_xml.parseFromReader( reader );

				IEnumerator e = names_xml.getChildren().GetEnumerator();

				while ( e.MoveNext() ) 
				{
					XMLElement name_xml = (XMLElement)e.Current;
					int id = name_xml.getIntAttribute("id");
					NameAsset n;
					n.name_ = name_xml.getStringAttribute("name");
					n.url_ = name_xml.getStringAttribute("url");
					// Dictionary.Add throws on a duplicate id, leaving earlier entries added and
					// isInitialized_ false.
					assets_.Add(id, n);
				}
				reader.Close();
			}
		}
        isInitialized_ = true;
    }



    // 名前を返す
    public string GetName(int id)
    {
        if (assets_.ContainsKey(id))
        {
            return assets_[id].name_;
        }
        else
        {
            // Unknown ids yield the literal "no value" rather than null.
            return @"no value";
        }
    }
    // URLを返す
    public string GetUrl(int id)
    {
        if (assets_.ContainsKey(id))
        {
            return assets_[id].url_;
        }
        else
        {
            // Unknown ids yield an empty string.
            return @"";
        }
    }
    // 初期化されているかどうか
    public bool IsInitialized()
    {
        return isInitialized_;
    }
}
