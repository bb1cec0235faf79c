using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CNotepad;
using CNotepad.tekst;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CNotepad.Tests
{
    /// <summary>
    /// Drives the program as a person would: Raam shown, menu items clicked, keys and mouse sent to
    /// the text box through its own event methods, modal windows answered.
    /// </summary>
    /// <summary>Each test gets a shown Raam, closed again after it.</summary>
    public abstract class RaamiTest : IDisposable
    {
        protected readonly Raam m_cRaam = Abi.LooRaam();

        public void Dispose()
        {
            Abi.Sulge(m_cRaam);
        }
    }

    static class Abi
    {
        public static Raam LooRaam()
        {
            Raam cRaam = new Raam();
            cRaam.Show();
            Application.DoEvents();
            return cRaam;
        }

        public static void Sulge(Raam cRaam)
        {
            foreach (Form f in cRaam.MdiChildren)
            {
                Väli<bool>(((Dokument)f).m_cÜmbris, "m_bSalvestatud", true);
            }
            cRaam.Close();
            cRaam.Dispose();
            Application.DoEvents();
        }

        public static ToolStripItem Menüü(Raam cRaam, string strMenüü, int nIndeks)
        {
            return ((ToolStripMenuItem)cRaam.MainMenuStrip.Items[strMenüü]).DropDownItems[nIndeks];
        }

        public static ToolStrip Riba(Raam cRaam, string strNimi)
        {
            return Väli<ToolStrip>(cRaam, strNimi);
        }

        public static Dokument Uus(Raam cRaam)
        {
            Menüü(cRaam, "Fail", 0).PerformClick();
            Application.DoEvents();
            return (Dokument)cRaam.ActiveMdiChild;
        }

        public static T Väli<T>(object o, string strNimi)
        {
            return (T)o.GetType().GetField(strNimi, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static void Väli<T>(object o, string strNimi, T väärtus)
        {
            o.GetType().GetField(strNimi, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, väärtus);
        }

        /// <summary>Calls a private handler of the program, as the event it is hooked to would.</summary>
        public static void Käsitle(object o, string strMeetod, params object[] arrArgumendid)
        {
            o.GetType().GetMethod(strMeetod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, arrArgumendid);
        }

        static void Kutsu(object o, string strMeetod, object argument)
        {
            typeof(Control).GetMethod(strMeetod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { argument });
        }

        public static void Kirjuta(TekstiboksÜmbris cÜmbris, string strTekst)
        {
            foreach (char c in strTekst)
            {
                if (c == '\n') Klahv(cÜmbris, Keys.Enter);
                else if (c == '\t') Klahv(cÜmbris, Keys.Tab);
                else Kutsu(cÜmbris, "OnKeyPress", new KeyPressEventArgs(c));
            }
        }

        public static void Klahv(TekstiboksÜmbris cÜmbris, Keys klahv)
        {
            Kutsu(cÜmbris, "OnKeyDown", new KeyEventArgs(klahv));
        }

        public static void Hiir(Control cVaade, string strMeetod, Point pt, int nKlõpse = 1)
        {
            Kutsu(cVaade, strMeetod, new MouseEventArgs(MouseButtons.Left, nKlõpse, pt.X, pt.Y, 0));
        }

        /// <summary>The colour picker in the open drop-down, the strip that holds the keyboard (Mono).</summary>
        public static CNotepad.objekt.VärviMärkija Märkija()
        {
            ToolStripDropDown cMenüü = (ToolStripDropDown)typeof(Application).GetProperty("KeyboardCapture", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            return (CNotepad.objekt.VärviMärkija)((ToolStripControlHost)cMenüü.Items[0]).Control;
        }

        /// <summary>
        /// Runs a modal message loop, as the program's own, over one key message: a loop that still
        /// hands keys to a disposed drop-down ends here as it ends the program.
        /// </summary>
        public static void Pumpa()
        {
            Assembly a = typeof(Form).Assembly;
            Type tMsg = a.GetType("System.Windows.Forms.Msg");
            Form f = new Form();
            f.Shown += (s, e) =>
            {
                a.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), tMsg, typeof(IntPtr), typeof(IntPtr) }, null)
                    .Invoke(null, new object[] { f.Handle, Enum.ToObject(tMsg, 0x100), (IntPtr)Keys.ShiftKey, IntPtr.Zero });
                f.BeginInvoke(new Action(f.Close));
            };
            f.ShowDialog();
            f.Dispose();
        }

        /// <summary>The document's text, enters as '¶' and pictures as '\x0001'.</summary>
        public static string Tekst(TekstiboksÜmbris cÜmbris)
        {
            string s = "";
            foreach (PARAGRAAF p in cÜmbris.m_arrPARAGRAAF)
            {
                foreach (ELEMENT e in p.m_arrELEMENT)
                {
                    if (e is ELMÄRK) s += ((ELMÄRK)e).m_sMärk;
                    else if (e is ELTAB) s += '\t';
                    else if (e is ELENTER) s += '¶';
                    else s += '\x0001';
                }
            }
            return s;
        }

        /// <summary>
        /// Runs tegevus while a timer answers the modal windows it opens, in turn, with vastused;
        /// returns the text of each (a message box's message, or a form's caption).
        /// </summary>
        public static System.Collections.Generic.List<string> Vasta(Action tegevus, params Action<Form>[] vastused)
        {
            var arrTekstid = new System.Collections.Generic.List<string>();
            var arrVastatud = new System.Collections.Generic.List<Form>();
            Timer t = new Timer();
            t.Interval = 50;
            t.Tick += (s, e) =>
            {
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Form f = Application.OpenForms[i];
                    if (f.Modal && f.Visible && !arrVastatud.Contains(f) && arrVastatud.Count < vastused.Length)
                    {
                        arrVastatud.Add(f);
                        FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        arrTekstid.Add(fi != null ? (string)fi.GetValue(f) : f.Text);
                        vastused[arrVastatud.Count - 1](f);
                        return;
                    }
                }
            };
            t.Start();
            tegevus();
            t.Stop();
            t.Dispose();
            return arrTekstid;
        }

        public static string Vasta(Action tegevus, DialogResult tulemus = DialogResult.OK)
        {
            var arrTekstid = Vasta(tegevus, f => f.DialogResult = tulemus);
            return arrTekstid.Count > 0 ? arrTekstid[0] : null;
        }

        public static Action<Form> Nupp(DialogResult tulemus)
        {
            return f => f.DialogResult = tulemus;
        }

        /// <summary>Answers Mono's open or save dialog with a file name.</summary>
        public static void FailiDialoog(Form f, string strFail)
        {
            foreach (Control c in Kõik(f))
            {
                if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = strFail;
            }
            foreach (Control c in Kõik(f))
            {
                if (c is Button && (c.Text.Replace("&", "") == "Open" || c.Text.Replace("&", "") == "Save"))
                {
                    ((Button)c).PerformClick();
                    return;
                }
            }
        }

        public static System.Collections.Generic.IEnumerable<Control> Kõik(Control c)
        {
            foreach (Control k in c.Controls)
            {
                yield return k;
                foreach (Control kk in Kõik(k)) yield return kk;
            }
        }

        /// <summary>Clicks the named button of a dialog after setting its named boxes.</summary>
        public static void Täida(Form f, string strNupp, params string[] arrVäljad)
        {
            for (int i = 0; i < arrVäljad.Length; i += 2)
            {
                Väli<Control>(f, arrVäljad[i]).Text = arrVäljad[i + 1];
            }
            Väli<Button>(f, strNupp).PerformClick();
        }
    }
}
