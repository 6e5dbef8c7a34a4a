/*
 * Walks a control and all its children, and caps each data-bound text box's MaxLength at the
 * DFSMaxLength value declared on the property its Text is bound to.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CashRegister.Core;

namespace CashRegister.UI
{
	internal static class UIUtils
	{
		public static void ApplyMaxLength(Control ctl)
		{
			if (ctl is TextBox txt)
				ApplyMaxLengthToTextBox(txt);

			if (ctl.Controls != null)
			{
				foreach (var item in ctl.Controls)
				{
					ApplyMaxLength((Control)item);
				}
			}
		}

		public static void ApplyMaxLengthToTextBox(TextBox txt)
		{
			var bnd = txt.DataBindings["Text"];
			// Unbound boxes, and properties without the attribute, keep their current MaxLength.
			if (bnd == null) return;
			var info = bnd.BindingManagerBase;
			string fieldName = bnd.BindingMemberInfo.BindingField;
			var fi = info.GetItemProperties()[fieldName];
			var atr = fi.Attributes.Cast<Attribute>().OfType<DFSMaxLengthAttribute>().FirstOrDefault();
			if(atr!=null)
				txt.MaxLength = atr.MaxLength;
		}
		
	}
}
