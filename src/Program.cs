/*
 * Starts the dimming program by building one FrmDim per monitor, each covering that monitor's
 * bounds with the same opacity, dim time and enabled setting. Secondary overlays are shown at
 * once. The primary one goes to Application.Run, which shows it and runs the message loop for all
 * of them.
 */
using System;
using System.Windows.Forms;

namespace DimTest
{
    static class Program
    {
        /// <summary>
        /// Puts an overlay on every monitor; closing the primary monitor's overlay ends the program.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, or WinForms throws.
            Application.SetCompatibleTextRenderingDefault(false);

            FrmDim primary = null;
            foreach (Screen screen in Screen.AllScreens)
            {
                FrmDim frm = new FrmDim();
                frm.AttachedScreen = screen;
                frm.IsPrimary = screen.Primary;
                frm.Bounds = screen.Bounds;
                frm.DimOpacity = 0.7;
                frm.DimTime = 3000;
                frm.IsEnabled = true;
                // Not shown here because Application.Run shows its form itself.
                if (frm.IsPrimary)
                    primary = frm;
                else
                    frm.Show();
            }
            Application.Run(primary);
        }
    }
}
