/*
 * Design-time behaviour for RenlaLiaControl. It adds a DefaultSmartTagActionList to the base
 * smart-tag actions and limits the resize handles according to the control's Rotate setting.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using RenlaLia.WinForms;

internal class RenlaLiaControlDesigner : ControlDesigner  {
		DesignerActionListCollection actionLists;

		public override DesignerActionListCollection ActionLists {
				get {
						// The collection is rebuilt on every read, so repeated reads never add the
						// lists twice.
						this.actionLists = new DesignerActionListCollection();
						this.actionLists.AddRange(base.ActionLists);
						this.actionLists.Add(new DefaultSmartTagActionList(this.Component));
						return this.actionLists;
				}
		}

		public override SelectionRules SelectionRules
		{
				get
				{
						RenlaLiaControl control = this.Component as RenlaLiaControl;
						// When the control is unrotated or turned 180, the left and right handles
						// are removed. At other rotations the top and bottom handles are removed.
						if (control.Rotate == RotateDegrees.None || control.Rotate == RotateDegrees.Rotate180)
						{
								return base.SelectionRules & ~(SelectionRules.LeftSizeable | SelectionRules.RightSizeable);
						}
						return base.SelectionRules & ~(SelectionRules.TopSizeable | SelectionRules.BottomSizeable);
				}
		}
}
