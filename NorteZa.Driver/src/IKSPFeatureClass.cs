using NorteZa.Base;
using NorteZa.Carto;

namespace NorteZa.Driver.KSP
{
    /// <summary>
    /// Feature class opened from a KSP file; unlike the shape and OGR ones it offers no CopyTo.
    /// </summary>
    public interface IKSPFeatureClass : IFeatureClass, IClass, INorteZaPtr
    {
    }
}
