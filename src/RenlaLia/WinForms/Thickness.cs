using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace RenlaLia.WinForms
{
    /// <summary>
    /// Describes the thickness of a frame around a rectangle. 
    /// Four Unit values describe the left, top, right, and bottom side of the frame, respectively.
    /// </summary>	
    [Serializable, TypeConverterAttribute(typeof(ThicknessConverter))]
    public class Thickness
    {
        #region Constructors

        /// <summary>
        /// Constructor which sets the Thickness using one input parameter value.
        /// </summary>
        /// <param name="allSides">The return value of all sides..</param>
        public Thickness(UnitOfMeasure allSides)
            : this(allSides, allSides)
        {
        }

        /// <summary>
        /// Constructor which sets the Thickness using two input parameter values.
        /// </summary>
        /// <param name="horizontal">The return value of the horizontal sides.</param>
        /// <param name="vertical">The return value of the vertical sides.</param>
        public Thickness(UnitOfMeasure horizontal, UnitOfMeasure vertical)
            : this(horizontal, vertical, horizontal, vertical)
        {
        }

        /// <summary>
        /// Constructor that sets the Thickness using four input parameters.
        /// </summary>
        /// <param name="left">The return value of the left side.</param>
        /// <param name="top">The return value of the top side.</param>
        /// <param name="right">The return value of the right side.</param>
        /// <param name="bottom">The return value of the bottom side.</param>
        public Thickness(UnitOfMeasure left, UnitOfMeasure top, UnitOfMeasure right, UnitOfMeasure bottom)
        {
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
        }

        #endregion

        #region Constructors based on Ints
        /// <summary>
        /// Default initialization of a zero thickness.  
        /// </summary>
        public Thickness()
            : this(0)
        {
        }

        public Thickness(int allSides)
            : this(allSides, allSides)
        {
        }

        public Thickness(int horizontal, int vertical)
            : this(horizontal, vertical, horizontal, vertical)
        {
        }

        public Thickness(int left, int top, int right, int bottom)
        {
            this.Left = new UnitOfMeasure(left);
            this.Top = new UnitOfMeasure(top);
            this.Right = new UnitOfMeasure(right);
            this.Bottom = new UnitOfMeasure(bottom);
        }

        public Thickness(Thickness copyFrom)
        {
            this.Left = copyFrom.Left;
            this.Top = copyFrom.Top;
            this.Right = copyFrom.Right;
            this.Bottom = copyFrom.Bottom;
        }
        #endregion

        #region Properties

        /// <summary>
        /// UnitOfMeasure that represents the left size of the thickness.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(UnitOfMeasure), "0px")]
        [RefreshProperties(RefreshProperties.All)]
        public UnitOfMeasure Left { get; set; }

        /// <summary>
        /// UnitOfMeasure that represents the top size of the thickness.
        /// </summary>
        [DefaultValue(typeof(UnitOfMeasure), "0px")]
        [RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
        public UnitOfMeasure Top { get; set; }

        /// <summary>
        /// UnitOfMeasure that represents the right size of the thickness.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(UnitOfMeasure), "0px")]
        public UnitOfMeasure Right { get; set; }

        /// <summary>
        /// UnitOfMeasure that represents the bottom size of the thickness.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(UnitOfMeasure), "0px")]
        public UnitOfMeasure Bottom { get; set; }

        /// <summary>
        /// Indicates whether or not all four sides of the thickness are empty.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEmpty
        {
            get { return Left.IsEmpty && Top.IsEmpty && Right.IsEmpty && Bottom.IsEmpty; }
        }
        #endregion

        #region Utilities

        /// <summary>
        /// For internal serialization only (Left,Top,Right,Bottom)
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal void ParseSides(string settingToLoad)
        {
            if (settingToLoad == null)
                return;

            if (settingToLoad.Length == 0)
                return;

                Thickness thickness;
                string[] args = settingToLoad.Split(',');
                switch (args.Length)
                {
                    case 1:
                        thickness = new Thickness(new UnitOfMeasure(args[0]));
                        break;
                    case 2:
                        thickness = new Thickness(new UnitOfMeasure(args[0]), new UnitOfMeasure(args[1]));
                        break;
                    case 4:
                        thickness = new Thickness(new UnitOfMeasure(args[0]), new UnitOfMeasure(args[1]), new UnitOfMeasure(args[2]), new UnitOfMeasure(args[3]));
                        break;
                    default:
                        throw new ArgumentException("4,5", StringResolver.Resolve("", 60637));
                }
                this.Left = thickness.Left;
                this.Right = thickness.Right;
                this.Top = thickness.Top;
                this.Bottom = thickness.Bottom;
        }

        /// <summary>
        /// For internal serialization only (Left,Top,Right,Bottom)
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string FormatSides()
        {
            return this.Left + "," + this.Top + "," + this.Right + "," + this.Bottom;
        }

        /// <summary>
        /// Formats a string representing the Thickness using invariant culture.
        /// </summary>
        /// <returns>Thickness string.</returns>
        public override string ToString()
        {
            return ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Formats a string representing the Thickness using the culture passed.
        /// </summary>
        /// <param name="culture">News the culture that should be used.</param>
        /// <returns>Thickness string.</returns>
        public string ToString(CultureInfo culture)
        {
            return TypeDescriptor.GetConverter(GetType()).ConvertToString(null, culture, this);
        }

        /// <summary>
        /// Checks whether the values of two Thickness objects are equal.
        /// </summary>
        /// <param name="obj">Value to compare.</param>
        /// <returns>bool indicating if the Thicknesses are equals.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            Thickness thickness = obj as Thickness;
            if (thickness == null)
                return false;
            else
                return (Left == thickness.Left &&
                        Top == thickness.Top &&
                        Right == thickness.Right &&
                        Bottom == thickness.Bottom);
        }

        /// <summary>
        /// Checks whether the values of two Thickness objects are equal.
        /// </summary>
        /// <param name="thickness">Value to compare.</param>
        /// <returns>bool indicating if the Thicknesses are equals.</returns>
        public bool Equals(Thickness thickness)
        {
            if (thickness == null)
                return false;
            return (Left == thickness.Left &&
                    Top == thickness.Top &&
                    Right == thickness.Right &&
                    Bottom == thickness.Bottom);
        }

        /// <summary>
        /// Gets the hash code of the Thickness object.
        /// </summary>
        /// <returns>Int of calculated hash code.</returns>
        public override int GetHashCode()
        {
            return Left.GetHashCode() ^ Top.GetHashCode() ^ Right.GetHashCode() ^ Bottom.GetHashCode();
        }

        #endregion

        #region Operators
        /// <summary>
        /// Checks whether the values of two Thickness objects are equal.
        /// </summary>
        /// <param name="a">Value to compare.</param>
        /// <param name="b">Value to compare.</param>
        /// <returns>bool indicating if the Thicknesses are equals.</returns>
        public static bool operator ==(Thickness a, Thickness b)
        {
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }
            return (a.Left == b.Left &&
                    a.Top == b.Top &&
                    a.Right == b.Right &&
                    a.Bottom == b.Bottom);
        }

        public static bool operator !=(Thickness a, Thickness b)
        {
            return !(a == b);
        }

        #endregion

    }
}
