/*
 * Computes a file's SHA-256 digest by streaming it in 16 KB chunks through the hash. It reports
 * the file name, periodic percentages and a closing word through a caller-supplied callback, and
 * returns the digest as uppercase hex text.
 */
using System.Security.Cryptography;
using System.IO;
using System;

namespace Lanralor.NftTools {

public static class FileHasher {

	private const int FileBufferSize = 2 << 13; //16KB
	private const int ProgressStride = 2 << 23; //16MB

	public static string GetSha256 (string filePath, Action<string,bool,bool> progressWriter) {
		using (SHA256 sha = SHA256.Create()) {
			return GetHash (filePath, sha, progressWriter);
		}
	}

	private static string GetHash (string filePath, HashAlgorithm hashAlg, Action<string,bool,bool> progressWriter) {
		using (var file = new FileStream (filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
			long fileLength = file.Length;
			// A zero-length file is rejected with an exception instead of getting a digest.
			if (fileLength <= 0) {
				throw new InvalidOperationException ("Empty file to hash \"" + filePath + "\"");
			}

			byte[] buffer = new byte[FileBufferSize];

			long totalBytesRead = 0;

			progressWriter (" " + filePath + "...", false, false);
			int readLength;
			do {
				readLength = file.Read (buffer, 0, FileBufferSize);
				totalBytesRead += readLength;

				if (readLength > 0) {
					hashAlg.TransformBlock (buffer, 0, readLength, null, 0);
					// Progress is printed only when the running total lands exactly on a 16 MiB
					// multiple; with full 16 KB reads, a 40 MiB file shows 40% and then 80%.
					if (totalBytesRead % ProgressStride == 0) {
						int percent = (int) Math.Round (100.0 * totalBytesRead / fileLength);
						progressWriter (" " + percent + "%", true, false);
					}
				}
			} while (readLength > 0);

			// The empty final block completes the digest so Hash is populated; all data was
			// already fed by TransformBlock.
			hashAlg.TransformFinalBlock (buffer, 0, 0);
			progressWriter (" finished", false, true);

			return Convert.ToHexString (hashAlg.Hash);
		}
	}
}

}
