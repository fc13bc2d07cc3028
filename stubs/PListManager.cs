// Stand-in for the plist parser script (PListManager), not the original: it hands the file on to the
// NuGet package plist-cil and converts the result to the Hashtable/ArrayList form the game reads.
using System.Collections;
using System.IO;
using System.Text;
using Claunia.PropertyList;
using UnityEngine;

public static class PListManager
{
	// xmlFile: a Resources path (without extension) or a file path. Fills plist (made if null) with the
	// root dictionary's entries; false if the file is missing or is not a plist dictionary.
	public static bool ParsePListFile(string xmlFile, ref Hashtable plist)
	{
		byte[] data = null;
		TextAsset asset = Resources.Load(xmlFile, typeof(TextAsset)) as TextAsset;
		if (asset != null) data = Encoding.UTF8.GetBytes(asset.text);
		else if (File.Exists(xmlFile)) data = File.ReadAllBytes(xmlFile);
		if (data == null) {
			Debug.LogError("PListManager: plist not found: " + xmlFile);
			return false;
		}
		NSDictionary root;
		try {
			root = PropertyListParser.Parse(data) as NSDictionary;
		} catch (System.Exception e) {
			Debug.LogError("PListManager: cannot parse " + xmlFile + ": " + e.Message);
			return false;
		}
		if (root == null) {
			Debug.LogError("PListManager: the root of " + xmlFile + " is not a dictionary");
			return false;
		}
		if (plist == null) plist = new Hashtable();
		foreach (var pair in root) plist[pair.Key] = Convert(pair.Value);
		return true;
	}

	static object Convert(NSObject o)
	{
		if (o is NSDictionary dict) {
			Hashtable h = new Hashtable();
			foreach (var pair in dict) h[pair.Key] = Convert(pair.Value);
			return h;
		}
		if (o is NSArray array) {
			ArrayList list = new ArrayList();
			foreach (NSObject item in array) list.Add(Convert(item));
			return list;
		}
		if (o is NSString s) return s.Content;
		if (o is NSData d) return d.Bytes;
		if (o is NSNumber n) {
			if (n.isBoolean()) return n.ToBool();
			if (n.isInteger()) {
				long l = n.ToLong();
				return l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : l;
			}
			return n.floatValue();
		}
		return o == null ? null : o.ToObject();
	}
}
