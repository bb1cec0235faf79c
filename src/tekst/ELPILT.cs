/*
 * Holds a bitmap and draws it scaled by a zoom percentage. ArvutaSuurus sets m_cSuurus to the
 * bitmap size times nSuum / 100, or 0x0 with no bitmap, and sets the ascent to 0. Joonista skips
 * zero sizes and bottom-aligns the picture in the row. It renders a scaled copy into a temporary
 * bitmap, dimmed when selected, and copies it to hDC through a compatible memory DC.
 */
using System;
using System.Drawing;

namespace CNotepad.tekst
{
    /// <summary>Klass kujutise joonistamiseks.</summary>
    public class ELPILT : ELEMENT
    {
        /// <summary>
        /// May be null; ArvutaSuurus then gives an empty size and Joonista draws nothing.
        /// </summary>
        public Bitmap m_bmKujutis;

        public ELPILT()
        {
            this.m_bmKujutis = null;
        }

        public void ArvutaSuurus(int nSuum)
        {
            if (m_bmKujutis == null)
            {
                this.m_cSuurus = new Size(0, 0);
            }
            else
            {
                // Integer division truncates: a 150x80 bitmap at nSuum 75 becomes 112x60, and at
                // nSuum 0 it becomes 0x0.
                Size cKujutiseSuurus = m_bmKujutis.Size;

                // Arvutame uue suuruse
                this.m_cSuurus = new Size(
                    (cKujutiseSuurus.Width * nSuum) / 100,
                    (cKujutiseSuurus.Height * nSuum) / 100);
            }

            // Asetame aluskiri joone
            this.m_nTõus = 0;
        }

        /// <summary>
        /// Bottom-aligns the picture: with nReaKõrgus 40 and a 30-pixel height, drawing starts 10
        /// pixels below the element position. Needs ArvutaSuurus to have run.
        /// </summary>
        public void Joonista(Point ptNihe,
            IntPtr hDC,
            int nReaKõrgus,
            bool bValitud)
        {
            // A picture with no bitmap, or zoomed to under one pixel, takes no space and has
            // nothing to draw; a bitmap of that size cannot be made.
            if (this.m_cSuurus.Width == 0 || this.m_cSuurus.Height == 0)
            {
                return;
            }

            // Mis on reaalne joonistuskoht?

            Point ptTemp = new Point(this.m_ptPositsioon.X + ptNihe.X, this.m_ptPositsioon.Y + ptNihe.Y);

            // Kui on erinev ridadele, siis peame nihutama
            ptTemp.Y += nReaKõrgus - this.m_cSuurus.Height;


            // Selection is shown by dimming the picture, not by filling a background.
            if (bValitud)
            {
                System.Drawing.Imaging.ColorMatrix cm =
                    new System.Drawing.Imaging.ColorMatrix();
                // Scales red, green and blue by 0.75 and keeps alpha: a pixel (200, 100, 40)
                // becomes (150, 75, 30).
                cm.Matrix00 = 0.75F;
                cm.Matrix11 = 0.75F;
                cm.Matrix22 = 0.75F;
                cm.Matrix33 = 1.0F;
                cm.Matrix44 = 1.0F;

                System.Drawing.Imaging.ImageAttributes iAttributes =
                    new System.Drawing.Imaging.ImageAttributes();
                iAttributes.SetColorMatrix(cm);

                // Ainuke lahendus arvestada muudetud suurusega
                Bitmap bTemp = new Bitmap(
                    this.m_cSuurus.Width,
                    this.m_cSuurus.Height);
                Graphics gTemp = Graphics.FromImage(bTemp);
                // Draws the whole source bitmap into the target rectangle, so the copy already has
                // the zoomed size before blitting.
                gTemp.DrawImage(
                    this.m_bmKujutis,
                    new Rectangle(0, 0, m_cSuurus.Width, m_cSuurus.Height),
                    0, 0, m_bmKujutis.Width, m_bmKujutis.Height, GraphicsUnit.Pixel,
                    iAttributes);
                gTemp.Dispose();
                iAttributes.Dispose();

                // Joonistame kujutise
                IntPtr pTmp = WIN32.CreateCompatibleDC(hDC);
                // GetHbitmap creates a separate GDI bitmap, which is deleted after the blit.
                IntPtr pKujutis = bTemp.GetHbitmap();
                IntPtr pVana = WIN32.SelectObject(pTmp, pKujutis);
                // SRCCOPY copies the rectangle unchanged, overwriting whatever hDC held there.
                WIN32.BitBlt(
                    hDC, ptTemp.X, ptTemp.Y, m_cSuurus.Width, m_cSuurus.Height,
                        pTmp, 0, 0, WIN32.TernaryRasterOperations.SRCCOPY);
                // The original bitmap is selected back into the memory DC before that DC and the
                // created bitmap are deleted.
                WIN32.SelectObject(pTmp, pVana);
                WIN32.DeleteDC(pTmp);
                WIN32.DeleteObject(pKujutis);
                bTemp.Dispose();
            }
            else
            {
                // Skaleerime kujutise
                Bitmap bTemp = new Bitmap(
                    this.m_cSuurus.Width,
                    this.m_cSuurus.Height);
                Graphics gTemp = Graphics.FromImage(bTemp);
                // The same scaling without the color matrix, so the picture keeps its colors.
                gTemp.DrawImage(
                    this.m_bmKujutis,
                    new Rectangle(0, 0, m_cSuurus.Width, m_cSuurus.Height),
                        0, 0, m_bmKujutis.Width, m_bmKujutis.Height, GraphicsUnit.Pixel);
                gTemp.Dispose();

                // Joonistame selle
                IntPtr pTmp = WIN32.CreateCompatibleDC(hDC);
                IntPtr pKujutis = bTemp.GetHbitmap();
                IntPtr pVana = WIN32.SelectObject(pTmp, pKujutis);
                WIN32.BitBlt(
                    hDC, ptTemp.X, ptTemp.Y, m_cSuurus.Width, m_cSuurus.Height,
                        pTmp, 0, 0, WIN32.TernaryRasterOperations.SRCCOPY);
                WIN32.SelectObject(pTmp, pVana);
                WIN32.DeleteDC(pTmp);
                WIN32.DeleteObject(pKujutis);
                bTemp.Dispose();
            }
        }
    }
}
