/*
 * Tool-strip combo box that raises ElementKlikkidaSündmus with a string when the user picks a list
 * item or presses Enter in its text, only while it has focus.
 */
using System;
using System.Windows.Forms;

namespace CNotepad.objekt
{
	public class EnterLiitboks : ToolStripComboBox
	{
		public event ElementKlikkida ElementKlikkidaSündmus;

		public EnterLiitboks()
		{
			this.KeyPress += new KeyPressEventHandler(EnterLiitboks_KeyPress);
			SelectedIndexChanged += new EventHandler(EnterLiitboks_SelectedIndexChanged);
		}

		private void EnterLiitboks_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(this.Focused)
			{
				if(ElementKlikkidaSündmus != null)
				{
					ElementKlikkidaSündmus(Items[SelectedIndex].ToString());
				}
			}
		}

		private void EnterLiitboks_KeyPress(object sender, KeyPressEventArgs e)
		{
			// 13 is the carriage return of the Enter key; the key is marked handled even when no
			// event is raised.
			if(e.KeyChar == 13)
			{
				if(this.Focused)
				{
					if(ElementKlikkidaSündmus != null)
					{
						ElementKlikkidaSündmus(this.Text);
					}
				}
				e.Handled = true;
			}
		}
	}
}
