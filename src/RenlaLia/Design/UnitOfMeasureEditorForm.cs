/*
 * Dialog that edits a UnitOfMeasure as a number in a text box plus a unit picked from a combo box
 * listing every UnitOfMeasureType. Callers use SetValue before the dialog is shown, and the Load
 * handler then selects the stored type. GetValue builds a new unit from the current text and
 * selection. The OK and Cancel buttons carry DialogResult values, so the dialog closes without any
 * click handler code.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using RenlaLia.WinForms;

namespace RenlaLia.Design
{
		public class UnitOfMeasureEditorForm : Form 
		{

				double _value;

				System.ComponentModel.IContainer components;
				private TextBox txtValue;
				private ComboBox cbType;
				private Button btnAccept;
				private Button btnCancel;
				UnitOfMeasureType _type;

				public UnitOfMeasureEditorForm()
				{
						InitializeComponent();

						cbType.DataSource = Enum.GetValues( typeof( UnitOfMeasureType ) );
				}

				public void SetValue(UnitOfMeasure unitOfMeasure) {
						Value = unitOfMeasure.Value;
						// Type only stores the field; the combo box picks it up when the form
						// loads.
						Type = unitOfMeasure.Type;
				}

				public UnitOfMeasure GetValue() {
						// Text "12.5" with Mm selected gives 12.5 mm. Unparsable text such as
						// "abc" falls back to the number last given to SetValue. The selected enum
						// is parsed back from its name.
						UnitOfMeasure unit = new UnitOfMeasure(double.TryParse(txtValue.Text, out double number) ? number : _value, (UnitOfMeasureType)Enum.Parse(typeof(UnitOfMeasureType), cbType.SelectedValue.ToString()));
						return unit;
				}

				public double Value
				{
						get
						{
								return _value;
						}
						set 
						{
								_value = value;
								// Both this ToString and the TryParse in GetValue use the current
								// culture, so the shown text parses back.
								txtValue.Text = value.ToString();
								
						}

				}

				public UnitOfMeasureType Type 
				{
						get {
								return _type;
						}
						set {
								_type=value;
						}
				}

				
				private void InitializeComponent()
				{
					this.txtValue = new System.Windows.Forms.TextBox();
					this.cbType = new System.Windows.Forms.ComboBox();
					this.btnAccept = new System.Windows.Forms.Button();
					this.btnCancel = new System.Windows.Forms.Button();
					this.SuspendLayout();
					// 
					// txtValue
					// 
					this.txtValue.Location = new System.Drawing.Point(13, 13);
					this.txtValue.Name = "txtValue";
					this.txtValue.Size = new System.Drawing.Size(106, 20);
					this.txtValue.TabIndex = 0;
					// 
					// cbType
					// 
					this.cbType.FormattingEnabled = true;
					this.cbType.Location = new System.Drawing.Point(125, 12);
					this.cbType.Name = "cbType";
					this.cbType.Size = new System.Drawing.Size(51, 21);
					this.cbType.TabIndex = 1;
					// 
					// btnAccept
					// 
					this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
					this.btnAccept.Location = new System.Drawing.Point(17, 49);
					this.btnAccept.Name = "btnAccept";
					this.btnAccept.Size = new System.Drawing.Size(75, 23);
					this.btnAccept.TabIndex = 2;
					this.btnAccept.Text = "OK";
					this.btnAccept.UseVisualStyleBackColor = true;
					this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
					// 
					// btnCancel
					// 
					this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
					this.btnCancel.Location = new System.Drawing.Point(101, 49);
					this.btnCancel.Name = "btnCancel";
					this.btnCancel.Size = new System.Drawing.Size(75, 23);
					this.btnCancel.TabIndex = 3;
					this.btnCancel.Text = "Cancel";
					this.btnCancel.UseVisualStyleBackColor = true;
					// 
					// UnitOfMeasureEditorForm
					// 
					this.AcceptButton = this.btnAccept;
					this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
					this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
					this.CancelButton = this.btnCancel;
					this.ClientSize = new System.Drawing.Size(190, 87);
					this.Controls.Add(this.btnCancel);
					this.Controls.Add(this.btnAccept);
					this.Controls.Add(this.cbType);
					this.Controls.Add(this.txtValue);
					this.DoubleBuffered = true;
					this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
					this.Name = "UnitOfMeasureEditorForm";
					this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
					this.Load += new System.EventHandler(this.UnitOfMeasureEditorForm_Load);
					this.ResumeLayout(false);
					this.PerformLayout();

				}


				private void UnitOfMeasureEditorForm_Load(object sender, EventArgs e)
				{
					// Selects the type stored by SetValue; before Load the combo shows its default
					// item.
					cbType.SelectedItem = _type;
				}

				protected override void Dispose(bool disposing)
				{
						if (disposing && components != null) components.Dispose();
						base.Dispose(disposing);
				}

				private void btnAccept_Click(object sender, EventArgs e)
				{

				}
		}
}
