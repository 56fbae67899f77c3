using System;

namespace Welbeza
{
    /// <summary>
    /// Data type of a field in a query clause handed to the QueryProcessor plug-in.
    /// </summary>
    public enum OMFieldDataType
    {
        BIG_INT,
        Boolean,
        Char,
        Decimal,
        ENGLISH_TEXT,
        INT,
        Int64,
        INTEGER,
        Integer,
        LONG,
        Long,
        LongInteger,
        Nil,
        Num,
        NUMBER,
        Number,
        Numeric,
        Object_Identifier,
        OMChar,
        OMInteger,
        Str,
        STRING,
        String,
        Text,
        UINT,
        UInt64,
        ULONG,
        UnsignedBigInt,
        UnsignedLongInt,
        VarChar,
        Varchar
    }

    /// <summary>
    /// Comparison operator of a query clause.
    /// </summary>
    public enum OMOperator
    {
        BETWEEN,
        EQUAL,
        Equal,
        EQUAL_TO,
        Equal_To,
        EQUALS,
        Equals,
        EQUALTO,
        EqualTo,
        GREATERTHAN,
        GREATERTHANEQUALTO,
        IN,
        In,
        IN_SQL,
        Inside,
        LESSTHAN,
        LESSTHANEQUALTO,
        LIKE,
        Like,
        NOT_IN,
        NOTEQUAL,
        NotEqual,
        NOTEQUALS,
        NOTEQUALTO,
        NotEqualTo,
        NOTIN,
        NotIn,
        NOTLIKE,
        OMEquals,
        OMIn
    }

    /// <summary>
    /// Conjunction that joins a query clause to the previous one.
    /// </summary>
    public enum OMConjunction
    {
        AND,
        And,
        Nill,
        NONE,
        None,
        NotSet,
        OMAnd,
        OMNone,
        OR,
        Or
    }

    /// <summary>
    /// Sort order of a query.
    /// </summary>
    public enum OMSortOrder
    {
        ASC,
        DESC
    }

    /// <summary>
    /// How a file is transferred with a record.
    /// </summary>
    public enum OMFileTransferMode
    {
        NOTUSED
    }
}
