using System.Collections.Generic;

namespace CNotepad.tekst
{
    /// <summary>
    /// An undo snapshot: a deep copy of the paragraphs and both cursor ends. Formatting changes an
    /// element's KIRI in place, so the copy shares no element and no KIRI with the document.
    /// </summary>
    public class KOOPIA
    {
        private List<PARAGRAAF> m_arrPARAGRAAF;
        private string m_strTegevus;
        private int m_nKursor;
        private int m_nShiftKursor;

        public KOOPIA(List<PARAGRAAF> arrPARAGRAAF, string strTegevus, int nKursor, int nShiftKursor)
        {
            m_arrPARAGRAAF = Kopeeri(arrPARAGRAAF);
            m_strTegevus = strTegevus;
            m_nKursor = nKursor;
            m_nShiftKursor = nShiftKursor;
        }

        /// <summary>
        /// A snapshot's paragraphs are never handed out (UuendaDokument puts in a fresh copy), so
        /// the copy shares them.
        /// </summary>
        public KOOPIA(KOOPIA cKoopia)
        {
            m_arrPARAGRAAF = cKoopia.m_arrPARAGRAAF;
            m_strTegevus = cKoopia.m_strTegevus;
            m_nKursor = cKoopia.m_nKursor;
            m_nShiftKursor = cKoopia.m_nShiftKursor;
        }

        /// <summary>
        /// Puts a fresh copy of the snapshot into the document's lists, measured at nSuum, with
        /// one RIDA a paragraph; the caller then lays the rows out with ReastaElemendid.
        /// </summary>
        public void UuendaDokument(List<PARAGRAAF> arrPARAGRAAF, List<RIDA> arrRIDA, int nSuum, ref int nKursor, ref int nShiftKursor)
        {
            arrPARAGRAAF.Clear();
            arrRIDA.Clear();
            foreach (PARAGRAAF cParagraaf in Kopeeri(m_arrPARAGRAAF))
            {
                Mõõda(cParagraaf, nSuum);
                arrPARAGRAAF.Add(cParagraaf);
                RIDA cRida = new RIDA();
                cRida.m_PARAGRAAF = cParagraaf;
                arrRIDA.Add(cRida);
            }
            nKursor = m_nKursor;
            nShiftKursor = m_nShiftKursor;
        }

        /// <summary>
        /// Copies the paragraphs with new elements that keep their sizes. A picture's Bitmap is
        /// shared: it is replaced, never changed, when a picture is resized.
        /// </summary>
        public static List<PARAGRAAF> Kopeeri(List<PARAGRAAF> arrPARAGRAAF)
        {
            List<PARAGRAAF> arrKoopia = new List<PARAGRAAF>();
            foreach (PARAGRAAF cParagraaf in arrPARAGRAAF)
            {
                PARAGRAAF cUus = new PARAGRAAF();
                cUus.m_Joondus = cParagraaf.m_Joondus;
                cUus.m_bMurraRida = cParagraaf.m_bMurraRida;
                foreach (ELEMENT cElement in cParagraaf.m_arrELEMENT)
                {
                    ELEMENT cKoopia;
                    if (cElement.GetType() == typeof(ELMÄRK))
                    {
                        ELMÄRK cMärk = new ELMÄRK();
                        cMärk.m_sMärk = ((ELMÄRK)cElement).m_sMärk;
                        cMärk.m_nLaius = ((ELMÄRK)cElement).m_nLaius;
                        cMärk.m_nIndeksKõrgus = ((ELMÄRK)cElement).m_nIndeksKõrgus;
                        cKoopia = cMärk;
                    }
                    else if (cElement.GetType() == typeof(ELPILT))
                    {
                        ELPILT cPilt = new ELPILT();
                        cPilt.m_bmKujutis = ((ELPILT)cElement).m_bmKujutis;
                        cKoopia = cPilt;
                    }
                    else if (cElement.GetType() == typeof(ELTAB))
                    {
                        cKoopia = new ELTAB();
                    }
                    else
                    {
                        cKoopia = new ELENTER();
                    }
                    cKoopia.m_KIRI = (KIRI)cElement.m_KIRI.Clone();
                    cKoopia.m_nEsiletõst = cElement.m_nEsiletõst;
                    cKoopia.m_cSuurus = cElement.m_cSuurus;
                    cKoopia.m_nTõus = cElement.m_nTõus;
                    cUus.m_arrELEMENT.Add(cKoopia);
                }
                arrKoopia.Add(cUus);
            }
            return arrKoopia;
        }

        /// <summary>
        /// Measures every element of the paragraph at nSuum.
        /// </summary>
        public static void Mõõda(PARAGRAAF cParagraaf, int nSuum)
        {
            foreach (ELEMENT cElement in cParagraaf.m_arrELEMENT)
            {
                if (cElement.GetType() == typeof(ELMÄRK)) ((ELMÄRK)cElement).ArvutaSuurus(nSuum);
                else if (cElement.GetType() == typeof(ELPILT)) ((ELPILT)cElement).ArvutaSuurus(nSuum);
                else if (cElement.GetType() == typeof(ELTAB)) ((ELTAB)cElement).ArvutaSuurus(nSuum);
                else if (cElement.GetType() == typeof(ELENTER)) ((ELENTER)cElement).ArvutaSuurus(nSuum);
            }
        }
    }
}
