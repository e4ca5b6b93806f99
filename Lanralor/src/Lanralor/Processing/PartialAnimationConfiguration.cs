/*
 * Describes which part of an animation to generate: an on/off flag, a one-based segment number,
 * and a one-based, inclusive frame range within that segment. Each value sits in a nullable
 * backing field that its getter fills with a default on first read, and each numeric setter
 * rejects values below one. The frame range is checked against real frame counts only when
 * Validate receives the per-segment counts, and only while GeneratePartial is true.
 */
using Lanralor.Dependz;
using System;
using System.ComponentModel;

namespace Lanralor.Processing
{
	/// <summary>
	/// A partial animation configuration.
	/// </summary>
	public class PartialAnimationConfiguration : IPartialAnimationConfiguration
	{
		/// <summary>
		/// Null means the value was never set or read; the getters replace null with defaults
		/// matching the DefaultValue attributes (false, 1, 1, 2), so even a read changes the stored
		/// state, and Clone copies these nullable fields as values.
		/// </summary>
		private bool? _GeneratePartial;
		private int? _OnlySegmentNumber;
		private int? _FromFrameNumber;
		private int? _ToFrameNumber;

		/// <inheritdoc cref="IPartialAnimationConfiguration.GeneratePartial"/>
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		[Description("If this is true then the generated animation will be partial. If this is true then the animation destination folder isn't cleared when the generation starts, so the previously generated frames are preserved. If this is false then the animation destination folder is cleared when the generation starts.")]
		public bool GeneratePartial
		{
			get
			{
				if (!_GeneratePartial.HasValue)
				{
					_GeneratePartial = false;
				}

				return _GeneratePartial.Value;
			}
			set
			{
				_GeneratePartial = value;
			}
		}
		/// <inheritdoc cref="IPartialAnimationConfiguration.OnlySegmentNumber"/>
		[DefaultValue(1)]
		[NotifyParentProperty(true)]
		[Description("The number of the partial animation segment to generate.")]
		public int OnlySegmentNumber
		{
			get
			{
				if (!_OnlySegmentNumber.HasValue)
				{
					_OnlySegmentNumber = 1;
				}

				return _OnlySegmentNumber.Value;
			}
			set
			{
				// Only positivity is checked here; whether the number fits an actual segment or
				// frame count is left to Validate.
				if (value <= 0)
				{
					throw new ArgumentException("OnlySegmentNumber <= 0");
				}

				_OnlySegmentNumber = value;
			}
		}
		/// <inheritdoc cref="IPartialAnimationConfiguration.FromFrameNumber"/>
		[DefaultValue(1)]
		[NotifyParentProperty(true)]
		[Description("The number of frame (in the segment) from which the partial animation starts.")]
		public int FromFrameNumber
		{
			get
			{
				if (!_FromFrameNumber.HasValue)
				{
					_FromFrameNumber = 1;
				}

				return _FromFrameNumber.Value;
			}
			set
			{
				if (value <= 0)
				{
					throw new ArgumentException("FromFrameNumber <= 0");
				}

				_FromFrameNumber = value;
			}
		}
		/// <inheritdoc cref="IPartialAnimationConfiguration.ToFrameNumber"/>
		[DefaultValue(2)]
		[NotifyParentProperty(true)]
		[Description("The number of frame (in the segment) at which the partial animation ends.")]
		public int ToFrameNumber
		{
			get
			{
				if (!_ToFrameNumber.HasValue)
				{
					_ToFrameNumber = 2;
				}

				return _ToFrameNumber.Value;
			}
			set
			{
				if (value <= 0)
				{
					throw new ArgumentException("ToFrameNumber <= 0");
				}

				_ToFrameNumber = value;
			}
		}

		/// <inheritdoc cref="IPartialAnimationConfiguration.Clone"/>
		public IPartialAnimationConfiguration Clone()
		{
			return (PartialAnimationConfiguration)MemberwiseClone();
		}
		/// <inheritdoc cref="IPartialAnimationConfiguration.Validate(int[])"/>
		public void Validate(int[] frameCountSegments)
		{
			// If all frames should be generated then skip the validation:

			if (!GeneratePartial)
			{
				return;
			}

			// Validate frame configuration:

			if (OnlySegmentNumber > frameCountSegments.Length)
			{
				// Segment numbers are at least one, so an empty array always fails here, and a
				// number equal to the array length selects the last segment.
				throw new InvalidEnumArgumentException(nameof(OnlySegmentNumber));
			}

			// The one-based number maps to a zero-based index: segment 2 reads
			// frameCountSegments[1].
			Validate(frameCountSegments[OnlySegmentNumber - 1]);
		}
		private void Validate(int frameCount)
		{
			if (FromFrameNumber <= 0 || FromFrameNumber > frameCount)
			{
				throw new ArgumentException($"FromFrameNumber <= 0 || FromFrameNumber > {frameCount}");
			}

			// The range is inclusive and may cover a single frame: with 10 frames, 4...4 and
			// 1...10 pass, while 5...3 and 4...11 throw.
			if (ToFrameNumber < FromFrameNumber || ToFrameNumber > frameCount)
			{
				throw new ArgumentException($"ToFrameNumber < {FromFrameNumber} || ToFrameNumber > {frameCount}");
			}
		}

		/// <inheritdoc cref="Object.ToString"/>
		public override string ToString()
		{
			if (!GeneratePartial)
			{
				return "False";
			}

			// For example, segment 2 with frames 5 to 10 gives "2: 5...10".
			return $"{OnlySegmentNumber}: {FromFrameNumber}...{ToFrameNumber}";
		}
	}
}
