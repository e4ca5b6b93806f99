/*
 * Joins the generative-art and NFT packer batch texts with a blank line between them, writes the
 * result to the given batch file and, when asked, runs it through FileUtil.RunFile.
 */
namespace Lanralor.Processing.NftTools;

public static class PackerManager
{
  public static void Pack(string packerBatchFilePath, string genartPackerBatch, string nftPackerBatch, bool runPackerBatch)
  {
    string packerBatch = genartPackerBatch + Environment.NewLine + Environment.NewLine + nftPackerBatch;

    if (global::Got.Libraries.TextUtil.IsEmpty(packerBatch))
    {
      return;
    }

    File.WriteAllText(packerBatchFilePath, packerBatch);

    if (runPackerBatch)
    {
      global::Got.Libraries.FileUtil.RunFile(packerBatchFilePath, false);
    }
  }
}
