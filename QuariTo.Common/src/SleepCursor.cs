/*
 * Shows the wait cursor on a form until Dispose restores the default cursor; DoEvents lets each
 * change paint at once, and a null form is accepted.
 */
using System;
using System.Windows.Forms;

namespace QuariTo.Common
{
	public class SleepCursor : IDisposable
	{
		private Form _form;

		public SleepCursor(Form form)
		{ 
			_form = form;
			if(_form != null) _form.Cursor = Cursors.WaitCursor;
			Application.DoEvents();
		}
		public void Dispose()
		{
			if(_form != null) _form.Cursor = Cursors.Default;
			Application.DoEvents();
		}
	}
}
