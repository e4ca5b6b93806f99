/*
 * Grayscale palette of 256 entries: CacheColors fills the cache with equal red, green and blue
 * from 0 to 255, and ComputeColor always throws, so colors have to come from that cache.
 */
using System;
using System.Collections.Generic;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;

namespace Lanralor.DeployedScripts.Palettes;

public class Highlight : Palette<Dependz.Configuration.DummyScriptConfiguration>
{
  public override int FullSize => 256;
  public override int QuickSize => 256;

  protected override void InitializeCache( IFluonConfiguration fc )
  {
  }

  protected override IList<PixelRgbColor> CacheColors()
  {
    var colors = new PixelRgbColor[ActualSize];
    for( int i = 0; i < 256; i++ )
    {
      // Entry i is the gray i, e.g. index 128 gives 128, 128, 128.
      colors[i] = PixelRgbColor.FromRgb8Bits( ( byte )i, ( byte )i, ( byte )i );
    }

    return colors;
  }

  protected override PixelRgbColor ComputeColor( IFluonConfiguration fc, double scalar )
  {
    throw new InvalidOperationException();
  }
}
