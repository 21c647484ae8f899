/*
 * Event data exposing an envelope, a width and a height through read-only properties; the fields
 * are internal, so code in this assembly fills them after the internal constructor.
 */
using System;
using NorteZa.Geometry;

namespace NorteZa.MapControls
{
    public class MapEventArgs : System.EventArgs
    {
        internal IEnvelope m_envlope;
        internal int m_width, m_height;

        internal MapEventArgs()
        {

        }

        public IEnvelope Envelope
        {
            get { return m_envlope; }

        }

        public int Width
        {
            get { return m_width; }
        }

        public int Height
        {
            get { return m_height; }
        }

    }
}
