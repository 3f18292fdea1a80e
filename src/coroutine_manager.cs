/*
 * SetReflection calls a named method on an object after a delay in scaled seconds. Because
 * GetMethod looks the method up by name alone, it must be public and not overloaded, and
 * parameters must match its signature.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Reflection;

public class coroutine_manager : MonoBehaviour 
{

	
	public void SetReflection(System.Object class_ptr, string function, System.Object[] parameters, float delay)
	{
		StartCoroutine( _DoReflection(class_ptr, function, parameters, delay));
	}
	
	
	IEnumerator _DoReflection(System.Object class_ptr, string function, System.Object[] parameters, float delay)
    {
        yield return new WaitForSeconds(delay);
        Type myTypeObj = class_ptr.GetType();
        MethodInfo myMethodInfo = myTypeObj.GetMethod(function); 
        myMethodInfo.Invoke(class_ptr, parameters);
    }
	
}
