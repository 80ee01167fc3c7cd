using UnityEngine;

/// <summary>
/// XML化可能インターフェイス
/// </summary>
interface IXMLizable {
	XMLElement ToXML();
	/// <summary>
	/// FromXML returns void, so it fills an existing instance instead of creating one.
	/// </summary>
	void FromXML(XMLElement xml);
}
