using System;

namespace NorteZa.Carto
{
    /// <summary>
    /// KRaster layer (KRasterLayerClass.Open); it is added to a map as any ILayer.
    /// </summary>
    public interface IKRasterLayer : ILayer
    {
    }
}
