/*
 * Fills placeholder tokens in a text descriptor file after packing. It hashes up to five files
 * with FileHasher and measures the rc file's size. It then replaces each token in the descriptor
 * text and writes the result back over the same file. All hashing runs before the descriptor is
 * read, so a hash that throws, such as on an empty file, leaves the descriptor unchanged. Progress
 * text flows through the one callback throughout.
 */
using System;
using System.IO;

namespace Lanralor.NftTools {
	public static class NftDescriptorPostPackingFiller {
		public const string PrivateContentSizePlaceholder = "{PrivateContentSize}";
		public const string PchPlaceholder = "{PCH}";
		public const string MihPlaceholder = "{MIH}";
		public const string AphPlaceholder = "{APH}";
		public const string UrchPlaceholder = "{URCH}";
		public const string RchPlaceholder = "{RCH}";

		public static void Fill (
			string nftDescriptorFilePath,
			string pcFilePath, string miFilePath, string apFilePath,
			string urcFilePath, string rcFilePath, Action<string,bool,bool> progressWriter
		) {
			progressWriter ("", false, true);
			progressWriter ("Computing information for the NFT descriptor file \"" + nftDescriptorFilePath + "\":", false, true);

			string pchSha256 = FileHasher.GetSha256 (pcFilePath, progressWriter);
			// The mi and ap paths are optional: a null or empty path skips hashing, and that
			// file's placeholder is replaced with an empty string.
			string mihSha256 = String.IsNullOrEmpty (miFilePath) ? "" : FileHasher.GetSha256 (miFilePath, progressWriter);
			string aphSha256 = String.IsNullOrEmpty (apFilePath) ? "" : FileHasher.GetSha256 (apFilePath, progressWriter);
			string urchSha256 = FileHasher.GetSha256 (urcFilePath, progressWriter);
			string rchSha256 = FileHasher.GetSha256 (rcFilePath, progressWriter);

			string descriptor = File.ReadAllText (nftDescriptorFilePath);
			// The size placeholder reflects only the rc file, formatted as short text.
			string sizeStr = GetFileSize (rcFilePath);

			// Replace swaps every occurrence of a token; a token absent from the descriptor simply
			// changes nothing.
			descriptor = descriptor.Replace (NftDescriptorPostPackingFiller.PrivateContentSizePlaceholder, sizeStr);

			descriptor = descriptor.Replace (NftDescriptorPostPackingFiller.PchPlaceholder, pchSha256);
			descriptor = descriptor.Replace (NftDescriptorPostPackingFiller.MihPlaceholder, mihSha256);
			descriptor = descriptor.Replace (NftDescriptorPostPackingFiller.AphPlaceholder, aphSha256);
			descriptor = descriptor.Replace (NftDescriptorPostPackingFiller.UrchPlaceholder, urchSha256);
			descriptor = descriptor.Replace (NftDescriptorPostPackingFiller.RchPlaceholder, rchSha256);
			// The descriptor is overwritten in place with the filled-in text.
			File.WriteAllText (nftDescriptorFilePath, descriptor);

			progressWriter ("Finished filling in the NFT descriptor file.", false, true);
			progressWriter ("", false, true);
		}

		private static string GetFileSize (string filePath) {
			return RoundSizeTo2Digits (new FileInfo (filePath).Length);
		}

		/// <summary>
		/// Formats a byte count in decimal units (1 KB = 1000 bytes), keeping about two significant
		/// digits or more. For example, 123,456,789 gives "123 MB" and 2,500,000 gives "2.5 MB".
		/// Counts of 1e18 and above use exponent notation.
		/// </summary>
		private static string RoundSizeTo2Digits (long x) {
			if (Double.IsNaN (x)) {
				return "-";
			}

			double y = Math.Abs (x);
			if (y >= 1e18) {
				return x.ToString ("e2");
			}
			if (y >= 1e17) {
				return (x / 1e15).ToString ("0 PB");
			}
			if (y >= 1e16) {
				return (x / 1e15).ToString ("0 PB");
			}
			if (y >= 1e15) {
				return (x / 1e15).ToString ("0.# PB");
			}
			if (y >= 1e14) {
				return (x / 1e12).ToString ("0 TB");
			}
			if (y >= 1e13) {
				return (x / 1e12).ToString ("0 TB");
			}
			if (y >= 1e12) {
				return (x / 1e12).ToString ("0.# TB");
			}
			if (y >= 1e11) {
				return (x / 1e9).ToString ("0 GB");
			}
			if (y >= 1e10) {
				return (x / 1e9).ToString ("0 GB");
			}
			if (y >= 1e9) {
				return (x / 1e9).ToString ("0.# GB");
			}
			if (y >= 1e8) {
				return (x / 1e6).ToString ("0 MB");
			}
			if (y >= 1e7) {
				return (x / 1e6).ToString ("0 MB");
			}
			if (y >= 1e6) {
				return (x / 1e6).ToString ("0.# MB");
			}
			if (y >= 1e5) {
				return (x / 1e3).ToString ("0 KB");
			}
			if (y >= 1e3) {
				// Counts from 1,000 to 99,999 stay in bytes with an apostrophe as thousands
				// separator, so 1234 gives "1'234".
				return x.ToString ("0|000").Replace ('|', '\'');
			}
			if (y >= 1e2) {
				return (x / 1e0).ToString ("0");
			}
			if (y >= 1e1) {
				return x.ToString ("0");
			}
			if (y >= 1e0) {
				return x.ToString ("0.#");
			}
			return "0";
		}
	}
}
