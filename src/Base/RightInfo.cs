/*
 * Bundles the application, module and operation codes and names that identify one permission; the
 * abstract base only holds public fields, and BaseRightInfo fills all six.
 */
namespace Base
{
	public abstract class RightInfo 
	{
		public string AppCode;  //应用编码
		public string AppName;	//应用名称
		public string ModuleCode; //模块编码
		public string ModuleName;	//模块名称
		public string OpCode;		//操作编码
		public string OpName;		//操作名称
		protected RightInfo()
		{
		}
	}

	/// <summary>
	/// The four-argument constructor supplies a fixed application code and name by chaining to the
	/// six-argument one.
	/// </summary>
	public class BaseRightInfo : RightInfo
	{
		//使用和管理系统的相同的应用名称和应用编码
		public BaseRightInfo(string moduleCode, string moduleName,
			string opCode, string opName) :this("01", "安全监督程序2.0", moduleCode , moduleName,opCode, opName)
		{}

		public BaseRightInfo(string progCode, string progName, string moduleCode, string moduleName,
			string opCode, string opName)
		{
			this.AppCode  = progCode;
			this.AppName = progName;
			this.ModuleCode = moduleCode;
			this.ModuleName = moduleName;
			this.OpCode = opCode;
			this.OpName = opName;
		}
	}
}
