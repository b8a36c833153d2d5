using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using RenlaLia.Design;
using RenlaLia.WinForms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenlaLia.WinForms.Tests
{
    public class ControlTests
    {
        [Fact]
        public void RejectedValueShowsPlaceholderAtDefaultSize()
        {
            using (RenlaLiaControl control = new RenlaLiaControl { Symbology = Symbology.Ean13, Barcode = "ABC" })
            using (Image image = control.CreateImage())
            {
                Assert.False(control.IsBarcodeValid);
                Assert.Equal(new Size(192, 96), image.Size);
            }
        }

        [Theory]
        [InlineData(ImageFileFormat.Png)]
        [InlineData(ImageFileFormat.Gif)]
        [InlineData(ImageFileFormat.Jpeg)]
        public void ImageIsInChosenFormat(ImageFileFormat format)
        {
            ImageFormat expected = format == ImageFileFormat.Png ? ImageFormat.Png
                : format == ImageFileFormat.Gif ? ImageFormat.Gif : ImageFormat.Jpeg;
            using (RenlaLiaControl control = new RenlaLiaControl { ImageFileFormat = format })
            using (Image image = control.CreateImage())
            using (MemoryStream stream = new BarcodeRenderer(control).RenderToStream())
            {
                Assert.Equal(expected.Guid, image.RawFormat.Guid);
                Assert.NotEqual(-1, stream.ReadByte());
            }
        }

        [Fact]
        public void DesignerLimitsResizingAndSmartTagsSetTheControl()
        {
            using (DesignSurface surface = new DesignSurface(typeof(Form)))
            {
                IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
                RenlaLiaControl control = (RenlaLiaControl)host.CreateComponent(typeof(RenlaLiaControl));
                ((Form)host.RootComponent).Controls.Add(control);
                ControlDesigner designer = (ControlDesigner)host.GetDesigner(control);

                SelectionRules horizontal = SelectionRules.LeftSizeable | SelectionRules.RightSizeable;
                SelectionRules vertical = SelectionRules.TopSizeable | SelectionRules.BottomSizeable;
                Assert.Equal((SelectionRules)0, designer.SelectionRules & horizontal);
                Assert.Equal(vertical, designer.SelectionRules & vertical);
                control.Rotate = RotateDegrees.Rotate90;
                Assert.Equal(horizontal, designer.SelectionRules & horizontal);
                Assert.Equal((SelectionRules)0, designer.SelectionRules & vertical);

                SmartTagActionList list = designer.ActionLists.OfType<SmartTagActionList>().Single();
                list.Barcode = "CODE-39";
                list.Symbology = Symbology.Code39;
                Assert.Equal("CODE-39", control.Barcode);
                Assert.Equal(Symbology.Code39, control.Symbology);
            }
        }
    }
}
