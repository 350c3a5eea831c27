using System;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Specifies the string is a password or passphrase and should be hidden on the UI.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class PasswordAttribute : Attribute
    {
        /// <summary>
        /// Marker attribute; it carries no settings of its own.
        /// </summary>
        public PasswordAttribute()
        {

        }
    }
}
