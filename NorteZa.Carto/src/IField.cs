/*
 * Field description exposing its FieldType and name, both read-only.
 */
using System;
using NorteZa.Base;

namespace NorteZa.Carto
{
    public interface IField
    {
        FieldType Type
        {
            get;
        }
        String Name
        {
            get;
        }
    }
}
