/*
 * Declares a plain C# class, not a Unity component, with no members.
 */
using UnityEngine;
public class XMLVariableConverter 
{
   

}
