using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CNotepad.tekst;
using Xunit;

namespace CNotepad.Tests
{
    /// <summary>Needs the PDF printer of the README (.ci/run sets it up).</summary>
    public class PrintimiseTest : RaamiTest
    {
        [Fact]
        public void Häälestus_prindi_ja_eelvaade_kirjutavad_pdf_faili_ja_näitavad_lehti()
        {
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            Abi.Kirjuta(cÜmbris, "Prinditav");
            Assert.Equal(new[] { "Page Setup" }, Abi.Vasta(() => Abi.Menüü(m_cRaam, "Fail", 8).PerformClick(), Abi.Nupp(DialogResult.Cancel)));

            string strKaust = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            Directory.CreateDirectory(strKaust);
            int nEnne = Directory.GetFiles(strKaust, "*.pdf").Length;
            Assert.Equal(new[] { "Print" }, Abi.Vasta(() => Abi.Riba(m_cRaam, "m_cStandardRiba").Items[12].PerformClick(),
                f => Abi.Kõik(f).OfType<Button>().First(b => b.Text == "OK").PerformClick()));
            for (int i = 0; i < 100 && Directory.GetFiles(strKaust, "*.pdf").Length == nEnne; i++) Thread.Sleep(200);
            Assert.Equal(nEnne + 1, Directory.GetFiles(strKaust, "*.pdf").Length);
            Form cEelvaade = null;
            Abi.Vasta(() => Abi.Menüü(m_cRaam, "Fail", 10).PerformClick(), f => { cEelvaade = f; Application.DoEvents(); f.Close(); });
            Assert.IsType<PrintPreviewDialog>(cEelvaade);
        }
    }
}
