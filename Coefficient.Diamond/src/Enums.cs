/*
 * Choices for which members the object editor shows, and an internal list of item kinds running
 * from Unknown to Custom.
 */
using System;

namespace Coefficient.Diamond
{
    public enum ObjectEditorDisplayOptions
    {
        Properties,        
        Fields,
        PropertiesAndFields
    }

    enum ObjectEditorItemType
    {
        Unknown,
        String,
        Byte,
        SByte,
        Short,
        UShort,
        Int,
        UInt,
        Float,
        Double,
        Decimal,
        Boolean,
        Enumeration,
        DateTime,
        Custom
    }
}
