/*
 * Wraps a point style, referenced by m_InPtr, that holds an indexed list of point symbols.
 * GetSymbol wraps a stored symbol in one of three classes, chosen by the symbol's type code.
 * SetSymbol and AddSymbol accept only a symbol whose Used flag is false and then set that flag, so
 * through these methods a symbol is placed at most once. The finalizer deletes the style only when
 * this wrapper owns it.
 */
using System;
using NorteZa.Base;
using NorteZa.Style;
using NorteZa.Geometry;

namespace NorteZa.Carto
{
    public class PointStyleClass :  NorteZaPtrClass,IPointStyle 
    {
        internal PointStyleClass(int InPtr, bool Used)
        {
            m_InPtr = InPtr;
            m_Used = Used;
        }
        public PointStyleClass()
        {
            m_InPtr = VC.KWG_POINTSTYLE_CREATE();
            m_Used = false;
        }
        ~PointStyleClass()
        {
            if (!m_Used && m_InPtr != 0)
            {
                VC.KWG_POINTSTYLE_DELETE(m_InPtr);
            }
        }
        #region IStyle Members

        /// <summary>
        /// Explicit implementation, so Type can be reached only through an IStyle reference; it
        /// always returns StyleType.PointStyle.
        /// </summary>
        StyleType IStyle.Type
        {
            get { return StyleType.PointStyle; }
        }



        #endregion
        #region IPointStyle Members

        public int SymbolCount
        {
            get
            {
                return VC.KWG_POINTSTYLE_GET_SYMBOL_COUNT(m_InPtr);
            }
        }


        /// <summary>
        /// A zero pointer or an unknown type code returns null. Codes 1, 2 and 3 select
        /// PointSymbolFeatureClass, PointSymbolBmpClass and PointSymbolFontClass, each created with
        /// Used true.
        /// </summary>
        public IPointSymbol GetSymbol(int nSymbol)
        {
            int ClassPtr = VC.KWG_POINTSTYLE_GET_SYMBOL(m_InPtr, nSymbol);
            if (ClassPtr == 0)
            {
                return null;
            }
            int Pointer = VC.KWG_POINTSYMBOL_GET_TYPE(ClassPtr);
            switch (Pointer)
            {
                case 1:
                    return new PointSymbolFeatureClass(ClassPtr, true);
                case 2:
                    return new PointSymbolBmpClass(ClassPtr, true);
                case 3:
                    return new PointSymbolFontClass(ClassPtr, true);
                default:
                    return null;

            }


        }

        /// <summary>
        /// Returns false without touching the style when Symbol is already Used. Used is set only
        /// when KWG_POINTSTYLE_SET_SYMBOL reports success.
        /// </summary>
        public Boolean SetSymbol(int nSymbol, IPointSymbol Symbol)
        {
            if (Symbol.Used)
            {
                return false;
            }
            if (VC.KWG_POINTSTYLE_SET_SYMBOL(m_InPtr, nSymbol, Symbol.InPtr))
            {
                Symbol.Used = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike SetSymbol, this quietly ignores a symbol that is already Used. Used is set after
        /// the add without any success check.
        /// </summary>
        public void AddSymbol(IPointSymbol Symbol)
        {
            if (Symbol.Used)
            {
                return;
            }
            VC.KWG_POINTSTYLE_ADD_SYMBOL(m_InPtr, Symbol.InPtr);
            Symbol.Used = true;
        }

        #endregion
    }
}
