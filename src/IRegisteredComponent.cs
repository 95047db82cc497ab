/*
 * Lets a component report the base class type it registers under.
 */
using System;

public interface IRegisteredComponent
{
	System.Type GetRegisteredComponentBaseClassType();
}
