using System;
using System.Windows.Forms;

namespace CNotepad
{
    /// <summary>
    /// Programmi käivitus: avab peaakna Raam.
    /// </summary>
    static class Programm
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Raam());
        }
    }
}
