/*
 * Writes Rgb48 images to memory or disk as BMP, PNG or JPEG, optionally resized, with an ICC
 * profile and project/author text attached before encoding. SavePng and SaveJpg do the file
 * writing: each resizes into a temporary clone only when a positive target size differs, sets
 * metadata on the image it saves, encodes it, then disposes the clone. The public batch methods
 * fan one source image out into many files (master, sized copies, print and sRGB conversions,
 * signed covers, gallery, thumbnail and mosaics) by calling those two in a fixed order. When no
 * resize is needed, metadata is written onto the caller's own image and stays there between calls.
 */
using Lanralor.AdvancedImageProcessing;
using Got.Libraries;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Bmp;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.Metadata.Profiles.Exif;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using System;
using System.Collections.Generic;
using System.IO;

namespace Lanralor.Processing.ImageProcessing
{
	public static class ImageSaver
	{
		/// <summary>
		/// The quality SaveJpg encodes with.
		/// </summary>
		public const int JpegQuality = 95;

		public const bool SavePngsWithoutCompression = false;

		/// <summary>
		/// Encodes the image as a 24-bit BMP in memory, so each 16-bit Rgb48 channel is reduced to
		/// 8 bits; ToArray copies the written bytes out while the stream is still open.
		/// </summary>
		public static byte[] GetBitmapBuffer(Image<Rgb48> image)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				BmpEncoder bmpEncoder = new BmpEncoder
				{
					BitsPerPixel = BmpBitsPerPixel.Pixel24
				};
				image.SaveAsBmp(memoryStream, bmpEncoder);
				return memoryStream.ToArray();
			}
		}

		/// <summary>
		/// Encodes a 16-bit PNG in memory so the full Rgb48 channel depth is kept; Level0 stores
		/// the data without deflate compression, and no interlacing is used.
		/// </summary>
		public static byte[] GetPngBuffer(Image<Rgb48> image)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				PngEncoder pngEncoder = new PngEncoder
				{
					CompressionLevel = PngCompressionLevel.Level0,
					InterlaceMethod = PngInterlaceMode.None,
					TransparentColorMode = PngTransparentColorMode.Preserve,
					BitDepth = PngBitDepth.Bit16
				};
				image.SaveAsPng(memoryStream, pngEncoder);
				return memoryStream.ToArray();
			}
		}

		/// <summary>
		/// Writes the same image as a PNG and then as a JPEG with the same size and metadata
		/// inputs; useRgb24ForPng affects only the PNG.
		/// </summary>
		public static void SavePngAndJpg(Image<Rgb48> image, string pngFilePath, string jpgFilePath, string colorProfileFilePathToAddInPng, string colorProfileFilePathToAddInJpg, string project, string author, bool useRgb24ForPng, int newWidth, int newHeight, Action<string> progressReporter)
		{
			// An empty JPEG path is derived from the PNG path, e.g. "out/master.png" becomes
			// "out/master.jpg".
			if (TextUtil.IsEmpty(jpgFilePath))
			{
				jpgFilePath = Path.ChangeExtension(pngFilePath, ".jpg");
			}
			ImageSaver.SavePng(image, pngFilePath, colorProfileFilePathToAddInPng, project, author, useRgb24ForPng, newWidth, newHeight, progressReporter);
			ImageSaver.SaveJpg(image, jpgFilePath, colorProfileFilePathToAddInJpg, project, author, newWidth, newHeight, progressReporter);
		}

		/// <summary>
		/// Writes one PNG. A width or height of 0 or less never triggers a resize on its own;
		/// progressReporter may be null.
		/// </summary>
		public static void SavePng(Image<Rgb48> image, string filePath, string colorProfileFilePathToAdd, string project, string author, bool useRgb24ForPng, int newWidth, int newHeight, Action<string> progressReporter)
		{
			if (progressReporter != null)
			{
				progressReporter("Saving \"" + Path.GetFileName(filePath) + "\"...");
			}
			Image<Rgb48> imageToSave = image;
			bool isResizedCopy = false;
			try
			{
				// Resize only when a positive target differs from the current size. For a
				// 4000x3000 image with newWidth 1000 and newHeight 0 the first test is true, and
				// the clone becomes 1000x750 because ImageSharp keeps the aspect ratio for a 0
				// dimension.
				if ((newWidth > 0 && newWidth != image.Width) || (newHeight > 0 && newHeight != image.Height))
				{
					imageToSave = ImageSaver.ResizeClone(image, newWidth, newHeight);
					isResizedCopy = true;
				}
				// Without a resize this assigns onto the caller's image, so the profile remains on
				// it after the call until the next save replaces it.
				imageToSave.Metadata.IccProfile = FileResources.GetColorProfile(colorProfileFilePathToAdd);
				if (TextUtil.HasText(project) || TextUtil.HasText(author))
				{
					PngMetadata pngMetadata = imageToSave.Metadata.GetPngMetadata();
					// Clearing drops text entries left by an earlier save of the same image, so
					// project and author are not added twice.
					pngMetadata.TextData.Clear();
					if (TextUtil.HasText(project))
					{
						pngMetadata.TextData.Add(new PngTextData("Project", project, null, null));
					}
					if (TextUtil.HasText(author))
					{
						pngMetadata.TextData.Add(new PngTextData("Author", author, null, null));
					}
					if (TextUtil.HasText(author))
					{
						pngMetadata.TextData.Add(new PngTextData("Copyright", author, null, null));
					}
				}
				PngEncoder pngEncoder = new PngEncoder
				{
					CompressionLevel = PngCompressionLevel.Level1,
					InterlaceMethod = PngInterlaceMode.None,
					TransparentColorMode = PngTransparentColorMode.Preserve,
					BitDepth = (useRgb24ForPng ? PngBitDepth.Bit8 : null)
				};
				imageToSave.SaveAsPng(filePath, pngEncoder);
			}
			finally
			{
				// Only the clone made above is disposed; the caller's image stays owned by the
				// caller.
				if (isResizedCopy)
				{
					imageToSave.Dispose();
				}
			}
		}

		/// <summary>
		/// Writes one JPEG at JpegQuality, using the same resize and profile rules as SavePng.
		/// </summary>
		public static void SaveJpg(Image<Rgb48> image, string filePath, string colorProfileFilePathToAdd, string project, string author, int newWidth, int newHeight, Action<string> progressReporter)
		{
			if (progressReporter != null)
			{
				progressReporter("Saving \"" + Path.GetFileName(filePath) + "\"...");
			}
			Image<Rgb48> imageToSave = image;
			bool isResizedCopy = false;
			try
			{
				if ((newWidth > 0 && newWidth != image.Width) || (newHeight > 0 && newHeight != image.Height))
				{
					imageToSave = ImageSaver.ResizeClone(image, newWidth, newHeight);
					isResizedCopy = true;
				}
				imageToSave.Metadata.IccProfile = FileResources.GetColorProfile(colorProfileFilePathToAdd);
				// With neither project nor author, the image's existing ExifProfile is left in
				// place, including one set by an earlier SaveJpg on the same image.
				if (TextUtil.HasText(project) || TextUtil.HasText(author))
				{
					// A fresh profile replaces any EXIF data the image carried once it is assigned
					// below, so only the tags set here are written.
					ExifProfile exifProfile = new ExifProfile();
					if (TextUtil.HasText(project))
					{
						exifProfile.SetValue(ExifTag.Software, project);
					}
					if (TextUtil.HasText(author))
					{
						exifProfile.SetValue(ExifTag.Artist, author);
					}
					if (TextUtil.HasText(author))
					{
						exifProfile.SetValue(ExifTag.Copyright, author);
					}
					imageToSave.Metadata.ExifProfile = exifProfile;
				}
				JpegEncoder jpegEncoder = new JpegEncoder
				{
					ColorType = JpegColorType.YCbCrRatio444,
					Quality = JpegQuality
				};
				imageToSave.SaveAsJpeg(filePath, jpegEncoder);
			}
			finally
			{
				if (isResizedCopy)
				{
					imageToSave.Dispose();
				}
			}
		}

		/// <summary>
		/// Produces the full output set for one image, in this order: master PNG and JPEG, print
		/// conversions, secondary sizes, JPEGs with a null profile path, signed cover, sRGB cover,
		/// gallery, thumbnail, then mosaics when requested.
		/// </summary>
		public static void SaveNftImages(Image<Rgb48> image, IList<int> secondaryImageWidths, IList<int> noColorProfileImageWidths, int coverWidth, int galleryWidth, int thumbnailWidth, int secondaryMosaicsWidth, IList<int> printImageWidths, string colorProfileFilePathToAdd, string project, string author, string masterImageFilePath, string secondaryImageFilePathTemplate, string noColorProfileImageFilePathTemplate, string coverFilePath, string sRgbCoverFilePath, string galleryFilePath, string thumbnailFilePath, bool generateMosaics, string mosaicFilePathTemplate, string secondaryMosaicsFilePathTemplate, string noColorProfileMosaicFilePathTemplate, string mosaicCoverFilePath, string mosaicGalleryFilePath, string mosaicThumbnailFilePath, string mosaicConfigurationFilePathTemplate, string printImageFilePathTemplate, IList<int> mosaicColumns, IList<int> mosaicRows, int numberOfMosaicsForEachGridSize, AreaAverageColor frameAverageColor, SignatureWriterConfiguration signatureWriterConfiguration, SignatureColors signatureColors, Action<string> progressReporter)
		{
			// Each target width is passed through MathLib.Lowest together with image.Width, and
			// these adjusted values are also the ones handed to SaveMosaics.
			coverWidth = MathLib.Lowest(coverWidth, image.Width);
			galleryWidth = MathLib.Lowest(galleryWidth, image.Width);
			thumbnailWidth = MathLib.Lowest(thumbnailWidth, image.Width);
			secondaryMosaicsWidth = MathLib.Lowest(secondaryMosaicsWidth, image.Width);
			// A width and height of 0 mean no resize, so the master files keep the source
			// dimensions.
			ImageSaver.SavePngAndJpg(image, masterImageFilePath, null, colorProfileFilePathToAdd, colorProfileFilePathToAdd, project, author, false, 0, 0, progressReporter);
			// Print copies are converted from the embedded profile to the "Adobe" profile;
			// SavePrintImages writes nothing when its template is empty.
			ImageSaver.SavePrintImages(image, printImageWidths, colorProfileFilePathToAdd, "Adobe", project, author, printImageFilePathTemplate, progressReporter);
			foreach (int secondaryImageWidth in secondaryImageWidths)
			{
				int imageWidth = MathLib.Lowest(secondaryImageWidth, image.Width);
				// The template's {0} receives ImageSizeParser.ToString of the width, giving one
				// PNG and JPEG pair per listed width.
				string filePath = string.Format(secondaryImageFilePathTemplate, ImageSizeParser.ToString(imageWidth));
				ImageSaver.SavePngAndJpg(image, filePath, null, colorProfileFilePathToAdd, colorProfileFilePathToAdd, project, author, false, imageWidth, 0, progressReporter);
			}
			foreach (int noColorProfileImageWidth in noColorProfileImageWidths)
			{
				int imageWidth = MathLib.Lowest(noColorProfileImageWidth, image.Width);
				string noColorProfileFilePath = string.Format(noColorProfileImageFilePathTemplate, ImageSizeParser.ToString(imageWidth));
				// Only a JPEG is written here, with null as the profile path; it still gets the
				// project and author EXIF tags.
				ImageSaver.SaveJpg(image, noColorProfileFilePath, null, project, author, imageWidth, 0, progressReporter);
			}
			SignatureWriter.CanWriteSignature(signatureWriterConfiguration, author, true);
			// The cover is saved from the signature result's image, which is disposed together
			// with the result when the block ends.
			using (SignatureResult signatureResult = SignatureWriter.WriteSignatureOnImage(image, signatureWriterConfiguration, signatureColors, author, true))
			{
				ImageSaver.SavePngAndJpg(signatureResult.Image, coverFilePath, null, colorProfileFilePathToAdd, colorProfileFilePathToAdd, project, author, false, coverWidth, 0, progressReporter);
			}
			// Converts from the embedded profile to the "Srgb" profile and saves a JPEG at the
			// cover width; skipped when sRgbCoverFilePath is empty.
			ImageSaver.ConvertColorProfileAndSaveImage(image, sRgbCoverFilePath, coverWidth, colorProfileFilePathToAdd, "Srgb", project, author, progressReporter);
			ImageSaver.SaveJpg(image, galleryFilePath, colorProfileFilePathToAdd, project, author, galleryWidth, 0, progressReporter);
			ImageSaver.SaveJpg(image, thumbnailFilePath, colorProfileFilePathToAdd, project, author, thumbnailWidth, 0, progressReporter);
			// When signatureColors is null, both lightness values passed to SaveMosaics are null.
			if (generateMosaics)
			{
				ImageSaver.SaveMosaics(image, secondaryMosaicsWidth, coverWidth, galleryWidth, thumbnailWidth, colorProfileFilePathToAdd, project, author, mosaicFilePathTemplate, secondaryMosaicsFilePathTemplate, noColorProfileMosaicFilePathTemplate, mosaicCoverFilePath, mosaicGalleryFilePath, mosaicThumbnailFilePath, mosaicConfigurationFilePathTemplate, mosaicColumns, mosaicRows, numberOfMosaicsForEachGridSize, frameAverageColor, signatureWriterConfiguration, (signatureColors == null) ? null : new int?(signatureColors.BackgroundColorLightnessShift), (signatureColors == null) ? null : signatureColors.BorderColorLightnessOverrideDistance, progressReporter);
			}
		}

		/// <summary>
		/// Smaller variant of SaveNftImages: master as PNG only, cover as PNG and JPEG (signed when
		/// SignatureWriter allows it, plain otherwise), gallery and thumbnail JPEGs, and optional
		/// mosaics.
		/// </summary>
		public static void SaveMasterImageAndCoverAndGalleryAndThumbnail(Image<Rgb48> image, int coverWidth, int galleryWidth, int thumbnailWidth, int secondaryMosaicsWidth, string colorProfileFilePathToAdd, string project, string author, string masterImageFilePath, string coverFilePath, string galleryFilePath, string thumbnailFilePath, bool generateMosaics, string mosaicFilePathTemplate, string secondaryMosaicsFilePathTemplate, string noColorProfileMosaicFilePathTemplate, string mosaicCoverFilePath, string mosaicGalleryFilePath, string mosaicThumbnailFilePath, string mosaicConfigurationFilePathTemplate, IList<int> mosaicColumns, IList<int> mosaicRows, int numberOfMosaicsForEachGridSize, AreaAverageColor frameAverageColor, SignatureWriterConfiguration signatureWriterConfiguration, SignatureColors signatureColors, Action<string> progressReporter)
		{
			coverWidth = MathLib.Lowest(coverWidth, image.Width);
			galleryWidth = MathLib.Lowest(galleryWidth, image.Width);
			thumbnailWidth = MathLib.Lowest(thumbnailWidth, image.Width);
			secondaryMosaicsWidth = MathLib.Lowest(secondaryMosaicsWidth, image.Width);
			ImageSaver.SavePng(image, masterImageFilePath, colorProfileFilePathToAdd, project, author, false, 0, 0, progressReporter);
			if (SignatureWriter.CanWriteSignature(signatureWriterConfiguration, author, false))
			{
				using (SignatureResult signatureResult = SignatureWriter.WriteSignatureOnImage(image, signatureWriterConfiguration, signatureColors, author, true))
				{
					ImageSaver.SavePngAndJpg(signatureResult.Image, coverFilePath, null, colorProfileFilePathToAdd, colorProfileFilePathToAdd, project, author, false, coverWidth, 0, progressReporter);
				}
			}
			else
			{
				ImageSaver.SavePngAndJpg(image, coverFilePath, null, colorProfileFilePathToAdd, colorProfileFilePathToAdd, project, author, false, coverWidth, 0, progressReporter);
			}
			ImageSaver.SaveJpg(image, galleryFilePath, colorProfileFilePathToAdd, project, author, galleryWidth, 0, progressReporter);
			ImageSaver.SaveJpg(image, thumbnailFilePath, colorProfileFilePathToAdd, project, author, thumbnailWidth, 0, progressReporter);
			if (generateMosaics)
			{
				ImageSaver.SaveMosaics(image, secondaryMosaicsWidth, coverWidth, galleryWidth, thumbnailWidth, colorProfileFilePathToAdd, project, author, mosaicFilePathTemplate, secondaryMosaicsFilePathTemplate, noColorProfileMosaicFilePathTemplate, mosaicCoverFilePath, mosaicGalleryFilePath, mosaicThumbnailFilePath, mosaicConfigurationFilePathTemplate, mosaicColumns, mosaicRows, numberOfMosaicsForEachGridSize, frameAverageColor, signatureWriterConfiguration, (signatureColors == null) ? null : new int?(signatureColors.BackgroundColorLightnessShift), (signatureColors == null) ? null : signatureColors.BorderColorLightnessOverrideDistance, progressReporter);
			}
		}

		/// <summary>
		/// Loads a file as Rgb48 and rewrites it as a PNG or JPEG with profile, project/author
		/// metadata and an optional signature, resized to newWidth when that is positive and
		/// differs; no progress is reported.
		/// </summary>
		public static void IncludeColorProfileAndAuthor(string filePathToLoad, string filePathToSave, bool writeSignature, SignatureWriterConfiguration signatureWriterConfiguration, string colorProfileFilePathToAdd, string project, string author, bool saveAsPng, bool useRgb24ForPng, int newWidth)
		{
			using (Image<Rgb48> image = Image.Load<Rgb48>(filePathToLoad))
			{
				if (writeSignature)
				{
					SignatureWriterConfiguration configuration = signatureWriterConfiguration;
					// Colors come from two passes: when the configuration allows the whole frame,
					// a first GetColors call yields an AreaAverageColor that seeds the second
					// call; otherwise the second call gets null.
					SignatureColors entireFrameColors = (configuration.SignatureChromaMayUseEntireFrame ? SignatureWriter.GetColors(image, null, configuration, 0, null, author, true) : null);
					SignatureColors colors = SignatureWriter.GetColors(image, (entireFrameColors != null) ? entireFrameColors.AreaAverageColor : null, configuration, 0, null, author, false);
					SignatureWriter.CanWriteSignature(signatureWriterConfiguration, author, true);
					using (SignatureResult signatureResult = SignatureWriter.WriteSignatureOnImage(image, configuration, colors, author, true))
					{
						if (saveAsPng)
						{
							ImageSaver.SavePng(signatureResult.Image, filePathToSave, colorProfileFilePathToAdd, project, author, useRgb24ForPng, newWidth, 0, null);
						}
						else
						{
							ImageSaver.SaveJpg(signatureResult.Image, filePathToSave, colorProfileFilePathToAdd, project, author, newWidth, 0, null);
						}
						// Returning here skips the unsigned save below, so one file is written
						// either way.
						return;
					}
				}
				if (saveAsPng)
				{
					ImageSaver.SavePng(image, filePathToSave, colorProfileFilePathToAdd, project, author, useRgb24ForPng, newWidth, 0, null);
					return;
				}
				ImageSaver.SaveJpg(image, filePathToSave, colorProfileFilePathToAdd, project, author, newWidth, 0, null);
			}
		}

		/// <summary>
		/// Converts between two ICC profiles through their resolved URIs and saves the result as a
		/// JPEG whose width goes through MathLib.Lowest; nothing happens when the save path is
		/// empty.
		/// </summary>
		private static void ConvertColorProfileAndSaveImage(Image<Rgb48> image, string filePathToSave, int newImageWidth, string sourceColorProfileFilePath, string targetColorProfileFilePath, string project, string author, Action<string> progressReporter)
		{
			if (TextUtil.IsEmpty(filePathToSave))
			{
				return;
			}
			Uri sourceColorProfileUri = FileResources.GetColorProfileUri(sourceColorProfileFilePath);
			Uri targetColorProfileUri = FileResources.GetColorProfileUri(targetColorProfileFilePath);
			using (Image<Rgb48> convertedImage = BitmapIccConverter.ConvertBetweenIccProfilesToImageSharp48(image, sourceColorProfileUri, targetColorProfileUri))
			{
				int newWidth = MathLib.Lowest(newImageWidth, image.Width);
				// Null is passed as the profile path for the converted JPEG.
				ImageSaver.SaveJpg(convertedImage, filePathToSave, null, project, author, newWidth, 0, progressReporter);
			}
		}

		/// <summary>
		/// Converts the image to the print profile once and reuses that copy for every listed
		/// width, embedding the print profile in each PNG and JPEG pair.
		/// </summary>
		private static void SavePrintImages(Image<Rgb48> image, IList<int> printImageWidths, string sourceColorProfileFilePath, string printColorProfileFilePath, string project, string author, string printImageFilePathTemplate, Action<string> progressReporter)
		{
			if (TextUtil.IsEmpty(printImageFilePathTemplate))
			{
				return;
			}
			Uri sourceColorProfileUri = FileResources.GetColorProfileUri(sourceColorProfileFilePath);
			Uri targetColorProfileUri = FileResources.GetColorProfileUri(printColorProfileFilePath);
			using (Image<Rgb48> convertedImage = BitmapIccConverter.ConvertBetweenIccProfilesToImageSharp48(image, sourceColorProfileUri, targetColorProfileUri))
			{
				foreach (int printImageWidth in printImageWidths)
				{
					int imageWidth = MathLib.Lowest(printImageWidth, image.Width);
					string filePath = string.Format(printImageFilePathTemplate, ImageSizeParser.ToString(imageWidth));
					ImageSaver.SavePngAndJpg(convertedImage, filePath, null, printColorProfileFilePath, printColorProfileFilePath, project, author, false, imageWidth, 0, progressReporter);
				}
			}
		}

		private static void SaveMosaics(Image<Rgb48> image, int secondaryMosaicsWidth, int mosaicCoverWidth, int mosaicGalleryWidth, int mosaicThumbnailWidth, string colorProfileFilePathToAdd, string project, string author, string mosaicFilePathTemplate, string secondaryMosaicsFilePathTemplate, string noColorProfileMosaicFilePathTemplate, string mosaicCoverFilePath, string mosaicGalleryFilePath, string mosaicThumbnailFilePath, string mosaicConfigurationFilePathTemplate, IList<int> mosaicColumns, IList<int> mosaicRows, int numberOfMosaicsForEachGridSize, AreaAverageColor frameAverageColor, SignatureWriterConfiguration signatureWriterConfiguration, int? backgroundColorLightnessShift, int? borderColorLightnessOverrideDistance, Action<string> progressReporter)
		{
			// Column and row lists are paired by index, so their lengths must match.
			if (mosaicColumns.Count != mosaicRows.Count)
			{
				throw new ArgumentException("mosaicColumns.Count != mosaicRows.Count");
			}
			secondaryMosaicsWidth = MathLib.Lowest(secondaryMosaicsWidth, image.Width);
			mosaicCoverWidth = MathLib.Lowest(mosaicCoverWidth, image.Width);
			mosaicGalleryWidth = MathLib.Lowest(mosaicGalleryWidth, image.Width);
			mosaicThumbnailWidth = MathLib.Lowest(mosaicThumbnailWidth, image.Width);
			for (int i = 0; i < mosaicColumns.Count; i++)
			{
				int columns = mosaicColumns[i];
				// A row count of 0 or less is replaced by one derived from the image's aspect
				// ratio.
				int mosaicRowsWithAspectRatio = ImageSaver.GetMosaicRowsWithAspectRatio(image.Width, image.Height, mosaicRows[i], columns);
				for (int j = 0; j < numberOfMosaicsForEachGridSize; j++)
				{
					// Numbers run from 1 across all grid sizes: with 3 mosaics per size, i=1 and
					// j=0 give mosaic 4.
					int mosaicNumber = i * numberOfMosaicsForEachGridSize + j + 1;
					// Only mosaic 1 gets the full output set (PNG and JPEG, JPEG with a null
					// profile path, cover, gallery, thumbnail); every later mosaic gets a single
					// secondary JPEG.
					bool isFirstMosaic = mosaicNumber == 1;
					string configurationFilePath = string.Format(mosaicConfigurationFilePathTemplate, mosaicNumber);
					if (progressReporter != null)
					{
						progressReporter(string.Format("Generating mosaic #{0}...", mosaicNumber));
					}
					if (isFirstMosaic)
					{
						MosaicConfiguration mosaicConfiguration;
						using (Image<Rgb48> mosaic = MosaicGenerator.Generate(image, mosaicRowsWithAspectRatio, columns, out mosaicConfiguration))
						{
							// Each mosaic's configuration is saved under the same number as its
							// images.
							mosaicConfiguration.Save(configurationFilePath);
							string filePath = string.Format(mosaicFilePathTemplate, mosaicNumber);
							ImageSaver.SavePngAndJpg(mosaic, filePath, null, colorProfileFilePathToAdd, colorProfileFilePathToAdd, project, author, false, 0, 0, progressReporter);
							string noColorProfileFilePath = string.Format(noColorProfileMosaicFilePathTemplate, mosaicNumber);
							ImageSaver.SaveJpg(mosaic, noColorProfileFilePath, null, project, author, 0, 0, progressReporter);
							// Each derived output needs both a positive width and a non-empty
							// path.
							if (mosaicCoverWidth > 0 && TextUtil.HasText(mosaicCoverFilePath))
							{
								if (SignatureWriter.CanWriteSignature(signatureWriterConfiguration, author, false))
								{
									// Signature colors are computed on the mosaic itself, seeded
									// with the source frame's average color.
									SignatureColors colors = SignatureWriter.GetColors(mosaic, frameAverageColor, signatureWriterConfiguration, backgroundColorLightnessShift.Value, borderColorLightnessOverrideDistance, author, false);
									using (SignatureResult signatureResult = SignatureWriter.WriteSignatureOnImage(mosaic, signatureWriterConfiguration, colors, author, true))
									{
										ImageSaver.SavePngAndJpg(signatureResult.Image, mosaicCoverFilePath, null, colorProfileFilePathToAdd, colorProfileFilePathToAdd, project, author, false, mosaicCoverWidth, 0, progressReporter);
									}
								}
								else
								{
									ImageSaver.SavePngAndJpg(mosaic, mosaicCoverFilePath, null, colorProfileFilePathToAdd, colorProfileFilePathToAdd, project, author, false, mosaicCoverWidth, 0, progressReporter);
								}
							}
							if (mosaicGalleryWidth > 0 && TextUtil.HasText(mosaicGalleryFilePath))
							{
								ImageSaver.SaveJpg(mosaic, mosaicGalleryFilePath, colorProfileFilePathToAdd, project, author, mosaicGalleryWidth, 0, progressReporter);
							}
							if (mosaicThumbnailWidth > 0 && TextUtil.HasText(mosaicThumbnailFilePath))
							{
								ImageSaver.SaveJpg(mosaic, mosaicThumbnailFilePath, colorProfileFilePathToAdd, project, author, mosaicThumbnailWidth, 0, progressReporter);
							}
						}
					}
					else
					{
						MosaicConfiguration mosaicConfiguration;
						using (Image<Rgb48> mosaic = MosaicGenerator.Generate(image, mosaicRowsWithAspectRatio, columns, out mosaicConfiguration))
						{
							mosaicConfiguration.Save(configurationFilePath);
							string secondaryMosaicFilePath = string.Format(secondaryMosaicsFilePathTemplate, mosaicNumber);
							// GetAlignedSize supplies both width and height, so the secondary JPEG
							// is resized to an explicit size instead of by width alone.
							var alignedSize = MosaicGenerator.GetAlignedSize(image, mosaicRowsWithAspectRatio, columns, secondaryMosaicsWidth);
							ImageSaver.SaveJpg(mosaic, secondaryMosaicFilePath, colorProfileFilePathToAdd, project, author, alignedSize.Item1, alignedSize.Item2, progressReporter);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns a Lanczos3-resized clone when a positive target differs from the current size,
		/// otherwise the same instance; callers dispose the result only when it is a clone.
		/// </summary>
		private static Image<Rgb48> ResizeClone(Image<Rgb48> image, int newWidth, int newHeight)
		{
			if ((newWidth > 0 && newWidth != image.Width) || (newHeight > 0 && newHeight != image.Height))
			{
				// A 0 dimension tells ImageSharp to derive it from the other one and keep the
				// aspect ratio.
				return image.Clone((IImageProcessingContext x) => x.Resize(newWidth, newHeight, KnownResamplers.Lanczos3));
			}
			return image;
		}

		/// <summary>
		/// Keeps a positive row count; otherwise derives rows so that rows/columns matches
		/// height/width, e.g. 8 columns on a 4000x3000 image give 8*3000/4000 = 6 rows.
		/// </summary>
		private static int GetMosaicRowsWithAspectRatio(int renderWidth, int renderHeight, int mosaicRows, int mosaicColumns)
		{
			if (mosaicRows <= 0)
			{
				return MathLib.RoundInt((double)mosaicColumns * renderHeight / (double)renderWidth);
			}
			return mosaicRows;
		}
	}
}
