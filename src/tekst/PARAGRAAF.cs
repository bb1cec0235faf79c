using System.Collections.Generic;

namespace CNotepad.tekst
{
    /// <summary>
    /// A paragraph: its elements, ending in an ELENTER, its alignment and whether its rows wrap.
    /// </summary>
    public class PARAGRAAF
    {
        /// <summary>
        /// The values 0 to 3 are the order of LõikDlg's items and the digit the file stores.
        /// </summary>
        public enum HoriJoondus
        {
            VASAK = 0,
            KESK = 1,
            PAREM = 2,
            RÖÖP = 3
        }

        public List<ELEMENT> m_arrELEMENT = new List<ELEMENT>();
        public HoriJoondus m_Joondus = HoriJoondus.VASAK;
        public bool m_bMurraRida = true;

        /// <summary>
        /// Lays this paragraph out again in place of its rows in the shared row list. With
        /// m_bMurraRida a row that would pass nLaius breaks after its last space or tab, or before
        /// the element that does not fit; spaces, tabs and the enter stay at the end of their row.
        /// </summary>
        public void ReastaRead(List<RIDA> arrRIDA, int nLaius)
        {
            int nAlgus = arrRIDA.FindIndex(r => r.m_PARAGRAAF == this);
            int nArv = 0;
            while (nAlgus + nArv < arrRIDA.Count && arrRIDA[nAlgus + nArv].m_PARAGRAAF == this)
            {
                nArv++;
            }

            // Justified rows widen their spaces, so every character starts from its measured width.
            foreach (ELEMENT cElement in m_arrELEMENT)
            {
                if (cElement.GetType() == typeof(ELMÄRK))
                {
                    cElement.m_cSuurus.Width = ((ELMÄRK)cElement).m_nLaius;
                }
            }

            List<RIDA> arrUued = new List<RIDA>();
            RIDA cRida = new RIDA();
            int nX = 0;
            foreach (ELEMENT cElement in m_arrELEMENT)
            {
                if (m_bMurraRida && cRida.m_arrELEMENT.Count > 0 && nX + cElement.m_cSuurus.Width > nLaius
                    && cElement.GetType() != typeof(ELENTER) && !OnTühik(cElement))
                {
                    int nMurd = cRida.m_arrELEMENT.FindLastIndex(OnTühik) + 1;
                    if (nMurd == 0) nMurd = cRida.m_arrELEMENT.Count;
                    RIDA cUus = new RIDA();
                    cUus.m_arrELEMENT.AddRange(cRida.m_arrELEMENT.GetRange(nMurd, cRida.m_arrELEMENT.Count - nMurd));
                    cRida.m_arrELEMENT.RemoveRange(nMurd, cRida.m_arrELEMENT.Count - nMurd);
                    arrUued.Add(cRida);
                    cRida = cUus;
                    nX = 0;
                    foreach (ELEMENT cJääk in cRida.m_arrELEMENT) nX += cJääk.m_cSuurus.Width;
                }
                cRida.m_arrELEMENT.Add(cElement);
                nX += cElement.m_cSuurus.Width;
            }
            arrUued.Add(cRida);

            for (int r = 0; r < arrUued.Count; r++)
            {
                RIDA cUusRida = arrUued[r];
                cUusRida.m_PARAGRAAF = this;
                int nVaba = nLaius;
                List<ELEMENT> arrTühikud = new List<ELEMENT>();
                foreach (ELEMENT cElement in cUusRida.m_arrELEMENT)
                {
                    nVaba -= cElement.m_cSuurus.Width;
                    if (cElement.GetType() == typeof(ELMÄRK) && ((ELMÄRK)cElement).m_sMärk == ' ') arrTühikud.Add(cElement);
                    if (cElement.m_cSuurus.Height > cUusRida.m_nKõrgus) cUusRida.m_nKõrgus = cElement.m_cSuurus.Height;
                    if (cElement.GetType() != typeof(ELPILT) && cElement.m_cSuurus.Height > cUusRida.m_nTekstiKõrgus) cUusRida.m_nTekstiKõrgus = cElement.m_cSuurus.Height;
                    if (cElement.m_nTõus > cUusRida.m_nTõus) cUusRida.m_nTõus = cElement.m_nTõus;
                }

                int nNihe = 0;
                if (nVaba > 0 && m_Joondus == HoriJoondus.KESK) nNihe = nVaba / 2;
                else if (nVaba > 0 && m_Joondus == HoriJoondus.PAREM) nNihe = nVaba;
                else if (nVaba > 0 && m_Joondus == HoriJoondus.RÖÖP && r < arrUued.Count - 1)
                {
                    // The spare width goes to the spaces, the remainder one pixel each from the first.
                    for (int t = 0; t < arrTühikud.Count; t++)
                    {
                        arrTühikud[t].m_cSuurus.Width += nVaba / arrTühikud.Count + (t < nVaba % arrTühikud.Count ? 1 : 0);
                    }
                }

                int nKoht = nNihe;
                foreach (ELEMENT cElement in cUusRida.m_arrELEMENT)
                {
                    cElement.m_ptPositsioon = new System.Drawing.Point(nKoht, 0);
                    cElement.m_RIDA = cUusRida;
                    nKoht += cElement.m_cSuurus.Width;
                }
            }

            arrRIDA.RemoveRange(nAlgus, nArv);
            arrRIDA.InsertRange(nAlgus, arrUued);
        }

        private static bool OnTühik(ELEMENT cElement)
        {
            return cElement.GetType() == typeof(ELTAB) || (cElement.GetType() == typeof(ELMÄRK) && ((ELMÄRK)cElement).m_sMärk == ' ');
        }
    }
}
