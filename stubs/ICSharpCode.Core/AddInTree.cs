// Stand-in for the add-in core that the workbench is built on (not served by any registry):
// only the members the program calls. The add-in file is plain XML:
//   <AddIn><Path name="/Workspace"><Class id="Rights" class="Base.BaseRight, Base"/></Path></AddIn>
using System;
using System.Xml;

namespace ICSharpCode.Core
{
	public static class AddInTree
	{
		private static XmlDocument m_doc = new XmlDocument();

		/// <summary>
		/// Reads the add-in file; later BuildItem calls look their paths up in it.
		/// </summary>
		public static void Load(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			m_doc = doc;
		}

		/// <summary>
		/// Creates the class registered at path ("/Path/id"); null when no class is registered there.
		/// </summary>
		public static object BuildItem(string path, object caller)
		{
			int n = path.LastIndexOf('/');
			string parent = path.Substring(0, n);
			string id = path.Substring(n + 1);
			foreach (XmlElement codon in m_doc.SelectNodes("/AddIn/Path/Class"))
			{
				if (((XmlElement)codon.ParentNode).GetAttribute("name") == parent && codon.GetAttribute("id") == id)
					return Activator.CreateInstance(Type.GetType(codon.GetAttribute("class"), true));
			}
			return null;
		}
	}
}
