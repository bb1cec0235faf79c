using System.Windows.Forms;

namespace CNotepad.tekst
{
    /// <summary>
    /// The control that TekstiboksÜmbris draws into. It asks its TekstiboksÜmbris, its parent, to
    /// redraw, and hands it the mouse.
    /// </summary>
    public class TekstiboksVaade : Control
    {
        private TekstiboksÜmbris Ümbris
        {
            get { return (TekstiboksÜmbris)Parent; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Ümbris.Värskenda(false, true, false);
        }

        /// <summary>
        /// The text box takes the focus first, so that typing reaches it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Ümbris.Focus();
            Ümbris.HiirAlla(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Ümbris.HiirLiiguta(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Ümbris.HiirTopeltAlla(e);
        }
    }
}
