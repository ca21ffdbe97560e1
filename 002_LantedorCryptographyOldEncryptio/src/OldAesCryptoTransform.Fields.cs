/*
 * Holds the counter-mode AES encryptor for this partial class's work.
 */
namespace Lantedor.Cryptography.OldEncryption
{
	public partial class OldAesCryptoTransform
	{
		private readonly Security.Cryptography.OldAesEncryptor m_aes;
	}
}
