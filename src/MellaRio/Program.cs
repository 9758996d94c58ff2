/*
 * Starts the Windows Forms message loop with visual styles on and FormMain as the window.
 */
using System;
using System.Windows.Forms;
using UnitedUI;

namespace MellaRio
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FormMain());
        }
    }
}
