/*
 * Static XML persistence helpers built on XmlSerializer. Objects are written either as plain XML
 * or as encoded text: Base64 of the UTF-8 XML bytes with a random byte after each real one. They
 * are read back the same way, and every file name is prefixed by getPath. Clone makes a deep copy
 * with an in-memory round trip. LoadAndSave tries a saved file, then a bundled Resources asset,
 * and finally the default passed in.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;


public class XMLStoreClass {
	
	protected string getSuffix () {
		return ".xml";
	}
	
	public XMLStoreClass() {
		
	}
	
	public XMLStoreClass getClone () {
		return Clone<XMLStoreClass>(this);
	}
	
	
	/// <summary>
	/// The serializer uses the runtime type, so getClone returns an instance of the actual
	/// subclass. A type without [Serializable] only logs a warning and is still copied, and a null
	/// source throws at GetType.
	/// </summary>
	public static T Clone <T> (T source) {
		object dest = null;	
		
		if (!typeof(T).IsSerializable) {
			PUBLIC.OutDebugWarning ("Clone error: " + source);
		}

		XmlSerializer serializer = new XmlSerializer(source.GetType());
		
		Stream stream = new MemoryStream();
		TextWriter writer = new StreamWriter(stream, System.Text.Encoding.UTF8);
		serializer.Serialize(writer, source);
		stream.Seek(0, SeekOrigin.Begin);
		
		dest = serializer.Deserialize(stream);
		 
		writer.Close();
		stream.Close();
		
		return (T)dest;
	}
	
	
	public static string GetBase64(string toEncode) {
	    byte[] toEncodeAsBytes = System.Text.Encoding.UTF8.GetBytes(toEncode);
	    string returnValue = System.Convert.ToBase64String(toEncodeAsBytes);
	    return returnValue;
	}
	
	public static string Base64ToString(string toDecode) {
		byte[] toDecodeAsBytes = System.Convert.FromBase64String(toDecode);
		return System.Text.Encoding.UTF8.GetString(toDecodeAsBytes);
	}
	
	private static string CodeString(string str) {
		string str64 = XMLStoreClass.GetBase64(str);
		
		// Decoding the Base64 again gives back the plain UTF-8 bytes of str.
		byte[] str64b = System.Convert.FromBase64String(str64); 
		byte[] str64br = new byte[str64b.Length * 2];
		for (int i = 0; i < str64b.Length; i++) {
			str64br[i*2] = str64b[i];
			// Each real byte is followed by a random filler byte from 0 to 127, which doubles the
			// length; the single byte of "A" becomes two bytes before the final Base64 step.
			str64br[i*2+1] = (byte)UnityEngine.Random.Range(0, 128);
		}
		return System.Convert.ToBase64String(str64br);
	}
	
	public static string DecodeString(string str) {
		byte[] str64b = System.Convert.FromBase64String(str); 
		
		byte[] str64br = new byte[str64b.Length / 2];
		// Keeps only the even positions and drops the filler; a trailing odd byte is ignored.
		for (int i = 0; i < str64br.Length; i++) {
			str64br[i] = str64b[i*2];
		}
		
		string strcode = System.Convert.ToBase64String(str64br);
		return Base64ToString(strcode);
	}
	
	public static string getPath () {
		if (Application.platform == RuntimePlatform.Android) {
			return Application.persistentDataPath + "/";
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return Application.persistentDataPath + "/";
		}
		// On other platforms the name stays relative, so it resolves against the process working
		// directory.
		return string.Empty;
	}
	
	public static void SaveToEncrypted(object obj, string fileName)
	{
		fileName = getPath() + fileName;
		
		if (obj != null) {
			PUBLIC.OutDebug("+++ saving: " + fileName + " " + obj.GetType());
			try {
			    XmlSerializer serializer = new XmlSerializer(obj.GetType());
			    
			    StringBuilder builder = new StringBuilder();
			    TextWriter writer = new StringWriter(builder);
			    serializer.Serialize(writer, obj);
			    writer.Close();
			    
				// FileMode.Create truncates any existing file before the encoded text is written.
				FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
			    StreamWriter sw = new StreamWriter(fileStream, System.Text.Encoding.UTF8);
			    
			    string toWrite = CodeString(builder.ToString());
			    sw.Write(toWrite); 
			    sw.Close();
		    }
	    	catch (Exception exception) 
	    	{
	    			// Failures are rethrown wrapped with the target file name, whereas the loaders
	    			// below only log them.
	    			throw new Exception("Could Not Serialize object to " + fileName, exception);
	    	}
	    }
	    else {
			// Passing null deletes the saved file instead of writing one.
			File.Delete(fileName);
	    }
	}
	
	public static void SaveToXml(object obj, string fileName)
	{
		fileName = getPath() + fileName;
		
		if (obj != null) {
			PUBLIC.OutDebug("+++ saving: " + fileName + " " + obj.GetType());
			try {
			    XmlSerializer serializer = new XmlSerializer(obj.GetType());
			    
				FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
			    StreamWriter sw = new StreamWriter(fileStream, System.Text.Encoding.UTF8);
			    
			    serializer.Serialize(sw, obj);  
			    sw.Close();
		    }
	    	catch (Exception exception) 
	    	{
	    			throw new Exception("Could Not Serialize object to " + fileName, exception);
	    	}
	    }
	    else {
			File.Delete(fileName);
	    }
	}
	
	public static object LoadFromEncrypted(Type type, string fileName)
	{
		object result = null;
		
		fileName = getPath() + fileName;
		PUBLIC.OutDebug("+++++++ start loading encrypted: " + fileName);
	    
		try {
		    XmlSerializer serializer = new XmlSerializer(type);
		    
			string decodeStr = null;
			    
			FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			StreamReader sr = new StreamReader(fileStream, System.Text.Encoding.UTF8);
			decodeStr = sr.ReadToEnd();
			        
		    sr.Close();
		    
		    TextReader reader = new StringReader(DecodeString(decodeStr));
		    result = serializer.Deserialize(reader);
	    }
	    catch (Exception exception) {
	    	// Any failure, a missing file included, is only logged, and null is returned.
	    	PUBLIC.OutDebug("!!!! Could Not Serialize object from " + fileName + ", exception: " + exception);
	    }
	    PUBLIC.OutDebug("+++++++ finish loading: " + fileName);
	    
	    return result;
	}
	
	public static object LoadFromXml(Type type, string fileName)
	{
		object result = null;
		
		fileName = getPath() + fileName;
		PUBLIC.OutDebug("+++++++ start loading: " + fileName);
	    
		try {
		    XmlSerializer serializer = new XmlSerializer(type);
		    
			using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
			    result = serializer.Deserialize(fileStream);
			}
	    }
	    catch (Exception exception) {
	    	PUBLIC.OutDebug("!!!! Could Not Serialize object from " + fileName + ", exception: " + exception);
	    }
	    PUBLIC.OutDebug("+++++++ finish loading: " + fileName);
	    
	    return result;
	}
	
	//fileName - имя ресурса без расширения
	 protected static object LoadFromResources(Type type, string fileName) 
	 {
	 	object result = null;
		
		// Everything from the first dot on is cut, because Resources paths carry no extension;
		// "levels.xml" becomes "levels" and "a.b.xml" becomes "a".
		string[] ss = fileName.Split('.');
	 	if (ss != null && ss.Length > 1) {
	 		fileName = ss[0];
	 	}
		PUBLIC.OutDebug("+-+-+-+-+-+-+ start loading from resources: " + fileName);
	 	
	 	// Looks in the xml subfolder of a Resources folder; a missing asset leaves the result
	 	// null.
	 	TextAsset textAsset = Resources.Load ("xml/" + fileName) as TextAsset;
	 	if (textAsset != null) {
		 	XmlDocument tempDoc = new XmlDocument();
		 	// Parsing first throws on malformed text before deserialization starts, and the null
		 	// resolver stops external resources from being fetched.
		 	tempDoc.XmlResolver = null;
		 	tempDoc.LoadXml(textAsset.text);
		 	
			XmlSerializer serializer = new XmlSerializer(type);
			
			byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(textAsset.text);
			MemoryStream stream = new MemoryStream(byteArray);
			
			// Exceptions from here are not caught and reach the caller, LoadAndSave included.
			result = serializer.Deserialize(stream);
			
			stream.Close();
	 	}
		PUBLIC.OutDebug("+-+-+-+-+-+-+ loading complete: " + fileName);
	 	return result;
	}
	
	/// <summary>
	/// Only loads, never writes: a saved file wins, then the bundled resource, and data itself is
	/// returned when both give null. The runtime type of data picks the serializer.
	/// </summary>
	protected static object LoadAndSave (object data, string fileName) {
		Type t = data.GetType();
		object ret = LoadFromXml(t, fileName);
		
		if (ret == null) {
			ret = LoadFromResources(t, fileName);
			
			if (ret == null) {
				ret = data;
			}
		}
		
		return ret;
	}
}
