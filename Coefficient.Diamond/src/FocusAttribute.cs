using System;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Indicates that the associated editor should receive focus
    /// when the form appears.
    /// This attribute can only be applied to at most ONE class/struct property ...
    /// The thing is,  at most is really exactly ONE. You have to apply it to at least one item, 
    /// if you don't, nothing will be focused when the form first appears and the default 
    /// ok button that always has focus, always receives the focus when the form first appears.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class FocusAttribute : Attribute
    {
        /// <summary>
        /// This is a marker with no data. AllowMultiple = false only stops repeats on one member,
        /// not use on several members.
        /// </summary>
        public FocusAttribute() { }
    }
}
