/*
 * Wraps an OldAesEncryptor as an ICryptoTransform, with Direction choosing Encrypt or Decrypt on
 * every call and both block sizes taken from the encryptor. TransformBlock feeds the input in
 * chunks and sums the byte counts the encryptor reports, while TransformFinalBlock returns a new
 * array for the remaining input; Dispose releases the encryptor.
 */
using System;
using System.Security.Cryptography;

namespace Lantedor.Cryptography.OldEncryption
{
	public partial class OldAesCryptoTransform : ICryptoTransform
	{
		public EncryptionDirection Direction { get; set; }

		public OldAesCryptoTransform(byte[] rgbKey, byte[] rgbIV, EncryptionDirection direction)
		{
			Direction = direction;
			// The encryptor takes the IV first and the key second, the reverse of this
			// constructor's parameter order.
			m_aes = new Security.Cryptography.OldAesEncryptor(rgbIV, rgbKey);
		}

		public enum EncryptionDirection
		{
			Encrypt,
			Decrypt
		}

		public bool CanReuseTransform
		{
			get
			{
				return true;
			}
		}

		public bool CanTransformMultipleBlocks
		{
			get
			{
				return true;
			}
		}

		public int InputBlockSize
		{
			get
			{
				return m_aes.GetBlockSize();
			}
		}

		public int OutputBlockSize
		{
			get
			{
				return m_aes.GetBlockSize();
			}
		}

		public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			int totalBytesTransformed = 0;

			// Chunks are 256 bytes: for an inputCount of 600 they start at i = 0, 256 and 512, and
			// the last one holds 88 bytes.
			for (int i = 0; i < inputCount; i += 256)
			{
				var input = new ArraySegment<byte>(inputBuffer, inputOffset + i, Math.Min(256, inputCount - i));
				var outputRemainingLength = outputBuffer.Length - outputOffset;
				// Each chunk writes at the same offset as its input and may use the space up to
				// the end of the buffer.
				var output = new ArraySegment<byte>(outputBuffer, outputOffset + i, outputRemainingLength - i);
				totalBytesTransformed += Direction == EncryptionDirection.Encrypt ? m_aes.Encrypt(input, output) : m_aes.Decrypt(input, output);
			}

			return totalBytesTransformed;
		}

		public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
		{
			byte[] result;

			if (inputCount > 0)
			{
				var input = new ArraySegment<byte>(inputBuffer, inputOffset, inputCount);
				result = Direction == EncryptionDirection.Encrypt ? m_aes.Encrypt(input) : m_aes.Decrypt(input);
			}
			else
			{
				// No input gives an empty array without calling the encryptor.
				result = new byte[0];
			}

			return result;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_aes.Dispose();
			}
		}
    }
}
