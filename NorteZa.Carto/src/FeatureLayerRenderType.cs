/*
 * Render kinds reported by IFeatureLayerRender.RenderType: null, simple or group render.
 */
namespace NorteZa.Carto
{
    public enum FeatureLayerRenderType
    {
        NullRender=0,
        SimpleLayerRender=1,
        GroupLayerRender=2
    }
}
