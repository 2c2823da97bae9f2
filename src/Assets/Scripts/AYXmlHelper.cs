/*
 * Reads and writes XML-serialized objects and plain text files on disk. Every one-argument method
 * builds its path under Application.persistentDataPath, so a name saved with SaveXmlData can be
 * checked with Exists, removed with Delete and read back with the one-argument LoadXmlData. The
 * two-argument loader instead reads from a directory the caller gives. Both loaders return
 * default(T), which is null for reference types, when the file is missing rather than throwing.
 * DeserializeString does the same conversion on an in-memory XML string.
 */
namespace PrisaFen {
	using UnityEngine;
	using System.Xml;
	using System.Xml.Serialization;
	using System.IO;
	
	public class AYXmlHelper
	{
		public AYXmlHelper () {}
		
		/// <summary>
		/// Joins path and fileName with "/" rather than Path.Combine; for example, ("Data",
		/// "a.xml") reads "Data/a.xml".
		/// </summary>
		public static T LoadXmlData<T>(string path, string fileName) { 
			T result = default(T);
			string newPath = path + "/";
			Debug.Log(newPath + "from Load");
			if (!File.Exists(newPath + fileName)) {
				Debug.Log(newPath);
				Debug.Log(newPath + fileName + " not found");
				return result;
			}
			
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
			TextReader textReader = new StreamReader(newPath+fileName);
			Debug.Log("Deserialize");
			result = (T) xmlSerializer.Deserialize(XmlReader.Create(textReader));
			Debug.Log("End Deserialize");
			textReader.Close();
			return result;
		}

		public static T LoadXmlData<T>(string fileName) { 
			T result = default(T);
			// dir is only written to the log when the file is missing; the lookup itself uses
			// persistentDataPath.
			string dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "/";
			string newPath = Path.Combine(Application.persistentDataPath, fileName);
			Debug.Log(newPath + " from Load");
			if (!File.Exists(newPath)) {
				Debug.Log(dir);
				Debug.Log(newPath + " not found");
				return result;
			}
			
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
			TextReader textReader = new StreamReader(newPath);
			Debug.Log("Deserialize");
			result = (T) xmlSerializer.Deserialize(XmlReader.Create(textReader));
			Debug.Log("End Deserialize");
			textReader.Close();
			return result;
		}
		
		public static T DeserializeString<T>(string xml)
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
			
			TextReader textReader = new StringReader(xml);
			T obj = (T) xmlSerializer.Deserialize(XmlReader.Create(textReader));
			
			textReader.Close();
			return obj;
		}
		
		/// <summary>
		/// StreamWriter replaces an existing file's content, so each save stores only the latest
		/// object.
		/// </summary>
		public static void SaveXmlData<T>(string fileName, T data) { 
			string newPath = Path.Combine(Application.persistentDataPath, fileName);
			Debug.Log(newPath);

			XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
			TextWriter textWriter = new StreamWriter(newPath);
			xmlSerializer.Serialize(textWriter, data);

			textWriter.Close();
		}

		public static void SaveFile(string fileName, string text) { 
			string newPath = Path.Combine(Application.persistentDataPath, fileName);
			Debug.Log(newPath + " from SaveFile");
			
			TextWriter textWriter = new StreamWriter(newPath);
			textWriter.Write(text);
			
			textWriter.Close();
		}
		
		public static void Delete(string fileName) { 
			string newPath = Path.Combine(Application.persistentDataPath, fileName);
			Debug.Log(newPath + " from Delete");
			// File.Delete does nothing when the file does not exist, so deleting an unsaved name
			// is harmless.
			File.Delete(newPath);
		}
		
		public static bool Exists(string fileName) { 
			string newPath = Path.Combine(Application.persistentDataPath, fileName);
			return File.Exists(newPath);
		}
	}
}
