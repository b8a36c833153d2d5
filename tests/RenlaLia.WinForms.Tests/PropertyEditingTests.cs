using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using RenlaLia.Design;
using RenlaLia.WinForms;
using Xunit;

namespace RenlaLia.WinForms.Tests
{
    public class PropertyEditingTests
    {
        /// <summary>
        /// The property grid's side of an edit: shows the editor's dialog and presses OK once it is up.
        /// </summary>
        private class DialogHost : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            public IContainer Container { get { return null; } }
            public object Instance { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
            public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
            public void CloseDropDown() { }
            public void DropDownControl(Control control) { }

            public string Typed { get; set; }

            public DialogResult ShowDialog(Form dialog)
            {
                if (Typed != null)
                    dialog.Shown += (sender, e) => dialog.Controls.OfType<TextBox>().Single().Text = Typed;
                dialog.Shown += (sender, e) => dialog.DialogResult = DialogResult.OK;
                return dialog.ShowDialog();
            }
        }

        [Fact]
        public void EditorDialogKeepsTheUnit()
        {
            DialogHost host = new DialogHost();
            UnitOfMeasure inches = new UnitOfMeasure(1.5, UnitOfMeasureType.Inch);

            object edited = new UnitOfMeasureEditor().EditValue(host, host, inches);

            Assert.Equal(inches, edited);

            host.Typed = "not a number";
            Assert.Equal(inches, new UnitOfMeasureEditor().EditValue(host, host, inches));
        }

        [Fact]
        public void UnitOfMeasureParsesConvertsAndFormats()
        {
            CultureInfo invariant = CultureInfo.InvariantCulture;
            UnitOfMeasure inches = UnitOfMeasure.Parse("1.5in", invariant);
            Assert.Equal(UnitOfMeasureType.Inch, inches.Type);
            Assert.Equal(1.5, inches.Value);
            Assert.Equal(144.0, inches.ToPixels(), 6);
            Assert.Equal("1.5in", inches.ToString(invariant));

            UnitOfMeasure pixels = UnitOfMeasure.Parse("12", invariant);
            Assert.Equal(UnitOfMeasureType.Pixel, pixels.Type);
            Assert.Equal("12px", pixels.ToString(invariant));

            Assert.Equal(96.0, UnitOfMeasure.Parse("25.4mm", invariant).ToPixels(), 4);
            Assert.Equal(96.0, UnitOfMeasure.Parse("72pt", invariant).ToPixels(), 6);
            Assert.Equal(new UnitOfMeasure(12, UnitOfMeasureType.Point),
                new UnitOfMeasure(new System.Web.UI.WebControls.Unit(1, System.Web.UI.WebControls.UnitType.Pica)));

            Assert.Throws<FormatException>(() => UnitOfMeasure.Parse("in", invariant));
            Assert.Throws<ArgumentOutOfRangeException>(() => UnitOfMeasure.Parse("5yd", invariant));
        }

        [Fact]
        public void UnitOfMeasureDescriptorUsesConstructorOrEmptyField()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(UnitOfMeasure));
            UnitOfMeasure inches = new UnitOfMeasure(2, UnitOfMeasureType.Inch);

            InstanceDescriptor unit = (InstanceDescriptor)converter.ConvertTo(inches, typeof(InstanceDescriptor));
            Assert.Equal(new[] { typeof(double), typeof(UnitOfMeasureType) },
                Array.ConvertAll(((ConstructorInfo)unit.MemberInfo).GetParameters(), p => p.ParameterType));
            Assert.Equal(inches, unit.Invoke());

            InstanceDescriptor empty = (InstanceDescriptor)converter.ConvertTo(new UnitOfMeasure(""), typeof(InstanceDescriptor));
            Assert.Equal("Empty", ((FieldInfo)empty.MemberInfo).Name);
            Assert.True(((UnitOfMeasure)empty.Invoke()).IsEmpty);
        }

        [Fact]
        public void ThicknessConverterFillsSidesAndGivesShortForms()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(Thickness));

            Thickness all = (Thickness)converter.ConvertFromInvariantString("5px");
            Assert.Equal(new Thickness(5, 5, 5, 5), all);
            Thickness pairs = (Thickness)converter.ConvertFromInvariantString("1px,2px");
            Assert.Equal(new Thickness(1, 2, 1, 2), pairs);
            Thickness sides = (Thickness)converter.ConvertFromInvariantString("1,2,3,4");
            Assert.Equal(new UnitOfMeasure(1), sides.Left);
            Assert.Equal(new UnitOfMeasure(2), sides.Top);
            Assert.Equal(new UnitOfMeasure(3), sides.Right);
            Assert.Equal(new UnitOfMeasure(4), sides.Bottom);
            Assert.Throws<ArgumentException>(() => converter.ConvertFromInvariantString("1,2,3"));

            Assert.Equal("5px", converter.ConvertToInvariantString(all));
            Assert.Equal("1px, 2px", converter.ConvertToInvariantString(pairs));
            Assert.Equal("1px, 2px, 3px, 4px", converter.ConvertToInvariantString(sides));
        }

        [Theory]
        [InlineData(typeof(CodabarOptions), "C,D,False,2.5", "C,D,False")]
        [InlineData(typeof(Code11Options), "Two,False", "Two")]
        [InlineData(typeof(Code39Options), "True,False,2.5", "True,False")]
        [InlineData(typeof(Interleaved2Of5Options), "True,False,Rectangle,1.5in,False,2.5", "True,False,Rectangle")]
        [InlineData(typeof(MsiPlesseyOptions), "Mod1010,False", "Mod1010")]
        [InlineData(typeof(Standard2Of5Options), "True,False,2.5", "True,False")]
        public void OptionsConverterRoundTrips(Type optionsType, string text, string tooFewFields)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(optionsType);

            object options = converter.ConvertFromInvariantString(text);
            Assert.IsType(optionsType, options);
            Assert.Equal(text, converter.ConvertToInvariantString(options));
            Assert.Throws<ArgumentException>(() => converter.ConvertFromInvariantString(tooFewFields));
            CultureInfo commaDecimals = new CultureInfo("de-DE");
            string localText = converter.ConvertToString(null, commaDecimals, options);
            Assert.Equal(text, converter.ConvertToInvariantString(converter.ConvertFromString(null, commaDecimals, localText)));

            InstanceDescriptor descriptor = (InstanceDescriptor)converter.ConvertTo(options, typeof(InstanceDescriptor));
            Assert.Equal(text, converter.ConvertToInvariantString(descriptor.Invoke()));
        }

        [Fact]
        public void WideToNarrowRatioIsKeptWithinBounds()
        {
            Assert.Equal(2.0, new Code39Options(false, true, 1.5).WideToNarrowRatio);
            Assert.Equal(3.0, new CodabarOptions(CodabarStartStopChar.A, CodabarStartStopChar.B, true, 3.5).WideToNarrowRatio);
        }
    }
}
