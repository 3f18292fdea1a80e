/*
 * Soft assertions: a failed check logs an error prefixed with "Assertions failed: " and execution
 * goes on, since nothing is thrown. False and NotNull are built on True, so every failure is
 * reported through one call.
 */
using UnityEngine;

//-------------------------------------------------------------------------
// This class checks inputs
//-------------------------------------------------------------------------
public class Assert
{
	//---------------------------------------------------------------------
	// Empty Constructor
	//---------------------------------------------------------------------
	public Assert(){}
	
	//---------------------------------------------------------------------
	// Assert function
	//---------------------------------------------------------------------
	public static void True(bool expression)
	{
		True(expression, "Expression is not true");
	}
	
	// Message overload
	public static void True(bool expression, string message)
	{
		if (!expression) {
			Debug.LogError("Assertions failed: " + message);
		}
	}
	
	//---------------------------------------------------------------------
	// False
	//---------------------------------------------------------------------
	public static void False(bool expression)
	{
		False(expression, "Expression is not false");
	}
	
	// Message overload
	public static void False(bool expression, string message)
	{
		// Negating turns a false check into a true one, e.g. False(x > 5) reports an error when x
		// is 7.
		True(!expression, message);
	}
	
	//---------------------------------------------------------------------
	// Check if not null
	//---------------------------------------------------------------------
	public static void NotNull(object obj)
	{
		NotNull(obj, "Object is null");
	}
	
	public static void NotNull(object obj, string message)
	{
		// Because obj is typed object, == compares references, so a destroyed Unity object still
		// passes as not null.
		False(obj == null, message);
	}
}
