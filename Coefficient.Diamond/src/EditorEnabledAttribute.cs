/*
 * Attribute for a single field or property holding an enabled flag and an optional method name,
 * both plain stored values.
 */
using System;

namespace Coefficient.Diamond
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class EditorEnabledAttribute : Attribute
    {
        #region | Constructors |
        /// <summary>
        /// Enabled defaults to true, so a bare [EditorEnabled] marks the member enabled; MethodName
        /// stays null unless given as a named argument.
        /// </summary>
        public EditorEnabledAttribute(bool enabled = true)
        {
			this.Enabled = enabled;
        }
        #endregion

        #region | Public Accessors for Attributes |
        public bool Enabled
        {
            get
            {
                return this.memberEnabled;
            }
            set
            {
                this.memberEnabled = value;
            }
        }

		public String MethodName
		{
			get
			{
				return this.memberMethodName;
			}
			set
			{
				this.memberMethodName = value;
			}
		}
        #endregion

        #region | Private Members used to pass values through to Attributes |
        bool memberEnabled;
        String memberMethodName;

        #endregion
    }
}
