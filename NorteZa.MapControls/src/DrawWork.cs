/*
 * Holds an integer handle from VC.KWG_DRAWWORK_CREATE, made on first read of DrawInptr and handed
 * to VC.KWG_DRAWWORK_DELETE by Destory or the finalizer when it is positive. Each alpha-line
 * method reads DrawInptr, so any of them creates the handle if none exists, and colours are passed
 * packed into ints.
 */
using System;
using System.Drawing;
using NorteZa.Base;

namespace NorteZa.MapControls
{
    class DrawWork
    {
        private int m_DrawInptr;

        public DrawWork()
        {

        }

        ~DrawWork()
        {
            if (m_DrawInptr > 0)
            {
                VC.KWG_DRAWWORK_DELETE(m_DrawInptr);
            }
        }

        public void Destory(){
            if (m_DrawInptr > 0)
            {
                VC.KWG_DRAWWORK_DELETE(m_DrawInptr);
                // Zeroing stops the finalizer from passing the same handle again; a later
                // DrawInptr read makes a new one.
                m_DrawInptr = 0;
            }
        }

        public int DrawInptr
        {
            get
            {
                if (m_DrawInptr == 0)
                {
                    m_DrawInptr = VC.KWG_DRAWWORK_CREATE();
                }
                return m_DrawInptr;
            }
        }

        public int CreateAlphaLineWork(Color color, Color color1, double dWidth)
        {
            // Packs as R + G*256 + B*65536 and drops alpha: (255,0,0) gives 255 and (0,0,255)
            // gives 16711680.
            int n = color.R + color.G * 256 + color.B * 256 * 256;
            int n1 = color1.R + color1.G * 256 + color1.B * 256 * 256;
            return VC.KWG_DRAWWORK_CreateAlphaLineWork(DrawInptr, n, n1, dWidth);
        }

        public void AlphaLineWorkAddPoint(int p,double x,double y)
        {
            VC.KWG_DRAWWORK_AlphaLineWorkAddPoint(DrawInptr, p, x, y);
        }

        public void PaintAlphaLine(IntPtr hdc,int p)
        {
            VC.KWG_DRAWWORK_PaintAlphaLine(DrawInptr, hdc, p);
        }

        public void DeleteAlphaLineWork(int p)
        {
            VC.KWG_DRAWWORK_DeleteAlphaLineWork(DrawInptr, p);
        }
    }
}
