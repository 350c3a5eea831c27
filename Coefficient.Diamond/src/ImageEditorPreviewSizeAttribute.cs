using System;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Indicates the size of the preview panel
    /// in the image editor. This only works
    /// for fields or properties of the type: System.String.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class ImageEditorPreviewSizeAttribute : Attribute
    {
        //Holds the value of the Size property.
        private int memberSize;

        /// <summary>
        /// Size is 100 when the attribute is applied without an argument. The value is stored as
        /// given, with no range check.
        /// </summary>
        public ImageEditorPreviewSizeAttribute(int size = 100)
        {
            this.Size = size;
        }

        public int Size
        {
            get
            {
                return this.memberSize;
            }
            set
            {
                this.memberSize = value;
            }
        }
    }
}
