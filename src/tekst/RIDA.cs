using System.Collections.Generic;

namespace CNotepad.tekst
{
    /// <summary>
    /// A laid-out row of one paragraph, as PARAGRAAF.ReastaRead makes it.
    /// </summary>
    public class RIDA
    {
        public PARAGRAAF m_PARAGRAAF = null;
        public List<ELEMENT> m_arrELEMENT = new List<ELEMENT>();
        /// <summary>The tallest element, pictures included.</summary>
        public int m_nKõrgus = 0;
        /// <summary>The tallest text element.</summary>
        public int m_nTekstiKõrgus = 0;
        /// <summary>The largest ascent.</summary>
        public int m_nTõus = 0;
    }
}
