using System;
using System.Drawing;
using System.Windows.Forms;
using RenlaLia.WinForms;

// Shows a barcode control beside a property grid that edits it.
// Usage: BarcodeExample.exe [Symbology] [value]
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Application.EnableVisualStyles();

        RenlaLiaControl barcode = new RenlaLiaControl { Location = new Point(12, 12) };
        if (args.Length > 0)
            barcode.Symbology = (Symbology)Enum.Parse(typeof(Symbology), args[0], true);
        if (args.Length > 1)
            barcode.Barcode = args[1];

        PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Right, Width = 320, SelectedObject = barcode };

        Form form = new Form { Text = "Barcode example", ClientSize = new Size(640, 480) };
        form.Controls.Add(barcode);
        form.Controls.Add(grid);
        Application.Run(form);
    }
}
