/*
 * Drives printing end to end. It opens and cancels Page Setup, then opens the print preview twice,
 * checking each time for one page whose text starts near the one-inch margin. It then prints from
 * the toolbar and waits for a new file in the PDF folder under the user profile. That file is read
 * with pdftotext -bbox, whose word boxes give the page count, the word order and the positions in
 * points.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CNotepad.tekst;
using Xunit;

namespace CNotepad.Tests
{
    /// <summary>Needs the PDF printer of the README and pdftotext (.ci/run sets them up).</summary>
    public class PrintimiseTest : RaamiTest
    {
        [Fact]
        public void Eelvaade_kaks_korda_ja_siis_prindi_annavad_ühe_lehe_ja_ühe_pdf_faili()
        {
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            Abi.Kirjuta(cÜmbris, "Esimene lõik\nTeine lõik\nKolmas lõik");
            // The returned array is compared with the expected dialog captions: one Page Setup
            // dialog, which is cancelled.
            Assert.Equal(new[] { "Page Setup" }, Abi.Vasta(() => Abi.Menüü(m_cRaam, "Fail", 8).PerformClick(), Abi.Nupp(DialogResult.Cancel)));

            string strKaust = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            Directory.CreateDirectory(strKaust);
            // The PDFs present before printing are remembered, so only the new file is examined.
            string[] arrEnne = Directory.GetFiles(strKaust, "*.pdf");
            // Previewing twice checks that the second preview again lays out exactly one page.
            for (int i = 0; i < 2; i++)
            {
                int nLehti = 0, nVasak = 0;
                Abi.Vasta(() => Abi.Menüü(m_cRaam, "Fail", 10).PerformClick(), f =>
                {
                    Application.DoEvents();
                    PreviewPageInfo[] arrLehed = Abi.Väli<PreviewPageInfo[]>(Abi.Kõik(f).OfType<PrintPreviewControl>().First(), "page_infos");
                    nLehti = arrLehed.Length;
                    Bitmap bmLeht = (Bitmap)arrLehed[0].Image;
                    // Finds the first column, among the first 400, that has a dark pixel in rows
                    // 90 to 149 of the first preview page.
                    nVasak = Enumerable.Range(0, 400).First(x => Enumerable.Range(90, 60).Any(y => bmLeht.GetPixel(x, y).R < 128));
                    f.Close();
                });
                Assert.Equal(1, nLehti);
                // the text starts at the inch of margin, 100 pixels into the preview's page
                Assert.InRange(nVasak, 95, 115);
            }
            Assert.Equal(new[] { "Print" }, Abi.Vasta(() => Abi.Riba(m_cRaam, "m_cStandardRiba").Items[12].PerformClick(),
                f => Abi.Kõik(f).OfType<Button>().First(b => b.Text == "OK").PerformClick()));
            // After printing, MaximumPage must be 1, matching the single previewed page.
            Assert.Equal(1, Abi.Väli<PrintDocument>(m_cRaam, "m_PD").PrinterSettings.MaximumPage);
            // Polls up to 100 times at 200 ms, 20 seconds in all, for a new PDF, then waits one
            // more second before reading it.
            for (int i = 0; i < 100 && Directory.GetFiles(strKaust, "*.pdf").Length == arrEnne.Length; i++) Thread.Sleep(200);
            Thread.Sleep(1000);
            string[] arrUued = Directory.GetFiles(strKaust, "*.pdf").Except(arrEnne).ToArray();
            Assert.Single(arrUued);
            Process p = Process.Start(new ProcessStartInfo("pdftotext", "-bbox \"" + arrUued[0] + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
            string strTekst = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Single(Regex.Matches(strTekst, "<page ").Cast<Match>());
            // Groups 1 and 2 hold each word's xMin and yMin and group 3 its text; word 2 is Teine
            // because the first paragraph fills words 0 and 1.
            MatchCollection arrSõnad = Regex.Matches(strTekst, "<word xMin=\"([0-9.]+)\" yMin=\"([0-9.]+)\".*>(.*)</word>");
            Assert.Equal("Teine", arrSõnad[2].Groups[3].Value);
            // the left margin of an inch (72 pt), and rows of a 12 pt font
            Assert.InRange(double.Parse(arrSõnad[0].Groups[1].Value, CultureInfo.InvariantCulture), 70, 80);
            // The yMin gap between the first and third words is the distance from one row to the
            // next.
            Assert.InRange(double.Parse(arrSõnad[2].Groups[2].Value, CultureInfo.InvariantCulture) - double.Parse(arrSõnad[0].Groups[2].Value, CultureInfo.InvariantCulture), 12, 16);
        }
    }
}
