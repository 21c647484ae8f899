/*
 * Field value kinds reported by IField.Type: none, string, int, double or date.
 */
using System;
using NorteZa.Base;

namespace NorteZa.Carto
{
    public enum FieldType
    {
        NotType=0,
        String=1,
        Int=2,
        Double=3,
        Date=4
    }

}
