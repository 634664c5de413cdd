/*
 * Six plural categories, Zero through Plural, numbered 0 to 5 by default.
 */
using UnityEngine;
using I2.Loc;


namespace I2.Loc
{
	public enum ePluralType { Zero, One, Two, Few, Many, Plural }
}
