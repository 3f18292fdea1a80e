/*
 * Reads and writes JSON save data, either encrypted through Encryption or as plain text, and also
 * does raw text I/O. Write methods serialize with MiniJSON and then either encrypt or call
 * writeRawFromFile. Read methods fetch the text by the matching route and deserialize it into
 * MiniJSON dictionaries, lists and values, which callers must cast. Every disk path is mainPath +
 * "/" + locExt + fileName, so locExt needs a trailing slash to name a subfolder. Missing files and
 * I/O errors are logged and give an empty string.
 */
using UnityEngine;
using System.Xml.Serialization;
using MiniJSON;
using System.IO;


public class LocalComms {
	
	public LocalComms()
	{
	}
	
	#region JSON
	/************
	 * JSON
	 * ******/
	
	#region write
	//filehandling with JSON
		//with encryption
	/// <summary>
	/// Writes JSON converted object to a file that is stored and encrypted
	/// </summary>
	/// <param name="content">The object to save</param>
	/// <param name="mainPath">The main path of the file</param>
	/// <param name="fileName">The file name</param>
	/// <param name="locExt">If the path has an extension of folders</param>
	public static void writeJSONFromFileEncrypted<T>(T content, string mainPath, string fileName, string locExt = "")
	{
		//add the extension to the main file path if it's a subfolder
		string path = mainPath+"/"+locExt;
		// Creates every missing folder level and does nothing when the folder already exists.
		Directory.CreateDirectory(path);
		
		//convert the object to a Json string using MiniJSON
		string convertedStr = Json.Serialize((object)content);
		
		// T is only boxed for MiniJSON and no type is recorded, so reading the file back never
		// returns a T.
		Debug.Log("Json string: "+convertedStr+" - to file path: "+path+fileName);
			
		//encrypt and write!
		Encryption.encryptAndSaveToFile(convertedStr, path, fileName);
	}
	
	/// <summary>
	/// Converts to JSON and writes raw to a file UNENCRYPTED
	/// </summary>
	/// <param name="content">The object to covert to JSON</param>
	/// <param name="mainPath">The path the file</param>
	/// <param name="fileName">FIle name.</param>
	public static void writeJSONFromFile(System.Object content, string mainPath, string fileName, string locExt = "")
	{
		// writeRawFromFile takes locExt before fileName, the reverse of this method's parameter
		// order.
		string convertedObject = Json.Serialize(content);
		
		//write the File!
		writeRawFromFile(convertedObject, mainPath, locExt, fileName);
	}

	//clean out any extras in a path strigh (i.e. dashes)
	public static string cleanPath(string pathStr)
	{
		// Splits on dots, blanks the last piece unless it is "/", then rejoins without dots. For
		// example, "saves/slot.json" gives "saves/slot", "a.b.c" gives "ab", and a string with no
		// dot gives an empty string.
		string[] pathSplit = pathStr.Split(new char[]{'.'});
		int pathSplitIndex = pathSplit.Length-1;
		
		if(pathSplit[pathSplitIndex] != "/")
		{
			pathSplit[pathSplitIndex] = string.Empty;
		}
		
		string newStr = string.Join(string.Empty, pathSplit);
		return newStr;
	}
	#endregion
	
	#region Read JSON
	/// <summary>
	/// Reads an encrypted JSON file from a path
	/// </summary>
	/// <returns>The JSON contained in the file as an object</returns>
	/// <param name="mainPath">Main path.</param>
	/// <param name="fileName">File name.</param>
	/// <param name="locExt">Location ext.</param>
	public static object readJSONFromFileDecrypted(string mainPath, string fileName, string locExt = "")
	{
		string path = mainPath+"/"+locExt;
		
		//Decrypt then load all data
		string code = Encryption.loadFileAndDecryptToString(path, fileName);
		
