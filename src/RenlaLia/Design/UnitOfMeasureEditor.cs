/*
 * Supplies a modal design-time editor for UnitOfMeasure values. When both a context and an editor
 * service are present, EditValue shows UnitOfMeasureEditorForm loaded with the current value, and
 * it takes the form's result only when the dialog returns OK. GetEditStyle reports Modal only when
 * a context exists.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using RenlaLia.WinForms;

namespace RenlaLia.Design
{
		public  class UnitOfMeasureEditor : UITypeEditor
		{
				public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
				{
						if (context != null && provider != null)
						{

								IWindowsFormsEditorService svc =
										(IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
								if (svc != null)
								{
										UnitOfMeasureEditorForm form = new UnitOfMeasureEditorForm();
										form.SetValue((UnitOfMeasure)value);
										DialogResult result = svc.ShowDialog(form);
										if (result == DialogResult.OK)
										{
												value = form.GetValue();
										}
										// The form is disposed only after GetValue has read its
										// controls.
										form.Dispose();
								}
						}
						// The base method returns the value it is given, so this passes back
						// either the edited value or the original one.
						return base.EditValue(context, provider, value);
				}

				public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
				{
						if (context != null)
						{
								return UITypeEditorEditStyle.Modal;
						}
						return base.GetEditStyle(context);
				}
		}
}
