using System;
using System.Collections.Generic;
using System.Drawing;

namespace CNotepad.tekst
{
    /// <summary>
    /// The "NOTE" clipboard format: characters and pictures in the order they were added, so a
    /// selection with pictures comes back whole. Serializable, so the clipboard can carry it.
    /// </summary>
    [Serializable]
    public class LÕIKELAUD
    {
        private List<object> m_arrObjekt = new List<object>();

        public void Lisa(char sMärk)
        {
            m_arrObjekt.Add(sMärk);
        }

        public void Lisa(Bitmap bmKujutis)
        {
            m_arrObjekt.Add(bmKujutis);
        }

        public int Üldarv
        {
            get { return m_arrObjekt.Count; }
        }

        /// <summary>A char or a Bitmap.</summary>
        public object TooObjekt(int nIndeks)
        {
            return m_arrObjekt[nIndeks];
        }
    }
}
