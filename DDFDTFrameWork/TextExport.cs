using System;
using System.IO;
using System.Runtime.InteropServices;

using CWGenericBase;

namespace DDFDTFrameWork
{
	/// <summary>
	/// Creates one text file for each hierarchical level of the device tree.
	/// Especially usefull during the device development process.
	/// </summary>
	[ComVisible(false)]
	public class TextExport : IBrowseModuleEvents
	{
		private StreamWriter _streamWriter;
		private int _nMenusDone			= 0;
		private int _nRootMenus;
		private int _iCurrentLevel		= 0;
		private string _strPrefix		= "";

		/// <summary>
		/// Reference to the DTM to inform GUI about progress Information
		/// </summary>
		private CWBaseDTM _DTMModule;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="strFileName"></param>
		/// <param name="DTMModule"></param>
		public TextExport(string strFileName, CWBaseDTM DTMModule)
		{
			_streamWriter = File.CreateText(strFileName);
			_DTMModule    = DTMModule;
		}

		/// <summary>
		/// close the stream writer
		/// </summary>
		public void Release()
		{
			_streamWriter.Close();
			_streamWriter = null;
		}

		/// <summary>
		/// Start browsing - inform about start of browsing.
		/// </summary>
		public void BeginBrowsing()
		{			
			// Progress starts at 0 and stays visible until EndBrowsing hides it.
			_DTMModule.Events.OnProgress("Export ...", 0, true);
		}

		/// <summary>
		/// Come to know the number of root menus
		/// </summary>
		/// <param name="strRootMenus"></param>
		public void FoundRootMenus(string[] strRootMenus)
		{
			// Needed by ExitMenu to compute percentages; if it is 0 or never called, the division
			// there throws.
			_nRootMenus = strRootMenus.Length;
		}

		/// <summary>
		/// Found a variable. If the result would be with Multilevel text tables then existing
		/// values could contains several separators '|'.
		/// The read result in this case need to be paresed during further internal processing.
		/// </summary>
		/// <param name="strVarId"></param>
		/// <param name="strVarLabel"></param>
		/// <param name="strVarDescription"></param>
		/// <param name="strValue"></param>
		/// <param name="strUnit"></param>
		public void FoundVariable(string strVarId, string strVarLabel, string strVarDescription, string strValue, string strUnit)
		{
			// Values from multilevel text tables are written unparsed, separators included.
			_streamWriter.WriteLine(_strPrefix + strVarLabel  + ": " + strValue + " " + strUnit);
		}

		/// <summary>
		/// Found a menu at the actual device tree hierarchy level.
		/// A new line in the text file will be created and the optional 
		/// addidional menu level prefix will be created.
		/// </summary>
		/// <param name="strMenuId"></param>
		/// <param name="strMenuName"></param>
		/// <param name="iLevel"></param>
		public void EnterMenu(string strMenuId, string strMenuName, int iLevel)
		{
			// The heading is indented with the parent level's prefix; the new prefix only applies
			// to the menu's contents. Example: iLevel 2 gives a four-space prefix.
			_streamWriter.WriteLine(_strPrefix + "--- " + strMenuName + "---");
			_strPrefix = "";
			for(int i=0; i < iLevel; i++)
			{
				_strPrefix += "  ";
			}
			_iCurrentLevel = iLevel;
		}

		/// <summary>
		/// Found a method at the actual device tree hierarchy level.
		/// NIY
		/// </summary>
		/// <param name="strMethodId"></param>
		/// <param name="strMethodLabel"></param>
		/// <param name="strMethodDescription"></param>
		public void FoundMethod(string strMethodId, string strMethodLabel, string strMethodDescription)
		{
		}

		/// <summary>
		/// Checks if the actual level of the device tree is via or less then
		/// then the initial one. Zero (0) means that the export for this root menu
		/// is ready.
		/// </summary>
		/// <param name="strMenuId"></param>
		/// <param name="strMenuName"></param>
		/// <param name="iLevel"></param>
		public void ExitMenu(string strMenuId, string strMenuName, int iLevel)
		{
			// Restores the parent's indentation: iLevel 2 rebuilds a two-space prefix, iLevel 0 or
			// 1 an empty one.
			_strPrefix = "";
			for(int i=0; i < iLevel-1; i++)
			{
				_strPrefix += "  ";
			}
			// Blank line separating each closed menu in the file.
			_streamWriter.WriteLine("  ");
			_iCurrentLevel = iLevel - 1;
			// Level 0 marks the end of one root menu, the unit of progress. Example: 3 root menus
			// give 33, 66, 100.
			if(iLevel == 0)
			{
				_nMenusDone ++;
				// Integer division truncates before the Int16 conversion, so progress reaches 100
				// only when all root menus are done.
				_DTMModule.Events.OnProgress("Export ...", Convert.ToInt16(_nMenusDone*100/_nRootMenus), true);
			}
		}

		/// <summary>
		/// Import/Export is complete.
		/// </summary>
		public void EndBrowsing()
		{
			// 100 with false ends the progress display whether or not all root menus were counted.
			_DTMModule.Events.OnProgress("Export ...", 100, false);
		}
	}
}
