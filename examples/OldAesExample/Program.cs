/*
 * Encrypts a fixed sentence with OldAes under a freshly generated key and IV, writing through a
 * CryptoStream into memory, and prints the ciphertext as hex. It then decrypts those bytes with
 * the same instance's decryptor and prints the text.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Lantedor.Cryptography.OldEncryption;

namespace OldAesExample
{
	/// <summary>
	/// Encrypts a text with OldAes through a CryptoStream, then decrypts it back and prints both.
	/// </summary>
	public static class Program
	{
		public static void Main()
		{
			const string text = "Camera 12: motion detected at the north gate.";
			using (var aes = new OldAes())
			{
				aes.GenerateKey();
				aes.GenerateIV();

				var cipher = new MemoryStream();
				using (var stream = new CryptoStream(cipher, aes.CreateEncryptor(), CryptoStreamMode.Write))
				{
					byte[] bytes = Encoding.UTF8.GetBytes(text);
					stream.Write(bytes, 0, bytes.Length);
				}

				// The buffer is read only after the using block has disposed the CryptoStream,
				// since disposing it writes the final padded block.
				byte[] encrypted = cipher.ToArray();
				Console.WriteLine("Encrypted ({0} bytes): {1}", encrypted.Length, BitConverter.ToString(encrypted));

				using (var stream = new CryptoStream(new MemoryStream(encrypted), aes.CreateDecryptor(), CryptoStreamMode.Read))
				using (var reader = new StreamReader(stream, Encoding.UTF8))
				{
					Console.WriteLine("Decrypted: " + reader.ReadToEnd());
				}
			}
		}
	}
}
