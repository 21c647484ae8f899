/*
 * Base render contract; RenderType tells the null, simple and group renders apart.
 */
using NorteZa.Base;

namespace NorteZa.Carto
{
    public interface IFeatureLayerRender:INorteZaPtr
    {
        FeatureLayerRenderType RenderType
        {
            get;
        }
    }
}
