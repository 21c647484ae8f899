/*
 * Plain field description: a name, a MemoryFeatureClassFieldType, a length and a decimal count.
 */
using NorteZa;

namespace NorteZa.Carto
{
    public struct MemoryFeatureClassField
    {
        public string FieldName;
        public MemoryFeatureClassFieldType FieldType;
        public int FieldLength;
        public int FieldDecimals;
    }

}
