/*
 * Reverses a repeating-key XOR: Decrypte copies the input and XORs the copy in place, cycling
 * through the passcode characters.
 */
using UnityEngine;

public class EncryptionManager {
	private static string m_passcode = "PASSCODE_PLACEHOLDER"; 
	public static byte[] Decrypte(byte[] data) {
		byte[] decrypted = new byte[data.Length];
		for (int i = 0; i < data.Length; ++i) {
			decrypted[i] = data[i];
		}
		PackXor(decrypted, decrypted.Length);
		return decrypted;
	}

	public static void PackXor(byte[] data, int length) {
		int j = 0;
		for(int i = 0; i < length; ++i)
		{
			if (j >= m_passcode.Length) {
				j = 0;
			}
			// Each char is cut to its low byte before the XOR.
			data[i] ^= (byte) m_passcode[j++];
		}
	}
}
