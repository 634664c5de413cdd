/*
 * Four spreadsheet update modes, None through AddNewTerms, numbered 0 to 3 by default.
 */
using UnityEngine;

namespace I2.Loc
{
	public enum eSpreadsheetUpdateMode { None, Replace, Merge, AddNewTerms }
}
