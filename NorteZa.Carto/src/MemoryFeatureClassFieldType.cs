/*
 * Field value kinds for MemoryFeatureClassField, numbered upward from Int at zero.
 */
using System;
using NorteZa;
namespace NorteZa.Carto
{
    public enum MemoryFeatureClassFieldType
    {
        Int = 0,
        String = 1,
        Float = 2,
        Double = 3
    }

}
