/*
 * Shows CustomToolStripMenuItem in use: a right-to-left menu bar whose items are all custom
 * items, with a nested submenu, some items in the default colours and some in their own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FarsiLibrary.Win;

namespace FarsiLibrary.Example {
    static class Program
    {
        [STAThread]
        static void Main() {
            CustomToolStripMenuItem recent = new CustomToolStripMenuItem { Text = "Recent" };
            recent.DropDownItems.Add(new CustomToolStripMenuItem { Text = "First" });
            recent.DropDownItems.Add(new CustomToolStripMenuItem("Second", Color.DarkGreen, Color.SeaGreen));

            CustomToolStripMenuItem file = new CustomToolStripMenuItem { Text = "File" };
            file.DropDownItems.Add(recent);
            file.DropDownItems.Add(new CustomToolStripMenuItem("Exit", Color.Maroon, Color.Firebrick));

            MenuStrip menu = new MenuStrip();
            menu.RightToLeft = RightToLeft.Yes;
            menu.Items.Add(file);
            menu.Items.Add(new CustomToolStripMenuItem("Help", Color.Navy, Color.RoyalBlue));

            Form form = new Form();
            form.Text = "CustomToolStripMenuItem";
            form.Controls.Add(menu);
            form.MainMenuStrip = menu;
            Application.Run(form);
        }
    }
}
