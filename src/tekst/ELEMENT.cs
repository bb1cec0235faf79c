/*
 * Holds per-element layout state: measured size, position, ascent, the KIRI font source, fill
 * color (0x0FFFFFFF means none) and a RIDA link.
 */
using System.Drawing;

namespace CNotepad.tekst
{
    /// <summary>Baasklass tekstikomponentidele.</summary>
    public class ELEMENT
    {
        public Size m_cSuurus = new Size();
        public Point m_ptPositsioon = new Point();
        public int m_nTõus = 0;
        public KIRI m_KIRI = new KIRI();
        public int m_nEsiletõst = 0x0FFFFFFF;
        public RIDA m_RIDA = null;
    }
}
