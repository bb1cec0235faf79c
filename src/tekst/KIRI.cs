using System.Collections.Generic;
using System.Drawing;

namespace CNotepad.tekst
{
    /// <summary>
    /// A character's font: typeface, size in points, style flags and text colour. Every element
    /// holds its own KIRI, so copies are made with Clone.
    /// </summary>
    public class KIRI
    {
        /// <summary>
        /// The default typeface is the bundled stand-in for Arial (CNotepad.fonts.Arial.ttf).
        /// </summary>
        public string m_strKirjatüüp = "Liberation Sans";
        public int m_nSuurus = 12;
        public bool m_bPaks = false;
        public bool m_bKaldkiri = false;
        public bool m_bAllakriipsutatud = false;
        public bool m_bLäbikriipsutatud = false;
        public bool m_bÜlaindeks = false;
        public bool m_bAlaindeks = false;
        /// <summary>
        /// A Win32 colour value; 0x0FFFFFFF means automatic, the window text colour.
        /// </summary>
        public int m_nKirjavärv = 0x0FFFFFFF;

        /// <summary>
        /// One Font for each typeface, size and style, kept: under Mono the handle Font.ToHfont
        /// gives is the Font's own, valid only while the Font lives.
        /// </summary>
        private static Dictionary<string, Font> g_arrKirjad = new Dictionary<string, Font>();

        public object Clone()
        {
            return MemberwiseClone();
        }

        public bool Võrdle(KIRI kiri)
        {
            return m_strKirjatüüp == kiri.m_strKirjatüüp
                && m_nSuurus == kiri.m_nSuurus
                && m_bPaks == kiri.m_bPaks
                && m_bKaldkiri == kiri.m_bKaldkiri
                && m_bAllakriipsutatud == kiri.m_bAllakriipsutatud
                && m_bLäbikriipsutatud == kiri.m_bLäbikriipsutatud
                && m_bÜlaindeks == kiri.m_bÜlaindeks
                && m_bAlaindeks == kiri.m_bAlaindeks
                && m_nKirjavärv == kiri.m_nKirjavärv;
        }

        public Color TooKirjavärv()
        {
            if (m_nKirjavärv == 0x0FFFFFFF)
            {
                return SystemColors.WindowText;
            }
            return ColorTranslator.FromWin32(m_nKirjavärv);
        }

        /// <summary>
        /// The font at nSuum percent, of the family of that name. With bIndeks a superscript or
        /// subscript comes at two thirds of the size.
        /// </summary>
        public Font TooKiri(int nSuum, bool bIndeks)
        {
            FontStyle stiil = FontStyle.Regular;
            if (m_bPaks) stiil |= FontStyle.Bold;
            if (m_bKaldkiri) stiil |= FontStyle.Italic;
            if (m_bAllakriipsutatud) stiil |= FontStyle.Underline;
            if (m_bLäbikriipsutatud) stiil |= FontStyle.Strikeout;

            float fSuurus = m_nSuurus * nSuum / 100f;
            if (bIndeks && (m_bÜlaindeks || m_bAlaindeks))
            {
                fSuurus = fSuurus * 2 / 3;
            }

            string strVõti = m_strKirjatüüp + "|" + fSuurus + "|" + stiil;
            Font cKiri;
            if (g_arrKirjad.TryGetValue(strVõti, out cKiri))
            {
                return cKiri;
            }
            // The family is asked by name from the installed fonts, where the program's bundled fonts
            // are installed too: libgdiplus draws the faces of a PrivateFontCollection as empty boxes.
            cKiri = new Font(m_strKirjatüüp, fSuurus, stiil);
            g_arrKirjad[strVõti] = cKiri;
            return cKiri;
        }

        /// <summary>
        /// The font record Salvesta writes: the fields between '\x0008' and '\x000E', separated by
        /// '|', with the flags as 0 or 1.
        /// </summary>
        public string TooSõne()
        {
            return "\x0008" + string.Join("|", new string[] {
                m_strKirjatüüp,
                m_nSuurus.ToString(),
                m_bPaks ? "1" : "0",
                m_bKaldkiri ? "1" : "0",
                m_bAllakriipsutatud ? "1" : "0",
                m_bLäbikriipsutatud ? "1" : "0",
                m_bÜlaindeks ? "1" : "0",
                m_bAlaindeks ? "1" : "0",
                m_nKirjavärv.ToString() }) + "\x000E";
        }

        /// <summary>
        /// Reads back the text between the marks of a record that TooSõne wrote.
        /// </summary>
        public void TooSõnest(string strKiri)
        {
            string[] arrVäli = strKiri.Split('|');
            m_strKirjatüüp = arrVäli[0];
            m_nSuurus = int.Parse(arrVäli[1]);
            m_bPaks = arrVäli[2] == "1";
            m_bKaldkiri = arrVäli[3] == "1";
            m_bAllakriipsutatud = arrVäli[4] == "1";
            m_bLäbikriipsutatud = arrVäli[5] == "1";
            m_bÜlaindeks = arrVäli[6] == "1";
            m_bAlaindeks = arrVäli[7] == "1";
            m_nKirjavärv = int.Parse(arrVäli[8]);
        }
    }
}
