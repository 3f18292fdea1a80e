/*
 * Holds private single-character punctuation constants, usable only inside this class.
 */
using UnityEngine;

public class DataLogTokens {
	
	const string colon = ":";
	const string dash = "-";
	const string comma = ",";
	const string pointedBracketLeft = "<";
	const string pointedBaracketRight = ">";
	const string ampersand = "&";
	const string at = "@";
	/// <summary>
	/// bracesLeft and bracesRight hold round parentheses; the curly ones are separate constants.
	/// </summary>
	const string bracesLeft = "(";
	const string bracesRight = ")";
	const string curlyBracesLeft = "{";
	const string curlyBracesRight = "}";
	const string straightBraceLeft = "[";
	const string straightBraceRight = "]";
	
	public DataLogTokens() {
		
	}
}
