/*
 * Storage kinds passed to IFeatureClass.OpenDataIndex: none, file or memory.
 */
using System;

namespace NorteZa.Carto
{
    public enum DataIndexType
    {
        NotType=0,
        File=1,
        Memory=2
    }
}
