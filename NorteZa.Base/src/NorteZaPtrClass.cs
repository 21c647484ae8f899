namespace NorteZa.Base
{
    /// <summary>
    /// A handle to a native KMGisLib object and its ownership flag.
    /// </summary>
    public interface INorteZaPtr
    {
        /// <summary>The native handle; 0 means none.</summary>
        int InPtr { get; }
        /// <summary>True when a container owns the native object, so the wrapper must not free it.</summary>
        bool Used { get; set; }
    }

    /// <summary>
    /// Base of the NorteZa wrappers: each derived class frees m_InPtr in its own finalizer unless m_Used is set.
    /// </summary>
    public abstract class NorteZaPtrClass : INorteZaPtr
    {
        protected int m_InPtr;
        protected bool m_Used;

        public int InPtr
        {
            get { return m_InPtr; }
        }

        public bool Used
        {
            get { return m_Used; }
            set { m_Used = value; }
        }
    }
}
