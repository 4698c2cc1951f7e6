/*
 * Marks a method that is run as a remote call. Calls reach such methods by name through
 * SendMessage, so the mark itself carries no data.
 */
using System;

namespace RangerNet
{
    [AttributeUsage(AttributeTargets.Method)]
    public class RunRPCAttribute : Attribute
    {
    }
}
