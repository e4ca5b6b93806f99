/*
 * Command-line entry point that passes six positional paths (descriptor, then pc, mi, ap, urc, rc)
 * to the descriptor filler and prints its progress to the console.
 */
using System;
using Lanralor.NftTools;

namespace Lanralor.NftTools {
	class Program {
		static void Main (string[] args) {
			string descriptorPath = args[0];
			string pcFilePath = args[1];
			string miFilePath = args[2];
			string apFilePath = args[3];
			string urcFilePath = args[4];
			string rcFilePath = args[5];

			NftDescriptorPostPackingFiller.Fill (
				descriptorPath,
				pcFilePath, miFilePath, apFilePath, urcFilePath, rcFilePath,
				ProgressWriter
			);
		}

		/// <summary>
		/// When keepCursorInPlace is set, the text is written and the cursor is moved back, so the
		/// next percentage overwrites it on the same line.
		/// </summary>
		private static void ProgressWriter (string progress, bool keepCursorInPlace, bool endWithNewLine) {
			if (keepCursorInPlace) {
				var cursor = Console.GetCursorPosition();
				Console.Write (progress);
				Console.SetCursorPosition (cursor.Left, cursor.Top);
			}
			else if (endWithNewLine) {
				Console.WriteLine (progress);
			}
			else {
				Console.Write (progress);
			}
		}
	}
}
