// Stand-in for the add-in core's menu command base class: only the members the program calls.
namespace ICSharpCode.Core
{
	public abstract class AbstractMenuCommand
	{
		/// <summary>
		/// The object the command works on, such as the window whose menu runs it.
		/// </summary>
		public object Owner { get; set; }

		public abstract void Run();
	}
}
