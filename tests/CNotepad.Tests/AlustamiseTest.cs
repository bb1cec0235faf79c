/*
 * Checks the main window's state when no document is open. It checks the order of the top-level
 * menu captions and which menu items and toolbar buttons are enabled. It also checks the contents
 * of the format toolbar's font combo box and that the status strip exists. It finishes by clicking
 * the first Help item and comparing the string returned by Abi.Vasta with the expected text.
 */
using System.Linq;
using System.Windows.Forms;
using CNotepad.dialoog;
using Xunit;

namespace CNotepad.Tests
{
    public class AlustamiseTest : RaamiTest
    {
        [Fact]
        public void Raam_ilma_dokumendita_lubab_ainult_uut_ava_väljut_ja_abi()
        {
            MenuStrip cMenüü = m_cRaam.MainMenuStrip;
            Assert.Equal(new[] { "&Fail", "&Redigeeri", "&Lisa", "&Vorminda", "Vaa&de", "&Abi" },
                new[] { cMenüü.Items[0].Text, cMenüü.Items[1].Text, cMenüü.Items[2].Text, cMenüü.Items[3].Text, cMenüü.Items[4].Text, cMenüü.Items[5].Text });
            Assert.True(Abi.Menüü(m_cRaam, "Fail", 0).Enabled);
            Assert.True(Abi.Menüü(m_cRaam, "Fail", 1).Enabled);
            Assert.True(Abi.Menüü(m_cRaam, "Fail", 13).Enabled);
            Assert.True(Abi.Menüü(m_cRaam, "Abi", 0).Enabled);
            Assert.False(Abi.Menüü(m_cRaam, "Fail", 5).Enabled);
            Assert.False(Abi.Menüü(m_cRaam, "Redigeeri", 10).Enabled);
            Assert.False(Abi.Menüü(m_cRaam, "Vorminda", 0).Enabled);
            ToolStrip cStandard = Abi.Riba(m_cRaam, "m_cStandardRiba");
            Assert.True(cStandard.Items[0].Enabled);
            Assert.False(cStandard.Items[3].Enabled);
            ToolStrip cVorming = Abi.Riba(m_cRaam, "m_cVormingRiba");
            Assert.False(cVorming.Items[0].Enabled);
            var arrKirjad = ((ToolStripComboBox)cVorming.Items[0]).Items.Cast<object>().Select(o => o.ToString()).ToList();
            // Distinct makes duplicate font names fail: fourteen different entries are required,
            // one of them the default face.
            Assert.Equal(14, arrKirjad.Distinct().Count());
            Assert.Contains("Liberation Sans", arrKirjad);
            // The format toolbar must lie fully inside the client area and be visible, so a layout
            // that pushes it below the window bottom fails here.
            Assert.True(cVorming.Bounds.Bottom <= m_cRaam.ClientSize.Height && cVorming.Visible);
            Assert.NotNull(Abi.Väli<StatusStrip>(m_cRaam, "m_cOlekuriba"));

            string strPealkiri = Abi.Vasta(() => Abi.Menüü(m_cRaam, "Abi", 0).PerformClick(), DialogResult.Cancel);
            Assert.Equal("Midagi", strPealkiri);
        }
    }
}
