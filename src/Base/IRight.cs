/*
 * The contract RightManager hands out: HasRight overloads that each take fewer codes and names and
 * return a string, read-only user identity, and Login to set it.
 */
namespace Base
{
	public interface IRight
	{
		#region method

		string HasRight(string progCode, string progName, string moduleCode, string moduleName, string opCode, string opName);
		string HasRight(string moduleCode, string moduleName, string opCode, string opName);
		string HasRight(string moduleCode, string moduleName);

		#endregion method
		#region prop
		string UserId { get; }

		string UserName { get; } 

		string Password { get; }
		#endregion prop
		#region others
		void Login(string userId, string userName, string password);
		#endregion
	}
}