		Debug.Log("decrypted value: "+code+" : "+path);
		// If the file is missing, code is an empty string by the time it is deserialized.
		return Json.Deserialize(code);
	
	}
	/// <summary>
	/// Reads a JSON file from a path and returns an object
	/// </summary>
	/// <returns>The JSON object file</returns>
	/// <param name="mainPath">Main path.</param>
	/// <param name="fileName">File name.</param>
	/// <param name="locExt">Location ext.</param>
	public static object readJSONFromFileToObject(string mainPath, string fileName, string locExt = "")
	{
		string rawJson = readRawFromFile(mainPath, locExt, fileName);
		Debug.Log(rawJson);
		object jsonObject = Json.Deserialize(rawJson);
		Debug.Log("Json object: "+jsonObject);
		return jsonObject;
	}
	/// <summary>
	/// Reads a non encrypted JSON FIle by the "Resources" directory only!
	/// </summary>
	/// <returns>The JSON file as an object</returns>
	/// <param name="filename">File name.</param>
	public static object readJSONFromText(string filename)
	{
		// The asset must be a TextAsset under a Resources folder, named without its extension, or
		// the cast or the .text access throws.
		TextAsset textText = (TextAsset)Resources.Load(filename);
		object jsonObject = Json.Deserialize(textText.text);
		return jsonObject;
	}
	#endregion

	#endregion JSON
	
	#region RAW I/O
	/// <summary>
	/// Writes raw contents from file
	/// </summary>
	/// <param name="content">The content to write.</param>
	/// <param name="mainPath">Main path.</param>
	/// <param name="locExt">Location ext.</param>
	/// <param name="fileName">File name.</param>
	public static void writeRawFromFile(string content, string mainPath, string locExt, string fileName, bool append =false)
	{
		//add the extension to the main file path if it's a subfolder
		string path = mainPath+"/"+locExt;
		Directory.CreateDirectory(path);

		//write the File!
		string fPath = path+fileName;
		// An existing file is overwritten through Create when append is false and extended when it
		// is true. A missing file is always created, so append only matters once the file exists.
		if(File.Exists(fPath)) 
		{	
			if(!append)
			{
				using(FileStream stream= new FileStream(fPath, FileMode.Create, FileAccess.Write))
				{
					writeContents(content, stream);
				}
			}
			else
			{
				using(FileStream stream= new FileStream(fPath, FileMode.Append, FileAccess.Write))
				{
					writeContents(content, stream);
				}
			}
			
		}
		else
		{
			using(FileStream stream= new FileStream(fPath, FileMode.Create, FileAccess.Write))
			{
				writeContents(content, stream);
			}
		}

	}
	/// <summary>
	/// write the file w/ streamwriter using raw text not encrypted
	/// </summary>
	private static void writeContents(object content, FileStream stream)
	{
		// Write(object) writes the value's ToString text, and the finally block closes the writer
		// and the stream even after a logged IOException.
		using(StreamWriter streamWriter = new StreamWriter (stream))
		{
			try
			{
				streamWriter.Write(content);

			}
			catch(IOException e)
			{
				Debug.Log("Error in Encryption using AES "+e.Message);
				throw;
			}
			finally
			{
				streamWriter.Close();
				stream.Close();
			}
		}
	}
	#endregion
	
	#region Read RAW IO
	/// <summary>
	/// Reads a raw file from a path
	/// </summary>
	/// <returns>The raw file from path, simply the text</returns>
	/// <param name="mainPath">Main path.</param>
	/// <param name="locExt">Location ext.</param>
	/// <param name="fileName">File name.</param>
	public static string readRawFromFile(string mainPath, string locExt, string fileName)
	{
		// Uses the same composition as the writers: "Data", "saves/" and "a.json" give
		// Data/saves/a.json.
		string path = mainPath+"/"+locExt+fileName;
		if(File.Exists(path))
		{
			using(FileStream stream= new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				using(StreamReader streamReader = new StreamReader(stream))
				{
					try
					{
						// Returning inside try still runs the finally block, which closes both
						// streams.
						return streamReader.ReadToEnd();
					}
					catch(IOException e)
					{
						Debug.Log("Error in reading file: "+e.Message);
					}
					finally
					{
						streamReader.Close();
						stream.Close();
					}
				}
			}
		}
		else
		{
			Debug.Log("File does not exist: "+path);
		}
		// Reached when the file is missing or reading threw an IOException.
		return string.Empty;
	}
	#endregion
}
