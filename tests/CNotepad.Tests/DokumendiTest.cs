using System.Drawing;
using System.Windows.Forms;
using CNotepad.tekst;
using Xunit;

namespace CNotepad.Tests
{
    public class DokumendiTest
    {
        [Fact]
        public void Uus_dokument_võtab_kirjutamise_ja_näitab_rida_ja_veergu()
        {
            Raam cRaam = Abi.LooRaam();
            Dokument cDok = Abi.Uus(cRaam);
            Assert.Equal("Dokument", cDok.Text);
            Assert.True(Abi.Menüü(cRaam, "Fail", 5).Enabled);
            TekstiboksÜmbris cÜmbris = cDok.m_cÜmbris;
            Assert.True(cÜmbris.Focused);
            Abi.Kirjuta(cÜmbris, "Tere\nilm");
            Assert.Equal("Tere¶ilm¶", Abi.Tekst(cÜmbris));
            Assert.Equal(2, cÜmbris.m_arrPARAGRAAF.Count);
            ToolStripItemCollection cOlek = Abi.Väli<StatusStrip>(cRaam, "m_cOlekuriba").Items;
            Assert.Equal("Rida 2", cOlek[1].Text);
            Assert.Equal("Veerg 4", cOlek[2].Text);
            Abi.Sulge(cRaam);
        }
    }
}
