/*
 * Declares an empty class that holds no fields, methods or state.
 */
using UnityEngine;

public class ObjCHandler {
}
