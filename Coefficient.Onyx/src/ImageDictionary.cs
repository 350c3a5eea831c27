/*
 * Dictionary from any key to an Image whose Dispose disposes every stored image. It does not
 * remove entries, so it still holds the disposed images afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Coefficient.Onyx
{
    public class ImageDictionary<T> : Dictionary<T, Image>, IDisposable // a dictionary of images for caching
    {
        public void Dispose()
        {
            foreach (var kvp in this) 
            {
                kvp.Value.Dispose(); 
            }
        }
    }
}
