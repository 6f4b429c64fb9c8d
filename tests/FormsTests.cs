/*
 * Tests the key handling of VELSANORForm and the range check of TDPerson's indexer; KeyedForm
 * exists to raise the protected OnKeyUp directly.
 */
using System.Windows.Forms;
using CalsaLix;
using VELSANOR.Base;
using Xunit;

public class FormsTests
{
	class KeyedForm : VELSANORForm
	{
		public void KeyUp(Keys keys)
		{
			OnKeyUp(new KeyEventArgs(keys));
		}
	}

	[Fact]
	public void VELSANORFormTogglesMaximisedOnF11AndClosesOnAltQ()
	{
		// Not shown: with no window manager on the display, X would not maximise a shown window.
		KeyedForm form = new KeyedForm();

		form.KeyUp(Keys.F11);
		Assert.Equal(FormWindowState.Maximized, form.WindowState);
		form.KeyUp(Keys.F11);
		Assert.Equal(FormWindowState.Normal, form.WindowState);
		// A plain Q leaves the form open; only Q with Alt disposes it.
		form.KeyUp(Keys.Q);
		Assert.False(form.IsDisposed);
		form.KeyUp(Keys.Q | Keys.Alt);
		Assert.True(form.IsDisposed);
	}

	[Fact]
	public void TDPersonKeepsItsHomeMembersInsideItsRange()
	{
		TDPerson person = new TDPerson();
		person.Name = "张三";
		person.Age = 30;

		// Indexes 0 and 4 keep what is written. Writes at 5 and -1 are dropped, read back as 0,
		// and leave Name and Age alone.
		person[0] = 7;
		person[4] = 9;
		person[5] = 11;
		person[-1] = 13;

		Assert.Equal("张三", person.Name);
		Assert.Equal(30, person.Age);
		Assert.Equal(7, person[0]);
		Assert.Equal(9, person[4]);
		Assert.Equal(0, person[5]);
		Assert.Equal(0, person[-1]);
	}
}
