/*
 * Saves a string as an AES-encrypted file and reads it back. Both public methods build the same
 * Rijndael settings: 128-bit blocks, CBC mode, ISO10126 padding and a built-in key and IV. Each
 * then hands a file stream and a transform to a private helper, which layers a CryptoStream and a
 * text writer or reader over it. The file path is path plus fileName with nothing inserted between
 * them. I/O and cryptography errors during the write or read are logged rather than thrown.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;
using MiniJSON;
	
public class Encryption {
	//AES encryption Settings
	public Encryption()
	{}
	
	#region AES
	//Saving AES encrypted string to File
	/// <summary>
	/// Encrypts and saves string content to file. Currently  utilizes AES encryption algorithm
	/// </summary>
	/// <param name="content">The string to encrypt and to save to file</param>
	/// <param name="path">The path to which to save the file</param>
	/// <param name="fileName">The file name</param>
	public static void encryptAndSaveToFile(string content, string path, string fileName)
	{
		// No separator is added, so path must end with one: "saves/" and "slot.dat" give
		// saves/slot.dat.
		string fPath = path+fileName;
		using(RijndaelManaged aes = new RijndaelManaged())
		{
           //Settigns
			aes.Padding = PaddingMode.ISO10126;
			// These settings must stay identical to those in loadFileAndDecryptToString, or files
			// written here can no longer be decrypted.
			aes.KeySize = 128;
			aes.BlockSize = 128;
			aes.IV = new byte[16]{ 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15};
			aes.Key = new byte[32]{ 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31};
			aes.Mode = CipherMode.CBC;

			using(ICryptoTransform 	transform = aes.CreateEncryptor(aes.Key, aes.IV))
			{
				//Checking before open
				if(File.Exists(fPath))
				{
					// Truncate throws on a missing file, so it is used only after the existence
					// check. Either branch starts from an empty file.
					using(FileStream stream= new FileStream(fPath, FileMode.Truncate, FileAccess.Write))
					{
						saveToFile(content, aes, stream, fileName, transform);
						stream.Dispose();
					}
				}
				else
				{
					using(FileStream stream = new FileStream(fPath, FileMode.Create, FileAccess.Write))
					{
						saveToFile(content, aes, stream, fileName, transform);
						stream.Dispose();
					}
				}
			}
		}
	}
	//Layer 2
	/// <summary>
	/// save to file
	/// </summary>
	private static void saveToFile (string content, RijndaelManaged aes, FileStream stream, string fileName, ICryptoTransform transform)
	{
		// Disposing the writer flushes into the CryptoStream and closes it, which writes the final
		// padded block before the caller's using closes the FileStream.
		using(CryptoStream cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Write))
		{
			using(StreamWriter streamWriter = new StreamWriter(cryptoStream))
			{
				try
				{
					// Only IOException is caught and logged, so the caller cannot tell that a
					// write failed; other exceptions propagate.
					streamWriter.Write(content);
					streamWriter.AutoFlush = true;
				}
				catch(IOException e)
				{
					Debug.Log("Error in Encryption using AES "+e.Message);
				}
			}
			cryptoStream.Dispose();
		}
	}

	//Fuction to Open a string of small file content and decrypts it using AES
	/// <summary>
	/// Loads the file to string and decrypts it using System.Security.Cryptography.AES
	/// </summary>
	/// <returns>decriypted content of the file</returns>
	/// <param name="path">The path to which the file to decrypt is saved</param>
	/// <param name="fileName">File name</param>
	public static string loadFileAndDecryptToString(string path, string fileName)
	{
		// A missing file is logged and yields an empty string, the same result as a failed
		// decryption.
		string fPath = path + fileName;
		//Checks if file exists
		if(File.Exists(fPath))
		{
			using(RijndaelManaged aes = new RijndaelManaged())
			{
				//Settigns
				aes.Padding = PaddingMode.ISO10126;
				aes.KeySize = 128;
				aes.BlockSize = 128;
				aes.IV = new byte[16]{ 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15};
				aes.Key = new byte[32]{ 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31};
				aes.Mode = CipherMode.CBC;
				
				using(ICryptoTransform 	transform = aes.CreateDecryptor(aes.Key, aes.IV))
				{
					using(FileStream stream= new FileStream(fPath, FileMode.Open, FileAccess.Read))
					{
						return loadFile(aes, stream, fileName, transform);
					}
				}
			}	
		}
		else
		{
			Debug.Log("File does not exist");
			return string.Empty;
		}
	}
	//Layer 2
	/// <summary>
	/// Loads file via layers using CryptoStreams
	/// </summary>
	/// <returns>The file.</returns>
	/// <param name="aes">Aes.</param>
	/// <param name="stream">Stream.</param>
	/// <param name="fileName">File name.</param>
	/// <param name="transform">Transform.</param>
	private static string loadFile(RijndaelManaged aes, FileStream stream, string fileName, ICryptoTransform transform)
	{
		using(CryptoStream cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Read))
		{
			using(StreamReader streamReader = new StreamReader(cryptoStream))
			{
				try
				{
					// Holds the decrypted text. A wrong key or a corrupted file surfaces here as a
					// CryptographicException.
					string encryptedContent = streamReader.ReadToEnd();
					
					return encryptedContent;
				}
				catch(CryptographicException e)
				{
					Debug.Log("Error in Encryption using AES "+e.Message);
				}
				catch(IOException e)
				{
					Debug.Log("Error in Encryption using AES "+e.Message);
				}
				
			}
			cryptoStream.Dispose();
		}
		// Reached only after one of the caught exceptions.
		return string.Empty;
	}
	#endregion
}
