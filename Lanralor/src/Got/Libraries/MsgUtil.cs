/*
 * Thin wrappers over MessageBox.Show for yes/no questions, overwrite confirmation, and
 * information, error and warning boxes with fixed captions.
 */
namespace Got.Libraries
{
	using System.Windows.Forms;
	using System.IO;

	public static class MsgUtil
	{
		public static bool QueryYes(
			string pDesc,
			string pTitle)
		{
			// Only an empty title is replaced with "Query"; a null title is passed through
			// unchanged.
			if (pTitle == "") {
				pTitle = "Query";
			}
			// True only for the Yes button; No or closing the box gives false.
			return
				MessageBox.Show(
					pDesc,
					pTitle,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question
				)
				==
				DialogResult.Yes;
		}

		public static DialogResult QueryYesNoCancel(
			string descArg,
			string titleArg)
		{
			if (titleArg == "") {
				titleArg = "Query";
			}
			return
				MessageBox.Show(
					descArg,
					titleArg,
					MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Question
				);
		}

		public static DialogResult QueryYesNo(
			string descArg,
			string titleArg)
		{
			if (titleArg == "") {
				titleArg = "Query";
			}
			return
				MessageBox.Show(
					descArg,
					titleArg,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question
				);
		}

		public static bool QueryOverwrite(
			string fileNameArg,
			bool deleteIfYesArg)
		{
			// Only the file name, not its folder, appears in the question.
			bool r = QueryYes(
			   string.Format(
				   "File \"{0}\" already exists. Do you want to OVERWRITE it?",
				   Path.GetFileName(
					   fileNameArg)),
			   "Query overwrite permission"
			);
			// With deleteIfYesArg the file is deleted on Yes, and a failed delete is ignored, so a
			// true result does not guarantee the file is gone.
			if(
				deleteIfYesArg & r) {
				try {
					File.Delete(
						fileNameArg);
				} catch { }
			}
			return r;
		}

		public static void ShowInfo(
			string pText)
			=> MessageBox.Show(
				pText,
				"Information",
				MessageBoxButtons.OK,
				MessageBoxIcon.Information);

		public static void ShowError(
			string pDesc)
			=> MessageBox.Show(
				pDesc,
				"Error",
				MessageBoxButtons.OK,
				MessageBoxIcon.Error);

		public static void ShowWarn(
			string pDesc)
			=> MessageBox.Show(
				pDesc,
				"Warning",
				MessageBoxButtons.OK,
				MessageBoxIcon.Warning);
	}
}
