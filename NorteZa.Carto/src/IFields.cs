/*
 * Field list of a feature class, read by index, by count or by name lookup.
 */
using System;

namespace NorteZa.Carto
{
    public interface IFields
    {
        IField GetField(int Index);
        int FieldCount
        {
            get;
        }
        int FindField(String Name);
    }
}
