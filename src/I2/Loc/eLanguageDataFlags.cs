/*
 * Three language-data states with the values 1, 2 and 4, which can combine as bits.
 */
using UnityEngine;
using I2.Loc;
using I2.Loc.SimpleJSON;

namespace I2.Loc
{
	public enum eLanguageDataFlags { DISABLED=1, KEEP_LOADED=2, NOT_LOADED=4 }
}
