/*
 * Read-only description of a data class, on top of INorteZaPtr: its ClassType, name, caption and
 * data source.
 */
using System;
using NorteZa.Base;

namespace NorteZa.Carto
{
    public interface IClass : INorteZaPtr
    {
        ClassType Type
        {
            get;
        }
        string Name
        {
            get;
        }
        string Caption
        {
            get;

        }
        string DataSource
        {
            get;

        }

    }
}
